/*
 * Code-behind that only loads the control's XAML; it adds no handlers, properties or state of its
 * own.
 */
using Panther.Core.Extensions;
using System.Windows;
using System.Windows.Controls;

namespace Panther.WPF.Controls
{
    /// <summary>
    /// Interaction logic for SourceListItemControl.xaml
    /// </summary>
    public partial class SourceListItemControl : UserControl
    {
        public SourceListItemControl()
        {
            InitializeComponent();
        }
 
    }
}
