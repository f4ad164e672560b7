using System.Windows.Controls;

namespace Panther.WPF.Controls.Wall.EdgeBlend;

/// <summary>
/// The add/remove edge blend buttons over an output overlap; layout and bindings are in the XAML.
/// </summary>
public partial class EdgeBlendSetupControl : UserControl
{
    public EdgeBlendSetupControl()
    {
        InitializeComponent();
    }
}
