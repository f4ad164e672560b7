using System.Windows.Controls;

namespace Panther.WPF.Controls.Wall.EdgeBlend;

/// <summary>
/// The four nudge buttons over an output while its edge blend is positioned; layout and bindings are in the XAML.
/// </summary>
public partial class EdgeBlendPositionControl : UserControl
{
    public EdgeBlendPositionControl()
    {
        InitializeComponent();
    }
}
