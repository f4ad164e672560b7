/*
 * Code-behind that only loads the control's XAML; it adds no handlers, properties or state.
 */
using Panther.Core.ViewModels.ConfigurationEditor;
using System.Windows;
using System.Windows.Controls;

namespace Panther.WPF.Controls.Settings.CardConfiguration;

/// <summary>
/// Interaction logic for MWPCardLayoutControl.xaml
/// </summary>
public partial class MWPCardLayoutControl : UserControl
{
    public MWPCardLayoutControl()
    {
        InitializeComponent();
    }
}
