using Panther.Core.Model;

namespace Panther.Core.Providers.Snap;

/// <summary>
/// An edge of an editor item that other items can snap to.
/// </summary>
public class EditorItemSnapItem : SnapItem
{
    public EditorItemSnapItem(IPlaceableItem item, int line, SnapEdgeType edgeType)
        : base(line)
    {
        Item = item;
        EdgeType = edgeType;
    }

    public IPlaceableItem Item { get; }

    public SnapEdgeType EdgeType { get; }
}
