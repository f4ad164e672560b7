/*
 * Computes the new width and height of a rotated editor item while one of its resize thumbs is
 * dragged, with one state class for each rotation quadrant. GetInitialSizeDimensions turns the
 * thumb's drag into a canvas-point size by way of microns and clamps it to the item minimum.
 * GetSnapDimensions then asks the snap manager service for the nearest horizontal and vertical
 * targets and may overwrite the width or height so the dragged edge lands on a target.
 * GetMaintainRatioDimensions can then derive one side from the other through the item's canvas
 * aspect ratio. All of these steps read the editor item through the shared ItemRotationContext.
 * Quadrants 3 and 4 reuse the math of quadrants 1 and 2 and change only the drag rotation and
 * which target edges count.
 */
using System;
using MvvmCross;
using Panther.Core.Contexts;
using Panther.Core.Extensions;
using Panther.Core.Model;
using Panther.Core.Services;

namespace Panther.Core.ViewModels.Editor
{
    /// <summary>
    /// Shared sizing logic for every rotation quadrant; the base snap and ratio steps do nothing,
    /// and GetCanSetXSnap and GetCanSetYSnap always return false.
    /// </summary>
    public abstract class ItemRotationStateBase : StateBase
    {
        /// <summary>
        /// The context is kept rather than its Item, so each sizing call reads
        /// ItemRotationContext.Item at that moment; it must be non-null before any sizing method
        /// runs.
        /// </summary>
        public ItemRotationStateBase(ItemRotationContext context)
        {
            ItemRotationContext = context;
        }

        /// <summary>
        /// The setter is protected, so only the state classes can swap the context after
        /// construction.
        /// </summary>
        public ItemRotationContext ItemRotationContext { get; protected set; }

        /// <summary>
        /// Only thumbs that move a vertical edge pass the change through; TopThumb, BottomThumb and
        /// unknown names give 0.
        /// </summary>
        protected double GetHorizontalChange(string thumbName, double change)
        {
			// This is an ordinal, case-sensitive string switch, so "leftThumb" falls to the
			// default and gives 0.
			switch (thumbName)
			{
				case "LeftThumb":
					return change;
				case "RightThumb":
					return change;
				case "TopLeftThumb":
					return change;
				case "BottomLeftThumb":
					return change;
				case "TopRightThumb":
					return change;
				case "BottomRightThumb":
					return change;
				default:
					return 0;
			}
		}

		/// <summary>
		/// Only thumbs that move a horizontal edge pass the change through; LeftThumb, RightThumb
		/// and unknown names give 0.
		/// </summary>
		protected double GetVerticalChange(string thumbName, double change)
		{
			switch (thumbName)
			{
				case "TopThumb":
					return change;
				case "BottomThumb":
					return change;
				case "TopLeftThumb":
					return change;
				case "BottomLeftThumb":
					return change;
				case "TopRightThumb":
					return change;
				case "BottomRightThumb":
					return change;
				default:
					return 0;
			}
		}

        /// <summary>
        /// Quadrant 1 keeps this unrotated point; quadrants 2, 3 and 4 rotate it by 90, 180 and 270
        /// degrees. The overrides of GetSnapDimensions use the result only to pick the resize
        /// direction.
        /// </summary>
        protected virtual PortablePoint GetRotatedDragDeltaPoint(PortableTransformablePoint dragDelta)
        {
            return dragDelta.Point;
        }

        /// <summary>
        /// Read only by the quadrant overrides of GetSnapDimensions. A false result keeps canX
        /// false there, so a nearby target is still reported but never changes the width through
        /// the snap branch.
        /// </summary>
        protected virtual bool GetCanSetXSnap(NumberDistance2 closestHorizontal, ResizeEdge resizeEdge)
        {
            return false;
        }

        protected virtual bool GetCanSetYSnap(NumberDistance2 closestVertical, ResizeEdge resizeEdge)
        {
			return false;
        }

        /// <summary>
        /// The thumb filters decide which axes respond. The rounded drag is converted from wall
        /// pixels to microns and then to canvas points per axis, and those deltas are added to the
        /// current canvas size. For example, a TopThumb drag keeps hChange at 0, so the width stays
        /// at CanvasWidth, as long as that is not below the minimum.
        /// </summary>
        public virtual (double NewWidth, double NewHeight, double newLeft, double newTop) GetInitialSizeDimensions(double horizontalChange, double verticalChange, PortablePoint rotatedDragDelta, PortablePoint scaleTransform, string thumbName)
        {
            var editorItemViewModel = ItemRotationContext.Item;
            var hChange = GetHorizontalChange(thumbName, horizontalChange);
            var vChange = GetVerticalChange(thumbName, verticalChange);
            var tf = new PortableTransformablePoint(hChange, vChange);
            var d = tf.RotateTransform(0);
            var p = rotatedDragDelta;
            // The thumb change acts as a sign and weight on the rounded drag delta, e.g. change -1
            // and delta 12.4 gives width -12.
            var width = d.X * Math.Round(p.X);
            var height = d.Y * Math.Round(p.Y);   
            //convert to Microns and adjust for scale
            var wPm = WallPixelHelper.WallPixelsToMicrons(width * scaleTransform.X);
            var hPm = WallPixelHelper.WallPixelsToMicrons(height * scaleTransform.Y);
            //convert back to Canvas
            var hDelta = Mvx.IoCProvider.Resolve<IApplicationService>().MicronsToCanvasPoints(wPm, editorItemViewModel.Item.PhysicalXPixelSize);
            var vDelta = Mvx.IoCProvider.Resolve<IApplicationService>().MicronsToCanvasPoints(hPm, editorItemViewModel.Item.PhysicalYPixelSize);
            //Sanity check
            var newWidth = Math.Max(editorItemViewModel.ItemMinimumWidth, editorItemViewModel.Item.CanvasWidth + hDelta);
            var newHeight = Math.Max(editorItemViewModel.ItemMinimumHeight, editorItemViewModel.Item.CanvasHeight + vDelta);

            // The last two values go into the tuple slots named newLeft and newTop as vDelta then
            // hDelta; callers depend on this order.
            return (newWidth, newHeight, vDelta, hDelta);
        }

        /// <summary>
        /// The base gives a default SnapResult and leaves newWidth and newHeight as they were
        /// passed in.
        /// </summary>
        public virtual SnapResult GetSnapDimensions(ref double newWidth, ref double newHeight, PortablePoint newThumbPostion, PortablePoint newThumbPostionBezel, TransformableRect itemTRect, PortablePoint rotatedDragDelta, PortableTransformablePoint dragDelta, double vDeltaPixel, double hDeltaPixel, ResizeEdge resizeEdge)
        {
            return new SnapResult();
        }

        public virtual void GetMaintainRatioDimensions(ref double newWidth, ref double newHeight, bool isCornerThumb, PortablePoint rotatedDragDelta)
        {
        }
    }

    /// <summary>
    /// Quadrant 1 snaps the dragged edge only onto the matching edge of the target: left to left,
    /// top to top.
    /// </summary>
    public class ItemRotationStateQuadrant1 : ItemRotationStateBase
    {
        public ItemRotationStateQuadrant1(ItemRotationContext context) : base(context)
        {
        }

        /// <summary>
        /// TargetRect edges are cast to int, which truncates, so a target whose left is 120.7
        /// matches a TargetEdge of 120. The Top and Bottom edges always give false here.
        /// </summary>
        protected override bool GetCanSetXSnap(NumberDistance2 closestHorizontal, ResizeEdge resizeEdge)
        {
			var canSetXSnap = false;

			if (resizeEdge == ResizeEdge.Left)
			{
				canSetXSnap = closestHorizontal.TargetEdge == (int)closestHorizontal.TargetRect.Left;
			}
			else if (resizeEdge == ResizeEdge.Right)
			{
				canSetXSnap = closestHorizontal.TargetEdge == (int)closestHorizontal.TargetRect.Right;
			}

            return canSetXSnap;
        }

        /// <summary>
        /// The Left and Right edges never allow a vertical snap in this quadrant.
        /// </summary>
        protected override bool GetCanSetYSnap(NumberDistance2 closestVertical, ResizeEdge resizeEdge)
        {
			var canSetYSnap = false;

			if (resizeEdge == ResizeEdge.Bottom)
			{
				canSetYSnap = closestVertical.TargetEdge == (int)closestVertical.TargetRect.Bottom;
			}
			else if (resizeEdge == ResizeEdge.Top)
			{
				canSetYSnap = closestVertical.TargetEdge == (int)closestVertical.TargetRect.Top;
			}

            return canSetYSnap;
        }
        public override SnapResult GetSnapDimensions(ref double newWidth, ref double newHeight, PortablePoint newThumbPostion, PortablePoint newThumbPostionBezel, TransformableRect itemTRect, PortablePoint thumbMultiplier, PortableTransformablePoint dragDelta, double vDeltaPixel, double hDeltaPixel, ResizeEdge resizeEdge)
        {
            var editorItemViewModel = ItemRotationContext.Item;
            var ir = itemTRect;
            // The axis-aligned bounding box of the rotated item rect is passed to the snap service
            // and used as the base size when the aspect ratio is kept.
            var br = ir.BoundingBox;
            // In this method the quadrant-rotated drag is used only for the sign that picks left
            // or right, up or down.
            var org = GetRotatedDragDeltaPoint(dragDelta);

            var tf = new PortableTransformablePoint(thumbMultiplier);
            // The thumb multiplier is rotated by the item's rotation about the origin. Its X and Y
            // then scale both the snap thresholds and the snap deltas.
            var tr = tf.RotateTransform(editorItemViewModel.Rotation, 0, 0);
            var thumb = newThumbPostion;

            ResizeDirection resizeDirection;

            // The axis with the larger pixel change decides the direction, and the sign of the
            // rotated drag picks left or right, up or down.
            if (Math.Abs(hDeltaPixel) >= Math.Abs(vDeltaPixel))
            {
                resizeDirection = org.X < 0 ? ResizeDirection.Left : ResizeDirection.Right;
            }
            else
            {
                resizeDirection = org.Y < 0 ? ResizeDirection.Up : ResizeDirection.Down;
            }

            // The result has two candidates, closestHorizontal and closestVertical, and either one
            // may be null.
            var delta = Mvx.IoCProvider.Resolve<ISnapManagerService>().GetSnapDelta(editorItemViewModel, resizeDirection, thumb, resizeEdge, br);

            // With no snap candidate on either axis, the size is left unchanged.
            if (delta.closestHorizontal == null && delta.closestVertical == null)
            {
                return new SnapResult();
            }

            var canX = false;
            var canY = false;

            // Only the axis of the chosen direction can approve a snap. A Left or Right drag never
            // sets canY, even when a vertical target is close.
            switch (resizeDirection)
            {
                case ResizeDirection.Left:
                case ResizeDirection.Right:
                    {
                        canX = delta.closestHorizontal != null && GetCanSetXSnap(delta.closestHorizontal, resizeEdge);
                        break;
                    }
                case ResizeDirection.Up:
                case ResizeDirection.Down:
                    {
                        canY = delta.closestVertical != null && GetCanSetYSnap(delta.closestVertical, resizeEdge);
                        break;
                    }
            }

            // The threshold shrinks as the rotated thumb axis grows; if tr.X is 0 this becomes
            // infinity, and Math.Min then caps it at 150.
            var maxX = 150d / Math.Abs(tr.X);
            var maxY = 150d / Math.Abs(tr.Y);
            // For example, tr.X of 2 gives a maxX of 75, so a target with AbsDelta 60 counts as
            // close and one at 80 does not. When tr.X is at most 1 in size, the cap of 150
            // applies.
            var closeX = delta.closestHorizontal != null && Math.Abs(delta.closestHorizontal.AbsDelta) < Math.Min(maxX, 150d);
            var closeY = delta.closestVertical != null && Math.Abs(delta.closestVertical.AbsDelta) < Math.Min(maxY, 150d);
            var snappedX = false;
            var snappedY = false;
            // snapsOffX and snapsOffY stay false unless a snap actually set the size below.
            var snapsOffX = false;
            var snapsOffY = false;
            if (closeX)
            {
                // This is true only when the edge already sits exactly on the target.
                snappedX = delta.closestHorizontal.Delta == 0;

                // A drag larger than the threshold breaks free of the snap and follows the raw
                // pixel change.
                if (Math.Abs(hDeltaPixel) >= maxX)
                {
                    snapsOffX = false;
                    newWidth = editorItemViewModel.Item.CanvasWidth + hDeltaPixel;
                }
                else if (canX)
                {
                    if (editorItemViewModel.MaintainAspectRatio)
                    {
                        // With a kept ratio, the snap distance scales the bounding box, then maps
                        // back to the item width, e.g. box 200, w 20, item 150 gives 165.
                        var w = tr.X != 0 ? delta.closestHorizontal.Delta / (-tr.X.RoundAwayFromZero()) : 0;
                        newWidth = ir.Width * (br.Width + w) / br.Width;
                    }
                    else
                    {
                        // The snap delta is divided by the negated rotated multiplier, so the edge
                        // lands on the target whatever the thumb direction.
                        newWidth = editorItemViewModel.Item.CanvasWidth + (tr.X != 0 ? delta.closestHorizontal.Delta / -tr.X : 0);
                    }

                    // This marks that the width now comes from the snap rather than from the drag.
                    snapsOffX = true;
                }
            }

            // Mirrors the width logic, using height, vDeltaPixel and the vertical candidate.
            if (closeY)
            {
                snappedY = delta.closestVertical.Delta == 0;

                if (Math.Abs(vDeltaPixel) >= maxY)
                {
                    snapsOffY = false;
                    newHeight = editorItemViewModel.Item.CanvasHeight + vDeltaPixel;
                }
                else if (canY)
                {
                    if (editorItemViewModel.MaintainAspectRatio)
                    {
                        var h = tr.Y != 0 ? delta.closestVertical.Delta / (-tr.Y.RoundAwayFromZero()) : 0;
                        // Unlike the width branch, this scales the item's CanvasHeight rather than
                        // ir.Height.
                        newHeight = editorItemViewModel.Item.CanvasHeight * (br.Height + h) / br.Height;
                    }
                    else
                    {
                        // For example, a Delta of 12 with tr.Y of -2 adds 12 / 2 = 6 to
                        // CanvasHeight.
                        newHeight = editorItemViewModel.Item.CanvasHeight + (tr.Y != 0 ? delta.closestVertical.Delta / -tr.Y : 0);
                    }

                    snapsOffY = true;
                }
            }

            // Both candidates are returned even when neither one changed the size, so callers can
            // read them.
            return new SnapResult(delta.closestHorizontal, delta.closestVertical, snappedX, snappedY, snapsOffX, snapsOffY);
        }

        public override void GetMaintainRatioDimensions(ref double newWidth, ref double newHeight, bool isCornerThumb, PortablePoint rotatedDragDelta)
        {
            var editorItemViewModel = ItemRotationContext.Item;
            // Growth measured from the current canvas size; the corner test below compares these
            // values.
            var change1 = newWidth - editorItemViewModel.Item.CanvasWidth;
            var change2 = newHeight - editorItemViewModel.Item.CanvasHeight;
            var aspectRatio = editorItemViewModel.CanvasAspectRatio;
            // A zero or negative ratio leaves both sizes as passed in, which also keeps the
            // division below from dividing by zero.
            if (aspectRatio > 0)
            {
                // With no horizontal drag, or a corner drag where height grew more, width follows
                // height; otherwise height follows width.
                if (Math.Round(rotatedDragDelta.X) == 0 || (isCornerThumb && change2 > change1))
                {
                    // For example, ratio 0.5 and height 100 give a width of 200.
                    newWidth = newHeight / aspectRatio;
                }
                else
                {
                    // For example, width 200 and ratio 0.5 give a height of 100.
                    newHeight = newWidth * aspectRatio;
                }
            }
        }
    }


    /// <summary>
    /// Quadrant 2 swaps the axes: horizontal snaps change height and vertical snaps change width.
    /// </summary>
    public class ItemRotationStateQuadrant2 : ItemRotationStateBase
    {
        public ItemRotationStateQuadrant2(ItemRotationContext context) : base(context)
        {
        }

        protected override PortablePoint GetRotatedDragDeltaPoint(PortableTransformablePoint dragDelta)
        {
            return dragDelta.RotateTransform(90);
        }

        /// <summary>
        /// Only the Bottom and Top edges can take a horizontal snap here: Bottom needs the target's
        /// left edge and Top needs its right edge.
        /// </summary>
        protected override bool GetCanSetXSnap(NumberDistance2 closestHorizontal, ResizeEdge resizeEdge)
        {
			var canSetXSnap = false;

			if (resizeEdge == ResizeEdge.Bottom)
			{
				canSetXSnap = closestHorizontal.TargetEdge == (int)closestHorizontal.TargetRect.Left;
			}
			else if (resizeEdge == ResizeEdge.Top)
			{
				canSetXSnap = closestHorizontal.TargetEdge == (int)closestHorizontal.TargetRect.Right;
			}

            return canSetXSnap;
        }

        /// <summary>
        /// Only the Left and Right edges can take a vertical snap here: Left needs the target's top
        /// edge and Right needs its bottom edge.
        /// </summary>
        protected override bool GetCanSetYSnap(NumberDistance2 closestVertical, ResizeEdge resizeEdge)
        {
			var canSetYSnap = false;

			if (resizeEdge == ResizeEdge.Left)
			{
				canSetYSnap = closestVertical.TargetEdge == (int)closestVertical.TargetRect.Top;
			}
			else if (resizeEdge == ResizeEdge.Right)
			{
				canSetYSnap = closestVertical.TargetEdge == (int)closestVertical.TargetRect.Bottom;
			}

            return canSetYSnap;
        }
        public override SnapResult GetSnapDimensions(ref double newWidth, ref double newHeight, PortablePoint newThumbPostion, PortablePoint newThumbPostionBezel, TransformableRect itemTRect, PortablePoint thumbMultiplier, PortableTransformablePoint dragDelta, double vDeltaPixel, double hDeltaPixel, ResizeEdge resizeEdge)
        {
            var editorItemViewModel = ItemRotationContext.Item;
            var ir = itemTRect;
            var br = ir.BoundingBox;
            // A 90-degree turn of the drag, used only to pick the resize direction.
            var org = GetRotatedDragDeltaPoint(dragDelta);

            var tf = new PortableTransformablePoint(thumbMultiplier);
            var tr = tf.RotateTransform(editorItemViewModel.Rotation, 0, 0);
            var thumb = newThumbPostion;

            ResizeDirection resizeDirection;

            // Compares vertical against horizontal because the item's axes are swapped at this
            // rotation.
            if (Math.Abs(vDeltaPixel) >= Math.Abs(hDeltaPixel))
            {
                resizeDirection = org.X < 0 ? ResizeDirection.Left : ResizeDirection.Right;
            }
            else
            {
                resizeDirection = org.Y < 0 ? ResizeDirection.Up : ResizeDirection.Down;
            }

            var delta = Mvx.IoCProvider.Resolve<ISnapManagerService>().GetSnapDelta(editorItemViewModel, resizeDirection, thumb, resizeEdge, br);

            if (delta.closestHorizontal == null && delta.closestVertical == null)
            {
                return new SnapResult();
            }

            var canX = false;
            var canY = false;

            switch (resizeDirection)
            {
                case ResizeDirection.Left:
                case ResizeDirection.Right:
                    {
                        canX = delta.closestHorizontal != null && GetCanSetXSnap(delta.closestHorizontal, resizeEdge);
                        break;
                    }
                case ResizeDirection.Up:
                case ResizeDirection.Down:
                    {
                        canY = delta.closestVertical != null && GetCanSetYSnap(delta.closestVertical, resizeEdge);
                        break;
                    }
            }

            // The thresholds use the same formulas as quadrant 1, but maxX limits a height change
            // and maxY limits a width change.
            var maxX = 150d / Math.Abs(tr.X);
            var maxY = 150d / Math.Abs(tr.Y);
            var closeX = delta.closestHorizontal != null && Math.Abs(delta.closestHorizontal.AbsDelta) < Math.Min(maxX, 150d);
            var closeY = delta.closestVertical != null && Math.Abs(delta.closestVertical.AbsDelta) < Math.Min(maxY, 150d);
            var snappedX = false;
            var snappedY = false;
            var snapsOffX = false;
            var snapsOffY = false;
            if (closeX)
            {
                snappedX = delta.closestHorizontal.Delta == 0;

                // Tests the vertical pixel change against maxX, since X snapping drives height in
                // this quadrant.
                if (Math.Abs(vDeltaPixel) >= maxX)
                {
                    snapsOffX = false;
                    newHeight = editorItemViewModel.Item.CanvasHeight + vDeltaPixel;
                }
                else if (canX)
                {
                    // Scales the item height by the bounding-box width ratio. For example, height
                    // 80, box width 200 and w 50 give 80 * 250 / 200 = 100.
                    if (editorItemViewModel.MaintainAspectRatio)
                    {
                        var w = tr.X != 0 ? delta.closestHorizontal.Delta / (-tr.X.RoundAwayFromZero()) : 0;
                        newHeight = ir.Height * (br.Width + w) / br.Width;
                    }
                    else
                    {
                        // The horizontal snap delta, divided by the negated rotated X multiplier,
                        // is added to the canvas height.
                        newHeight = editorItemViewModel.Item.CanvasHeight + (tr.X != 0 ? delta.closestHorizontal.Delta / -tr.X : 0);
                    }

                    snapsOffX = true;
                }
            }

            // Here the vertical candidate drives the width, and the break-free test compares
            // hDeltaPixel against maxY.
            if (closeY)
            {
                snappedY = delta.closestVertical.Delta == 0;

                if (Math.Abs(hDeltaPixel) >= maxY)
                {
                    snapsOffY = false;
                    newWidth = editorItemViewModel.Item.CanvasWidth + hDeltaPixel;
                }
                else if (canY)
                {
                    if (editorItemViewModel.MaintainAspectRatio)
                    {
                        var h = tr.Y != 0 ? delta.closestVertical.Delta / (-tr.Y.RoundAwayFromZero()) : 0;
                        // Scales the item width by the bounding-box height ratio, the reverse of
                        // the height branch above.
                        newWidth = ir.Width * (br.Height + h) / br.Height;
                    }
                    else
                    {
                        newWidth = editorItemViewModel.Item.CanvasWidth + (tr.Y != 0 ? delta.closestVertical.Delta / -tr.Y : 0);
                    }

                    snapsOffY = true;
                }
            }

            // The flags keep their axis names: snapsOffX means the height was set from a
            // horizontal snap.
            return new SnapResult(delta.closestHorizontal, delta.closestVertical, snappedX, snappedY, snapsOffX, snapsOffY);
        }

        public override void GetMaintainRatioDimensions(ref double newWidth, ref double newHeight, bool isCornerThumb, PortablePoint rotatedDragDelta)
        {
            var editorItemViewModel = ItemRotationContext.Item;
            var change1 = newWidth - editorItemViewModel.Item.CanvasWidth;
            var change2 = newHeight - editorItemViewModel.Item.CanvasHeight;
            var aspectRatio = editorItemViewModel.CanvasAspectRatio;
            // Compared with quadrant 1, the test uses the Y drag, and when it holds the height
            // follows the width instead of the other way round.
            if (aspectRatio > 0)
            {
                // Rounds to 2 decimals, unlike quadrant 1, so tiny nonzero drags still count as
                // movement.
                if (Math.Round(rotatedDragDelta.Y, 2) == 0 || (isCornerThumb && change2 > change1))
                {
                    // For example, width 300 and ratio 0.5 give a height of 150.
                    newHeight = newWidth * aspectRatio;
                }
                else
                {
                    // For example, height 150 and ratio 0.5 give a width of 300.
                    newWidth = newHeight / aspectRatio;
                }
            }
        }
    }

    /// <summary>
    /// Uses the quadrant 1 math, with the drag rotated 180 degrees and the snap edges mirrored.
    /// </summary>
    public class ItemRotationStateQuadrant3 : ItemRotationStateQuadrant1
    {
        /// <summary>
        /// GetSnapDimensions and GetMaintainRatioDimensions come from quadrant 1 unchanged.
        /// </summary>
        public ItemRotationStateQuadrant3(ItemRotationContext context) : base(context)
        {
        }

        /// <summary>
        /// In the inherited GetSnapDimensions this rotated point affects only the choice of resize
        /// direction.
        /// </summary>
        protected override PortablePoint GetRotatedDragDeltaPoint(PortableTransformablePoint dragDelta)
        {
            return dragDelta.RotateTransform(180);
        }

        /// <summary>
        /// The reverse of quadrant 1: the Right edge needs the target's left edge and the Left edge
        /// needs its right edge.
        /// </summary>
        protected override bool GetCanSetXSnap(NumberDistance2 closestHorizontal, ResizeEdge resizeEdge)
        {
			var canSetXSnap = false;

			if (resizeEdge == ResizeEdge.Right)
			{
				canSetXSnap = closestHorizontal.TargetEdge == (int)closestHorizontal.TargetRect.Left;
			}
			else if (resizeEdge == ResizeEdge.Left)
			{
				canSetXSnap = closestHorizontal.TargetEdge == (int)closestHorizontal.TargetRect.Right;
			}

            return canSetXSnap;
        }

        /// <summary>
        /// The Top edge needs the target's bottom edge and the Bottom edge needs its top edge; the
        /// Left and Right edges give false.
        /// </summary>
        protected override bool GetCanSetYSnap(NumberDistance2 closestVertical, ResizeEdge resizeEdge)
        {
			var canSetYSnap = false;

			if (resizeEdge == ResizeEdge.Top)
			{
				canSetYSnap = closestVertical.TargetEdge == (int)closestVertical.TargetRect.Bottom;
			}
			else if (resizeEdge == ResizeEdge.Bottom)
			{
				canSetYSnap = closestVertical.TargetEdge == (int)closestVertical.TargetRect.Top;
			}

            return canSetYSnap;
        }
    }

    /// <summary>
    /// Uses the quadrant 2 math, with the drag rotated 270 degrees and the snap edges mirrored.
    /// </summary>
    public class ItemRotationStateQuadrant4 : ItemRotationStateQuadrant2
    {
        /// <summary>
        /// GetSnapDimensions and GetMaintainRatioDimensions come from quadrant 2, so the axes stay
        /// swapped.
        /// </summary>
        public ItemRotationStateQuadrant4(ItemRotationContext context) : base(context)
        {
        }

        /// <summary>
        /// A 270-degree turn, used only for the direction choice in the inherited
        /// GetSnapDimensions.
        /// </summary>
        protected override PortablePoint GetRotatedDragDeltaPoint(PortableTransformablePoint dragDelta)
        {
            return dragDelta.RotateTransform(270);
        }

        /// <summary>
        /// The reverse of quadrant 2: the Bottom edge needs the target's right edge and the Top
        /// edge needs its left edge.
        /// </summary>
        protected override bool GetCanSetXSnap(NumberDistance2 closestHorizontal, ResizeEdge resizeEdge)
        {
			var canSetXSnap = false;

			if (resizeEdge == ResizeEdge.Bottom)
			{
				canSetXSnap = closestHorizontal.TargetEdge == (int)closestHorizontal.TargetRect.Right;
			}
			else if (resizeEdge == ResizeEdge.Top)
			{
				canSetXSnap = closestHorizontal.TargetEdge == (int)closestHorizontal.TargetRect.Left;
			}

            return canSetXSnap;
        }

        /// <summary>
        /// The Left edge needs the target's bottom edge and the Right edge needs its top edge; the
        /// Top and Bottom edges give false.
        /// </summary>
        protected override bool GetCanSetYSnap(NumberDistance2 closestVertical, ResizeEdge resizeEdge)
        {
			var canSetYSnap = false;

			if (resizeEdge == ResizeEdge.Left)
			{
				canSetYSnap = closestVertical.TargetEdge == (int)closestVertical.TargetRect.Bottom;
			}
			else if (resizeEdge == ResizeEdge.Right)
			{
				canSetYSnap = closestVertical.TargetEdge == (int)closestVertical.TargetRect.Top;
			}

            return canSetYSnap;
        }
    }
}
