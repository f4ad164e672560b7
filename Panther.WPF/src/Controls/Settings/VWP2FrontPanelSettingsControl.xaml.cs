/*
 * Code-behind whose only work is loading its XAML in the constructor; no state or handlers.
 */
using System.Windows;
using System.Windows.Controls;

namespace Panther.WPF.Controls.Settings
{
    /// <summary>
    /// Interaction logic for VWP2FrontPanelSettingsControl.xaml
    /// </summary>
    public partial class VWP2FrontPanelSettingsControl : UserControl
    {
        public VWP2FrontPanelSettingsControl()
        {
            InitializeComponent();
        }
    }
}
