/*
 * Code-behind that only loads the control's XAML; it adds no handlers, properties or state.
 */
using System.Windows;
using System.Windows.Controls;

namespace Panther.WPF.Controls.Settings
{
    /// <summary>
    /// Interaction logic for FrontPanelMappingControl.xaml
    /// </summary>
    public partial class FrontPanelMappingControl : UserControl
    {
        public FrontPanelMappingControl()
        {
            InitializeComponent();
        }
    }
}
