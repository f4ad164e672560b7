/*
 * Code-behind for a BaseView that just calls InitializeComponent; it declares no fields,
 * properties or handlers.
 */
using Panther.Core.Helpers;
using System.Windows;
using System.Windows.Controls;

namespace Panther.WPF.Views.FrontPanel
{
    /// <summary>
    /// Interaction logic for WindowButtonView.xaml
    /// </summary>
    public partial class WindowButtonView : BaseView
    {
        public WindowButtonView()
        {
            InitializeComponent();
        }
    }
}
