using Panther.Core.Model;

namespace Panther.Core.Devices;

/// <summary>
/// VP units build their HDMI outputs as the VP connector classes.
/// </summary>
public class VPModelBuilder : ModelBuilder
{
    public VPModelBuilder()
    {
        Add<HDMI2KOutputConnector, VPHDMI2KOutputConnector>();
        Add<HDMI4KOutputConnector, VPHDMI4KOutputConnector>();
    }
}
