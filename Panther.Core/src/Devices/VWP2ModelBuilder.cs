using Panther.Core.Model;

namespace Panther.Core.Devices;

/// <summary>
/// VWP2 units build their HDMI connectors as the VWP2 connector classes.
/// </summary>
public class VWP2ModelBuilder : ModelBuilder
{
    public VWP2ModelBuilder()
    {
        Add<HDMI2KOutputConnector, VWP2HDMI2KOutputConnector>();
        Add<HDMI4KOutputConnector, VWP2HDMI4KOutputConnector>();
        Add<HDMI4KInputConnector, VWP2HDMI4KInputConnector>();
    }
}
