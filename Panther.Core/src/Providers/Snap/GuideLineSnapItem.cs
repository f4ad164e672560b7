using Panther.Core.Model;

namespace Panther.Core.Providers.Snap;

/// <summary>
/// A guide line that items can snap to; Line follows the guide line's value.
/// </summary>
public class GuideLineSnapItem : SnapItem
{
    public GuideLineSnapItem(GuideLine item, int line)
        : base(line)
    {
        Item = item;
    }

    public GuideLine Item { get; }
}
