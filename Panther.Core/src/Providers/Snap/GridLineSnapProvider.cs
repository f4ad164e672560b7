/*
 * Snaps editor items to a grid of lines whose spacing comes from the selected canvas. Positions
 * use centred coordinates, with zero in the middle of the pixel editor canvas. Each lookup shifts
 * a coordinate by half the canvas size, finds the nearest grid line through GetNearestGridLine,
 * and then shifts the result back. GetClosestItems measures every edge of two rectangles against
 * the grid and returns all the candidates. GetClosestItemsToPoint measures one point per axis and
 * returns only the closest candidate per axis. Both methods first copy the canvas spacing into
 * GridSize, so its value reflects the most recent call.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Extensions;
using Panther.Core.Model;
using Panther.Core.Services;
using Panther.Core.ViewModels;

#endregion

namespace Panther.Core.Providers.Snap;

public class GridLineSnapProvider(IMvxMessenger messenger) : SnapProvider<SnapItem>(messenger)
{
    /// <summary>
    /// Snapping is switched on or off by the current canvas's grid-line flag.
    /// </summary>
    public override bool SnapEnabled => CurrentCanvas.CanSnapToGridLines;

    /// <summary>
    /// This is only a starting spacing, because both snap methods overwrite Width and Height from
    /// the selected canvas before they use it.
    /// </summary>
    public PortableSize GridSize { get; set; } = new PortableSize(4000, 4000);

    /// <summary>
    /// For each of targetRectBezel and itemRect, collects the distance from each of the four edges
    /// to its nearest grid line. Left and right edges go into the first list and are measured
    /// against vertical lines. Top and bottom edges go into the second list and are measured
    /// against horizontal lines. Each list ends with four entries, and no minimum is chosen here;
    /// targetItemVM is not read.
    /// </summary>
    public override (List<NumberDistance2>, List<NumberDistance2>) GetClosestItems(EditorItemViewModel targetItemVM, PortableRect itemRect, PortableRect targetRectBezel, ResizeEdge resizeEdge)
    {
        GridSize.Width = Configuration.Canvases[Configuration.SelectionState.SelectedVideoWallIndex].GridSpacingWidth;
        GridSize.Height = Configuration.Canvases[Configuration.SelectionState.SelectedVideoWallIndex].GridSpacingHeight;
        List<NumberDistance2> widthDistances = new();
        List<NumberDistance2> heightDistances = new();
        // Horizontal lookups pass half the width explicitly, because the two-argument overload
        // uses half the height, which only fits the vertical axis.
        var leftTargetBezelGridLine = GetNearestGridLine((int)targetRectBezel.Left, GridSize.Width, Configuration.Variant.PixelEditorCanvasRect.Width / 2);
        var rightTargetBezelGridLine = GetNearestGridLine((int)targetRectBezel.Right, GridSize.Width, Configuration.Variant.PixelEditorCanvasRect.Width / 2);
        var topTargetBezelGridLine = GetNearestGridLine((int)targetRectBezel.Top, GridSize.Height);
        var bottomTargetBezelGridLine = GetNearestGridLine((int)targetRectBezel.Bottom, GridSize.Height);
        // The nearest line comes back in shifted coordinates, so half the canvas width is
        // subtracted to bring it back to the centred coordinates of the rectangle's edges.
        var leftTargetBezelDistance = new HoriztontalNumberDistance(targetRectBezel, (int)targetRectBezel.Left, leftTargetBezelGridLine - (int)Configuration.Variant.PixelEditorCanvasRect.Width / 2, null, resizeEdge);
        var rightTargetBezelDistance = new HoriztontalNumberDistance(targetRectBezel, (int)targetRectBezel.Right, rightTargetBezelGridLine - (int)Configuration.Variant.PixelEditorCanvasRect.Width / 2, null, resizeEdge);
        var topTargetBezelDistance = new VerticallNumberDistance(targetRectBezel, (int)targetRectBezel.Top, topTargetBezelGridLine - (int)Configuration.Variant.PixelEditorCanvasRect.Height / 2, null, resizeEdge);
        var bottomTargetBezelDistance = new VerticallNumberDistance(targetRectBezel, (int)targetRectBezel.Bottom, bottomTargetBezelGridLine - (int)Configuration.Variant.PixelEditorCanvasRect.Height / 2, null, resizeEdge);
        widthDistances.AddIfNotNull(leftTargetBezelDistance);
        widthDistances.AddIfNotNull(rightTargetBezelDistance);
        heightDistances.AddIfNotNull(topTargetBezelDistance);
        heightDistances.AddIfNotNull(bottomTargetBezelDistance);
        var bezelItemRect = itemRect;
        var leftBezelGridLine = GetNearestGridLine((int)bezelItemRect.Left, GridSize.Width, Configuration.Variant.PixelEditorCanvasRect.Width / 2);
        var rightBezelGridLine = GetNearestGridLine((int)bezelItemRect.Right, GridSize.Width, Configuration.Variant.PixelEditorCanvasRect.Width / 2);
        var leftBezelDistance = new HoriztontalNumberDistance(bezelItemRect, (int)bezelItemRect.Left, leftBezelGridLine - (int)Configuration.Variant.PixelEditorCanvasRect.Width / 2, null, resizeEdge);
        var rightBezelDistance = new HoriztontalNumberDistance(bezelItemRect, (int)bezelItemRect.Right, rightBezelGridLine - (int)Configuration.Variant.PixelEditorCanvasRect.Width / 2, null, resizeEdge);
        var topBezelGridLine = GetNearestGridLine((int)bezelItemRect.Top, GridSize.Height);
        var bottomBezelGridLine = GetNearestGridLine((int)bezelItemRect.Bottom, GridSize.Height);
        var topBezelDistance = new VerticallNumberDistance(bezelItemRect, (int)bezelItemRect.Top, topBezelGridLine - (int)Configuration.Variant.PixelEditorCanvasRect.Height / 2, null, resizeEdge);
        var bottomBezelDistance = new VerticallNumberDistance(bezelItemRect, (int)bezelItemRect.Bottom, bottomBezelGridLine - (int)Configuration.Variant.PixelEditorCanvasRect.Height / 2, null, resizeEdge);
        widthDistances.AddIfNotNull(leftBezelDistance);
        widthDistances.AddIfNotNull(rightBezelDistance);
        heightDistances.AddIfNotNull(topBezelDistance);
        heightDistances.AddIfNotNull(bottomBezelDistance);
        return (widthDistances, heightDistances);
    }

    /// <summary>
    /// Snaps a single point on each axis. A NaN coordinate skips that axis, and with no candidates
    /// Min returns null for that side of the tuple. Which candidate counts as closest depends on
    /// how NumberDistance2 orders itself.
    /// </summary>
    public override (NumberDistance2, NumberDistance2) GetClosestItemsToPoint(EditorItemViewModel targetItemVM, PortablePoint targetPoint, PortablePoint targetPointWithBezel, PortableRect targetRect, ResizeEdge resizeEdge)
    {
        GridSize.Width = Configuration.Canvases[Configuration.SelectionState.SelectedVideoWallIndex].GridSpacingWidth;
        GridSize.Height = Configuration.Canvases[Configuration.SelectionState.SelectedVideoWallIndex].GridSpacingHeight;
        List<NumberDistance2> widthDistances = new();
        List<NumberDistance2> heightDistances = new();
        if (!Double.IsNaN(targetPoint.X))
        {
            var gridLine = GetNearestGridLine((int)targetPoint.X, GridSize.Width, Configuration.Variant.PixelEditorCanvasRect.Width / 2);
            widthDistances.Add(new HoriztontalNumberDistance(targetRect, (int)targetPoint.X, gridLine - (int)Configuration.Variant.PixelEditorCanvasRect.Width / 2, null, resizeEdge));

            // Items with bezels get a second candidate: the point including the bezel is measured
            // against the bounding box of the rectangle grown by its four bezels and rotated by
            // the item's rotation. For example, a 100 by 50 rect at (10, 20) with bezels left 2,
            // right 3, top 1 and bottom 4 grows to a 105 by 55 rect at (8, 19) before rotation.
            if (targetItemVM.HasBezels)
            {
                var width = targetRect.Width + targetItemVM.Item.CanvasBezelLeft + targetItemVM.Item.CanvasBezelRight;
                var height = targetRect.Height + targetItemVM.Item.CanvasBezelTop + targetItemVM.Item.CanvasBezelBottom;
                TransformableRect transformableRect = new(targetRect.Left - targetItemVM.Item.CanvasBezelLeft, targetRect.Top - targetItemVM.Item.CanvasBezelTop, width, height);
                transformableRect.RotateTransform(targetItemVM.Rotation);
                var itemRect = transformableRect.BoundingBox;
                var gridLines = GetNearestGridLine((int)targetPointWithBezel.X, GridSize.Width, Configuration.Variant.PixelEditorCanvasRect.Width / 2);
                widthDistances.Add(new HoriztontalNumberDistance(itemRect, (int)targetPointWithBezel.X, gridLines - (int)Configuration.Variant.PixelEditorCanvasRect.Width / 2, null, resizeEdge));
            }
        }

        if (!Double.IsNaN(targetPoint.Y))
        {
            var gridLine = GetNearestGridLine((int)targetPoint.Y, GridSize.Height);
            heightDistances.Add(new VerticallNumberDistance(targetRect, (int)targetPoint.Y, gridLine - (int)Configuration.Variant.PixelEditorCanvasRect.Height / 2, null, resizeEdge));

            if (targetItemVM.HasBezels)
            {
                var width = targetRect.Width + targetItemVM.Item.CanvasBezelLeft + targetItemVM.Item.CanvasBezelRight;
                var height = targetRect.Height + targetItemVM.Item.CanvasBezelTop + targetItemVM.Item.CanvasBezelBottom;
                TransformableRect transformableRect = new(targetRect.Left - targetItemVM.Item.CanvasBezelLeft, targetRect.Top - targetItemVM.Item.CanvasBezelTop, width, height);
                transformableRect.RotateTransform(targetItemVM.Rotation);
                var itemRect = transformableRect.BoundingBox;
                var gridLines = GetNearestGridLine((int)targetPointWithBezel.Y, GridSize.Height);
                heightDistances.Add(new VerticallNumberDistance(itemRect, (int)targetPointWithBezel.Y, gridLines - (int)Configuration.Variant.PixelEditorCanvasRect.Height / 2, null, resizeEdge));
            }
        }

        // Picks the closer of the plain candidate and the bezel candidate on each axis.
        var widthDistance = widthDistances.Min();
        var heightDistance = heightDistances.Min();
        return (widthDistance, heightDistance);
    }

    // find which grid line is closer, the one below the value or the one above it
    private int GetNearestGridLine(int value, double gridIncrement)
    {
        // Shifts by half the canvas height, so every caller of this overload passes a vertical
        // value.
        return GetNearestGridLine(value, gridIncrement, Configuration.Variant.PixelEditorCanvasRect.Height / 2);
    }

    /// <summary>
    /// In centred coordinates the grid lines fall at whole multiples of gridIncrement, so zero is a
    /// line. After the shift by halfSize they sit at k * gridIncrement + (halfSize %
    /// gridIncrement), and the nearer of the two lines around the value is returned in shifted
    /// coordinates. Example with halfSize 960 and increment 100: the offset is 60, value 130
    /// becomes 1090, lesser is 1060 and greater is 1160. 1060 is nearer, and the caller subtracts
    /// 960 to get 100.
    /// </summary>
    private int GetNearestGridLine(int value, double gridIncrement, double halfSize)
    {
        double offset = halfSize % gridIncrement;

        var newValue = value + halfSize;
        double lesser = newValue - (newValue % gridIncrement) + offset;
        // When the offset pushes the aligned value above newValue, this steps down one increment
        // so lesser stays below it. Example: value -30 gives newValue 930, which aligns to 960 and
        // is corrected to 860, with greater at 960.
        if (lesser > newValue)
        {
            lesser -= gridIncrement;
        }
        double greater = lesser + gridIncrement;

        // Ties go to the greater line, because only a strictly smaller gap picks lesser. In the
        // -30 example, 930 is 70 from 860 and 30 from 960, so 960 is returned, which becomes 0
        // after the caller subtracts 960.
        if (newValue - lesser < greater - newValue)
        {
            return (int)lesser;
        }

        return (int)greater;
    }
}
