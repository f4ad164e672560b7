/*
 * Code-behind for a configuration-editor view that only loads its XAML content.
 */
using System.Windows.Controls;

namespace Panther.WPF.Views.ConfigurationEditor;

public partial class VWP1S4View : BaseView
{
    public VWP1S4View()
    {
        InitializeComponent();
    }
}
