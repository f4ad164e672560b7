/*
 * Code-behind for a BaseView that only loads its XAML; it adds no handlers, properties or state.
 */
using Panther.Core.Helpers;
using System.Windows;
using System.Windows.Controls;

namespace Panther.WPF.Views.FrontPanel
{
    /// <summary>
    /// Interaction logic for PresetButtonView.xaml
    /// </summary>
    public partial class PresetButtonView : BaseView
    {
        public PresetButtonView()
        {
            InitializeComponent();
        }
    }
}
