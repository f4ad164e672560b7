/*
 * Code-behind whose constructor only loads the markup; the class keeps no state and handles no
 * events.
 */
using Panther.Core.ViewModels.ConfigurationEditor;
using System.Windows;
using System.Windows.Controls;

namespace Panther.WPF.Controls.Settings.CardConfiguration;

/// <summary>
/// Interaction logic for VWP1S4CardLayoutControl.xaml
/// </summary>
public partial class VWP1S4CardLayoutControl : UserControl
{
    public VWP1S4CardLayoutControl()
    {
        InitializeComponent();
    }
}
