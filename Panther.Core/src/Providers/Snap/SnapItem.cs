namespace Panther.Core.Providers.Snap;

/// <summary>
/// A line, in canvas points, that items can snap to.
/// </summary>
public class SnapItem
{
    public SnapItem(int line)
    {
        Line = line;
    }

    public int Line { get; set; }
}
