using Panther.Core.Model;

namespace Panther.Core.Devices;

/// <summary>
/// MWP units build their windows as MWPWindow, the type their metadata is registered for.
/// </summary>
public class MWPModelBuilder : ModelBuilder
{
    public MWPModelBuilder()
    {
        Add<Window, MWPWindow>();
    }
}
