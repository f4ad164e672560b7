/*
 * Keeps lists of X and Y snap lines taken from placeable items of type T, and finds the lines
 * nearest to an item that is being placed or resized. When an item changes,
 * OnUpdateSnapLinesForItem drops all of that item's lines. It then adds two X lines and two Y
 * lines from the bounding box of the item's rotated canvas rectangle. Queries read XSnapItems and
 * YSnapItems and leave out the target item's own lines. Unless the target snaps to bezels, they
 * also leave out lines of bezel type. For each edge, a distance is built to every candidate line
 * and reduced with Min, so the result is the nearest line as ordered by the distance type.
 */
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Extensions;
using Panther.Core.Model;
using Panther.Core.Services;
using Panther.Core.ViewModels;
using System.Collections.Generic;
using System.Linq;

namespace Panther.Core.Providers.Snap;

public abstract class EditorItemSnapProvider<T> : SnapProvider<EditorItemSnapItem>, IUndoRedoSnapNotify where T : IPlaceableItem
{
    /// <summary>
    /// Both lists start empty; lines appear only through the add methods, which
    /// OnUpdateSnapLinesForItem calls after each removal.
    /// </summary>
    public EditorItemSnapProvider(IMvxMessenger messenger)
        : base(messenger)
    {
        XSnapItems = new List<EditorItemSnapItem>();
        YSnapItems = new List<EditorItemSnapItem>();
    }
    protected override void OnUpdateSnapLinesForItem(object obj) 
    {
        // A null or non-IPlaceableItem argument gives null here, and the type check in the add
        // methods then adds no lines for it.
        var item = obj as IPlaceableItem;

        // Removal must come first. The add methods return early when the item already has a line
        // at its current edges. After a move, the old lines no longer match those edges, so
        // without removal the item would keep stale lines next to the new ones.
        RemoveXSnapLinesForItem(item);

        RemoveYSnapLinesForItem(item);

        AddXSnapLinesForItem(item);

        AddYSnapLinesForItem(item);
    }

    /// <summary>
    /// Excluding the target's own lines stops an item from snapping to its own edges;
    /// GetClosestItems goes through these virtual methods, so subclasses can narrow the candidates
    /// there.
    /// </summary>
    public virtual IEnumerable<EditorItemSnapItem> GetXSnapItems(EditorItemViewModel targetItemVM)
    {
        return XSnapItems.Where((s) => s.Item != targetItemVM.Item);
    }

    public virtual IEnumerable<EditorItemSnapItem> GetYSnapItems(EditorItemViewModel targetItemVM)
    {
        return YSnapItems.Where((s) => s.Item != targetItemVM.Item);
    }

    public override (List<NumberDistance2>, List<NumberDistance2>) GetClosestItems(EditorItemViewModel targetItemVM, 
        PortableRect itemRect, PortableRect targetRectBezel, ResizeEdge resizeEdge)
    {
        var xSnapItems = GetXSnapItems(targetItemVM);
        var ySnapItems = GetYSnapItems(targetItemVM);

        // Items that should not snap to bezels see only lines whose EdgeType is not Bezel.
        if (!targetItemVM.Item.ShouldSnapToBezel)
        {
            xSnapItems = xSnapItems.Where((s) => s.EdgeType != SnapEdgeType.Bezel);
            ySnapItems = ySnapItems.Where((s) => s.EdgeType != SnapEdgeType.Bezel);
        }

        var xValues = new List<NumberDistance2>();
        var yValues = new List<NumberDistance2>();

        // The first pass measures from the bezel rectangle: left and right edges against X lines,
        // top and bottom edges against Y lines. Each query is deferred, so every Min re-enumerates
        // the live lists.
        var topXValue = xSnapItems
            .Select((item) => new HoriztontalNumberDistance(targetRectBezel, (int)targetRectBezel.Left, item.Line, item.Item, resizeEdge))
            .Min();

        var bottomXValue = xSnapItems
            .Select((item) => new HoriztontalNumberDistance(targetRectBezel, (int)targetRectBezel.Right, item.Line, item.Item, resizeEdge))
            .Min();

        var leftYValue = ySnapItems
            .Select((item) => new VerticallNumberDistance(targetRectBezel, (int)targetRectBezel.Top, item.Line, item.Item, resizeEdge))
            .Min();

        var rightYValue = ySnapItems
            .Select((item) => new VerticallNumberDistance(targetRectBezel, (int)targetRectBezel.Bottom, item.Line, item.Item, resizeEdge))
            .Min();


        // When the distance type is a reference type, Min over no candidates gives null.
        // AddIfNotNull keeps those out, so each list ends with zero to four entries.
        yValues.AddIfNotNull(leftYValue);
        yValues.AddIfNotNull(rightYValue);
        xValues.AddIfNotNull(topXValue);
        xValues.AddIfNotNull(bottomXValue);


        // use non bezeleled rect for item
        var targetRect = itemRect;

        // The second pass repeats the same four edges on the plain item rectangle, so each axis
        // list mixes bezel and non-bezel distances.
        var topItemXValue = xSnapItems
            .Select((item) => new HoriztontalNumberDistance(targetRect, (int)targetRect.Left, item.Line, item.Item, resizeEdge))
            .Min();

        var bottomItemXValue = xSnapItems
            .Select((item) => new HoriztontalNumberDistance(targetRect, (int)targetRect.Right, item.Line, item.Item, resizeEdge))
            .Min();

        var leftItemYValue = ySnapItems
            .Select((item) => new VerticallNumberDistance(targetRect, (int)targetRect.Top, item.Line, item.Item, resizeEdge))
            .Min();

        var rightItemYValue = ySnapItems
            .Select((item) => new VerticallNumberDistance(targetRect, (int)targetRect.Bottom, item.Line, item.Item, resizeEdge))
            .Min();

        yValues.AddIfNotNull(leftItemYValue);
        yValues.AddIfNotNull(rightItemYValue);
        xValues.AddIfNotNull(topItemXValue);
        xValues.AddIfNotNull(bottomItemXValue);

        return (xValues, yValues);
    }

    public override (NumberDistance2, NumberDistance2) GetClosestItemsToPoint(EditorItemViewModel targetItemVM,
        PortablePoint targetPoint, PortablePoint targetPointWithBezel, PortableRect targetRect, ResizeEdge resizeEdge)
    {
        // Filters the lists directly instead of calling GetXSnapItems and GetYSnapItems, so
        // overrides of those do not change point snapping.
        var xSnapItems = XSnapItems.Where((s) => s.Item != targetItemVM.Item);
        var ySnapItems = YSnapItems.Where((s) => s.Item != targetItemVM.Item);

        if (!targetItemVM.Item.ShouldSnapToBezel)
        {
            xSnapItems = xSnapItems.Where((s) => s.EdgeType != SnapEdgeType.Bezel);
            ySnapItems = ySnapItems.Where((s) => s.EdgeType != SnapEdgeType.Bezel);
        }

        var xValues = new List<NumberDistance2>();
        var yValues = new List<NumberDistance2>();

        NumberDistance2 minx;
        // A NaN coordinate skips this axis and leaves its list empty.
        if (double.IsNaN(targetPoint.X) == false)
        {

            xValues
                .Add(xSnapItems
                .Select((item) => new HoriztontalNumberDistance(targetRect, (int)targetPoint.X, item.Line, item.Item, resizeEdge))
                .Min());


            // For viewport items, a second distance is measured from targetPointWithBezel against
            // a rectangle grown by the bezels.
            if (targetItemVM is ViewportEditorItemViewModel)
            {
                // Example: Left 100 and Width 200, with bezels of 10 on the left and 20 on the
                // right, give a rectangle from x 90 with width 230. It is then rotated by the view
                // model's Rotation and replaced by its axis-aligned bounding box.
                var width = targetRect.Width + targetItemVM.Item.CanvasBezelLeft + targetItemVM.Item.CanvasBezelRight;
                var height = targetRect.Height + targetItemVM.Item.CanvasBezelTop + targetItemVM.Item.CanvasBezelBottom;
                var transRect = new TransformableRect(targetRect.Left - targetItemVM.Item.CanvasBezelLeft, targetRect.Top - targetItemVM.Item.CanvasBezelTop, width, height);
                transRect.RotateTransform(targetItemVM.Rotation);
                var targetRectBezel = transRect.BoundingBox;

                xValues
                .Add(xSnapItems
                .Select((item) => new HoriztontalNumberDistance(targetRectBezel, (int)targetPointWithBezel.X, item.Line, item.Item, resizeEdge))
                .Min());
            }
        }

        if (double.IsNaN(targetPoint.Y) == false)
        {

            yValues.Add(ySnapItems
                .Select((item) => new VerticallNumberDistance(targetRect, (int)targetPoint.Y, item.Line, item.Item, resizeEdge))
                .Min());


            // The same bezel rectangle is rebuilt here for the Y axis, independently of the X
            // branch.
            if (targetItemVM is ViewportEditorItemViewModel)
            {
                var width = targetRect.Width + targetItemVM.Item.CanvasBezelLeft + targetItemVM.Item.CanvasBezelRight;
                var height = targetRect.Height + targetItemVM.Item.CanvasBezelTop + targetItemVM.Item.CanvasBezelBottom;
                var transRect = new TransformableRect(targetRect.Left - targetItemVM.Item.CanvasBezelLeft, targetRect.Top - targetItemVM.Item.CanvasBezelTop, width, height);
                transRect.RotateTransform(targetItemVM.Rotation);
                var targetRectBezel = transRect.BoundingBox;

                yValues.Add(ySnapItems
                    .Select((item) => new VerticallNumberDistance(targetRectBezel, (int)targetPointWithBezel.Y, item.Line, item.Item, resizeEdge))
                    .Min());
            }
        }




        // Each axis is reduced to its single nearest entry; minx holds the Y result, which is
        // returned second.
        var minX = xValues.Min();
        minx = yValues.Min();

        return (minX, minx);
    }

    protected virtual void AddXSnapLinesForItem(IPlaceableItem item)
    {

        // Only items of type T contribute lines.
        if (item is not T)
            return;

        // The guard compares stored lines with the unrotated CanvasLeft and CanvasLeft +
        // CanvasWidth, while the stored values come from the rotated, truncated bounding box.
        if (XSnapItems.Any(x => x.Item == item && (x.Line == item.CanvasLeft || x.Line == item.CanvasLeft + item.CanvasWidth)))
            return;

        // Taking the bounding box after rotation makes the lines follow the extent of a rotated
        // item on the canvas.
        var transRect = new TransformableRect(item.CanvasLeft, item.CanvasTop, item.CanvasWidth, item.CanvasHeight);
        transRect.RotateTransform(item.CanvasRotation);
        var rect = transRect.BoundingBox;

        MvxOldLog.TaggedTrace("snap", $"{item?.GetHashCode()}: AddXSnapLinesForItem({item})");
        XSnapItems.Add(new EditorItemSnapItem(item, (int)rect.Left, SnapEdgeType.ViewableArea));
        XSnapItems.Add(new EditorItemSnapItem(item, (int)rect.Left + (int)rect.Width, SnapEdgeType.ViewableArea));

    }
    protected virtual void AddYSnapLinesForItem(IPlaceableItem item)
    {

        if (item is not T)
            return;

        // The Y guard uses the unrotated CanvasTop and CanvasTop + CanvasHeight in the same way.
        if (YSnapItems.Any(x => x.Item == item && (x.Line == item.CanvasTop || x.Line == item.CanvasTop + item.CanvasHeight)))
            return;

        var transRect = new TransformableRect(item.CanvasLeft, item.CanvasTop, item.CanvasWidth, item.CanvasHeight);
        transRect.RotateTransform(item.CanvasRotation);
        var rect = transRect.BoundingBox;

        MvxOldLog.TaggedTrace("snap", $"{item?.GetHashCode()}: AddYSnapLinesForItem({item})");
        // Top and height are truncated separately, like the X lines.
        YSnapItems.Add(new EditorItemSnapItem(item, (int)rect.Top, SnapEdgeType.ViewableArea));
        YSnapItems.Add(new EditorItemSnapItem(item, (int)rect.Top + (int)rect.Height, SnapEdgeType.ViewableArea));

    }

    protected void RemoveXSnapLinesForItem(IPlaceableItem item)
    {
        MvxOldLog.TaggedTrace("snap", $"{item?.GetHashCode()}: RemoveXSnapLinesForItem({item})");
        // Every line owned by the item is removed, whatever its edge type.
        XSnapItems.RemoveAll((i) => i.Item == item);
    }

    protected void RemoveYSnapLinesForItem(IPlaceableItem item)
    {
        MvxOldLog.TaggedTrace("snap", $"{item?.GetHashCode()}: RemoveYSnapLinesForItem({item})");
        YSnapItems.RemoveAll((i) => i.Item == item);
    }

    /// <summary>
    /// Adds no cleanup of its own; the snap line lists are not cleared here.
    /// </summary>
    protected override void OnDisposeManaged()
    {
        base.OnDisposeManaged();
    }
}
