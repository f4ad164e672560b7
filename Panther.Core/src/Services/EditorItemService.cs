/*
 * Applies size and position changes to editor items on a video wall canvas, turning requested
 * left, top, width and height into the item's stored canvas center and size, or into physical
 * pixel sizes, depending on the application's editor pixel mode. Public entry points (set width,
 * height, left or top, resize from a drag thumb, move by center, match another item's size) feed
 * into shared private helpers. Sizes are first clamped by ApplyRules. Width and height are then
 * written before left and top, because position is stored as a center worked out from the current
 * size. After moves and resizes, snap guide lines on the item's video wall are added or cleared
 * from the closest horizontal and vertical snap candidates, which the caller passes in or the snap
 * manager service computes. SetSize and ReSize finish by raising OnSizeChangeCompleted on the
 * item.
 */
using System;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Model;
using Panther.Core.ViewModels;
using Panther.Core.Providers;

namespace Panther.Core.Services
{
    public class EditorItemService : IEditorItemService
    {
        private readonly IApplicationService _applicationService;
        private readonly ISnapManagerService _snapManagerService;
        private readonly IMvxMessenger _messenger;

        public EditorItemService(IApplicationService applicationService,
            ISnapManagerService snapManagerService,
            IMvxMessenger messenger)
        {
            _applicationService = applicationService;
            _snapManagerService = snapManagerService;
            _messenger = messenger;
        }

        #region public methods

        /// <summary>
        /// Writes only the values that changed. Width and height go first because the private
        /// SetLeft and SetTop turn left and top into a center using the new CanvasWidth/2 and
        /// CanvasHeight/2. If the size were set afterwards, the center would stay fixed and the
        /// edges would shift. With two arguments, these calls bind to the private SetLeft and
        /// SetTop overloads, so they do not re-enter SetSize.
        /// </summary>
        public void SetSize(EditorItemViewModel item, double left, double top, double width, double height)
        {
            ApplyRules(item, ref width, ref height);

            if (item.Width != width)
            {
                SetWidthInternal(item, width);
            }

            if (item.Height != height)
            {
                SetHeightInternal(item, height);
            }

            if (item.Left != left)
            {
                SetLeft(item, left);
            }

            if (item.Top != top)
            {
                SetTop(item, top);
            }

            // When the ratio is not locked, the new proportions are recorded, so a later locked
            // resize starts from the current shape.
            if (item.MaintainAspectRatio == false)
            {
                item.Item.CaptureAspectRatio();
            }

            item.OnSizeChangeCompleted();
        }


        /// <summary>
        /// Resizes from a drag thumb. The new top-left is the start anchor minus the anchor that
        /// getAnchorNow reports for this thumb at the new size. For example, a start anchor of
        /// (100, 50) and an end anchor of (-20, 0) give left 120 and top 50. This path writes
        /// canvas values directly, whatever the pixel mode.
        /// </summary>
        public void ReSize(EditorItemViewModel item,
            PortablePoint startAnchor,
            Func<string, double, double, PortablePoint> getAnchorNow,
            double newWidth, double newHeight,
            string thumbName, NumberDistance2 closestHorizontal, NumberDistance2 closestVertical)
        {
            ApplyRules(item, ref newWidth, ref newHeight);

            var endAnchor = getAnchorNow(thumbName, newWidth, newHeight);
            var offsetX = startAnchor.X - endAnchor.X;
            var offsetY = startAnchor.Y - endAnchor.Y;

            //Calcul the new position
            var newRect = new PortableRect(X: offsetX, Y: offsetY, Width: newWidth, Height: newHeight);

            // Size is set before position because SetCanvasLeft and SetCanvasTop read CanvasWidth
            // and CanvasHeight. Passing false keeps each call from deriving the other dimension
            // from the aspect ratio, since both were already clamped together.
            SetCanvasWidth(item, (int)newRect.Width, false);
            SetCanvasHeight(item, (int)newRect.Height, false);
            SetCanvasLeft(item, newRect.Left);
            SetCanvasTop(item, newRect.Top);

            if (item.MaintainAspectRatio == false)
            {
                item.Item.CaptureAspectRatio();
            }

            UpdateSnapGuideLines(item, closestHorizontal, closestVertical);

            item.OnSizeChangeCompleted();
        }

        /// <summary>
        /// Sets the center directly, with no size rules. The snap candidates are supplied by the
        /// caller, typically from a drag.
        /// </summary>
        public void Move(EditorItemViewModel item, int newCanvasCenterX, int newCanvasCenterY, NumberDistance2 closestHorizontal, NumberDistance2 closestVertical, bool onlyAddexactlyMatch = false, bool autoRemoveSnapLine = false)
        {
            SetCanvasCenterXY(item.Item, newCanvasCenterX, newCanvasCenterY, true);

            UpdateSnapGuideLines(item, closestHorizontal, closestVertical, onlyAddexactlyMatch, autoRemoveSnapLine);
        }

        /// <summary>
        /// Only the X center changes; Y keeps the current center. Passing true for the exact-match
        /// flag means a guide line is shown only when the snap delta is zero, and otherwise that
        /// axis is cleared.
        /// </summary>
        public void MoveHorizontal(EditorItemViewModel item, int newCanvasCenterX)
        {
            var deltas = _snapManagerService.GetSnapDelta(item, offsetCenterX: newCanvasCenterX, offsetCenterY: item.Item.CanvasCenterY);
            var closestHorizontal = deltas.closestHorizontal;
            var closestVertical = deltas.closestVertical;

            Move(item, newCanvasCenterX: newCanvasCenterX, newCanvasCenterY: item.Item.CanvasCenterY, closestHorizontal: closestHorizontal, closestVertical: closestVertical, onlyAddexactlyMatch: true, autoRemoveSnapLine: true);
        }

        public void MoveVertical(EditorItemViewModel item, int newCanvasCenterY)
        {
            var deltas = _snapManagerService.GetSnapDelta(item, offsetCenterX: item.Item.CanvasCenterX, offsetCenterY: newCanvasCenterY);
            var closestHorizontal = deltas.closestHorizontal;
            var closestVertical = deltas.closestVertical;

            Move(item, newCanvasCenterX: item.Item.CanvasCenterX, newCanvasCenterY: newCanvasCenterY, closestHorizontal: closestHorizontal, closestVertical: closestVertical, onlyAddexactlyMatch: true, autoRemoveSnapLine: true);
        }

        /// <summary>
        /// The two axes are handled independently. A horizontal snap candidate draws a vertical
        /// line, and a vertical candidate draws a horizontal line. A null, unsnapped or target-less
        /// candidate clears that axis's lines. Requires AssignedVideoWallViewModel to be set on the
        /// item.
        /// </summary>
        private void UpdateSnapGuideLines(EditorItemViewModel item, NumberDistance2 closestHorizontal, NumberDistance2 closestVertical, bool onlyAddexactlyMatch = false, bool autoRemoveSnapLine = false)
        {
            var bounds = item.GetBoundingBoxCanvas(false);

            //Add Horizontal snap line
            if (closestHorizontal != null && closestHorizontal.IsSnapped && closestHorizontal.SnapItem != null)
            {
                // With the exact-match flag off, any snapped candidate draws a line. With it on,
                // only a zero delta does. For example, AbsDelta 3 clears the lines instead.
                if (!onlyAddexactlyMatch || (onlyAddexactlyMatch && closestHorizontal.AbsDelta == 0))
                {
                    item.AssignedVideoWallViewModel.CanvasSnapLineProvider.AddVerticalSnapLine(sourceItemRect: bounds,
                        targetItem: closestHorizontal.SnapItem, linePosition: closestHorizontal.LinePosition, autoRemoveSnapLine);
                }
                else
                {
                    item.AssignedVideoWallViewModel.CanvasSnapLineProvider.ClearVerticalSnapLines();
                }
            }
            else
            {
                item.AssignedVideoWallViewModel.CanvasSnapLineProvider.ClearVerticalSnapLines();
            }

            //Add Vertical snap line
            if (closestVertical != null && closestVertical.IsSnapped && closestVertical.SnapItem != null)
            {
                if (!onlyAddexactlyMatch || (onlyAddexactlyMatch && closestVertical.AbsDelta == 0))
                {
                    item.AssignedVideoWallViewModel.CanvasSnapLineProvider.AddHorizontalSnapLine(sourceItemRect: bounds,
                            targetItem: closestVertical.SnapItem, linePosition: closestVertical.LinePosition, autoRemoveSnapLine);
                }
                else
                {
                    item.AssignedVideoWallViewModel.CanvasSnapLineProvider.ClearHorizontalSnapLines();
                }
            }
            else
            {
                item.AssignedVideoWallViewModel.CanvasSnapLineProvider.ClearHorizontalSnapLines();
            }
        }

        /// <summary>
        /// Clamps the requested size up to the item's minimums. For example, width 5 with
        /// ItemMinimumWidth 20 becomes 20.
        /// </summary>
        private void ApplyRules(EditorItemViewModel item, ref double width, ref double height)
        {
            if (width < item.ItemMinimumWidth)
            {
                width = item.ItemMinimumWidth;
            }

            if (height < item.ItemMinimumHeight)
            {
                height = item.ItemMinimumHeight;
            }

            //Apply no aspect ratio rules
            if (!item.MaintainAspectRatio && _applicationService.ApplicationSettings.EditorPixelMode == PixelMode.Canvas)
            {
                if (width == 0)
                {
                    height = item.HeightFull;
                }

                if (height == 0)
                {
                    width = item.WidthFull;
                }
            }
        }

        /// <summary>
        /// Windows in canvas mode cannot be wider than the editor canvas. With a locked ratio,
        /// height is width times AspectRatio, rounded half away from zero. For example, 200 ×
        /// 0.5625 = 112.5 gives 113. Position is kept and the result goes through SetSize, so the
        /// minimum rules still apply.
        /// </summary>
        public void SetWidth(EditorItemViewModel item, double width)
        {
            var newWidth = width;
            var newHeight = item.Height;

            if (item.Item is Window && _applicationService.ApplicationSettings.EditorPixelMode == PixelMode.Canvas
                && newWidth > item.AssignedVideoWallViewModel.EditorCanvasWidth)
            {
                newWidth = item.AssignedVideoWallViewModel.EditorCanvasWidth;
            }

            if (item.MaintainAspectRatio)
            {

                newHeight = (int)Math.Round(newWidth * item.AspectRatio, MidpointRounding.AwayFromZero);
            }

            SetSize(item, item.Left, item.Top, newWidth, newHeight);
        }

        private void SetWidthInternal(EditorItemViewModel editorItem, double width)
        {
            var item = editorItem.Item;

            switch (_applicationService.ApplicationSettings.EditorPixelMode)
            {
                case PixelMode.Physical:
                    // In physical mode, the requested width is spread over the existing canvas
                    // pixels, giving a per-pixel size rather than a new pixel count.
                    item.PhysicalXPixelSize = width / item.CanvasWidth;
                    break;
                case PixelMode.Canvas:
                    item.CanvasWidth = (int)width;
                    break;
            }
        }

        /// <summary>
        /// Mirrors SetWidth. With a locked ratio, width is height divided by AspectRatio, rounded
        /// half to even. For example, 113 / 0.5625 ≈ 200.9 gives 201.
        /// </summary>
        public void SetHeight(EditorItemViewModel item, double height)
        {
            var newWidth = item.Width;
            var newHeight = height;

            if (item.Item is Window && _applicationService.ApplicationSettings.EditorPixelMode == PixelMode.Canvas
                && newHeight > item.AssignedVideoWallViewModel.EditorCanvasHeight)
            {
                newHeight = item.AssignedVideoWallViewModel.EditorCanvasHeight;
            }

            if (item.MaintainAspectRatio)
            {
                newWidth = (int)Math.Round(newHeight / item.AspectRatio, MidpointRounding.ToEven);
            }

            SetSize(item, item.Left, item.Top, newWidth, newHeight);
        }

        private void SetHeightInternal(EditorItemViewModel editorItem, double height)
        {
            var item = editorItem.Item;

            switch (_applicationService.ApplicationSettings.EditorPixelMode)
            {
                case PixelMode.Physical:
                    item.PhysicalYPixelSize = height / item.CanvasHeight;
                    break;
                case PixelMode.Canvas:
                    item.CanvasHeight = (int)height;
                    break;
            }
        }

        /// <summary>
        /// When includeBezels is false, the bezel width is subtracted first, so the given left is
        /// treated as the visible edge. After applying the change, snap candidates are recomputed
        /// at the item's current center, and exact-match guide lines are refreshed.
        /// </summary>
        public void SetLeft(EditorItemViewModel item, double left, bool includeBezels)
        {
            var newLeft = left;
            if (includeBezels == false)
            {
                newLeft = left - item.Item.BezelLeft;
            }

            SetSize(item, newLeft, item.Top, item.Width, item.Height);

            //update the snap lines
            var deltas = _snapManagerService.GetSnapDelta(item, item.Item.CanvasCenterX, item.Item.CanvasCenterY);
            var closestHorizontal = deltas.closestHorizontal;
            var closestVertical = deltas.closestVertical;

            UpdateSnapGuideLines(item, closestHorizontal, closestVertical, onlyAddexactlyMatch: true, autoRemoveSnapLine: true);
        }

        private void SetLeft(EditorItemViewModel editorItem, double left)
        {
            var item = editorItem.Item;

            switch (_applicationService.ApplicationSettings.EditorPixelMode)
            {
                case PixelMode.Physical:
                    // A non-positive item pixel size falls back to the wall's pixel size, so the
                    // division has a usable divisor. For example, left 100, BezelLeft 10, pixel
                    // size 0.5 and CanvasWidth 300 give round(220) + 150 = 370.
                    var ps = item.PhysicalXPixelSize <= 0 ? item.WallXPixelSize : item.PhysicalXPixelSize;
                    item.CanvasCenterX = (int)Math.Round((left + item.BezelLeft) / ps, 0) + item.CanvasWidth / 2;
                    break;
                case PixelMode.Canvas:
                    // In canvas mode, left is truncated before adding half the width and the
                    // bezel. For example, 40.7 with width 300 and bezel 5 gives 40 + 150 + 5 =
                    // 195.
                    item.CanvasCenterX = (int)left + item.CanvasWidth / 2 + item.BezelLeft;
                    break;
            }
        }

        /// <summary>
        /// Same flow as the public SetLeft, but includeBezels defaults to true here. A two-argument
        /// call therefore still binds to the private overload below.
        /// </summary>
        public void SetTop(EditorItemViewModel item, double top, bool includeBezels = true)
        {
            var newTop = top;
            if (includeBezels == false)
            {
                newTop = top - item.Item.BezelTop;
            }

            SetSize(item, item.Left, newTop, item.Width, item.Height);

            //update the snap lines
            var deltas = _snapManagerService.GetSnapDelta(item, item.Item.CanvasCenterX, item.Item.CanvasCenterY);
            var closestHorizontal = deltas.closestHorizontal;
            var closestVertical = deltas.closestVertical;

            UpdateSnapGuideLines(item, closestHorizontal, closestVertical, onlyAddexactlyMatch: true, autoRemoveSnapLine: true);
        }

        private void SetTop(EditorItemViewModel editorItem, double top)
        {
            var item = editorItem.Item;

            switch (_applicationService.ApplicationSettings.EditorPixelMode)
            {
                case PixelMode.Physical:
                    // Same fallback as for X. A per-item vertical pixel size of zero or less uses
                    // the wall's vertical pixel size.
                    var ps = item.PhysicalYPixelSize <= 0 ? item.WallYPixelSize : item.PhysicalYPixelSize;
                    item.CanvasCenterY = (int)Math.Round((top + item.BezelTop) / ps, 0) + item.CanvasHeight / 2;
                    break;
                case PixelMode.Canvas:
                    item.CanvasCenterY = (int)top + item.CanvasHeight / 2 + item.BezelTop;
                    break;
            }
        }

        /// <summary>
        /// Used only by ReSize. Unlike SetTop, it ignores the pixel mode and offsets by
        /// CanvasBezelTop rather than BezelTop.
        /// </summary>
        private void SetCanvasTop(EditorItemViewModel editorItem, double top)
        {
            var item = editorItem.Item;
            item.CanvasCenterY = (int)top + item.CanvasHeight / 2 + item.CanvasBezelTop;
        }

        private void SetCanvasLeft(EditorItemViewModel editorItem, double left)
        {
            var item = editorItem.Item;
            item.CanvasCenterX = (int)left + item.CanvasWidth / 2 + item.CanvasBezelLeft;
        }

        /// <summary>
        /// Writes both centers as given. In the shown code, includeBezels does not change the
        /// values.
        /// </summary>
        private void SetCanvasCenterXY(IPlaceableItem item, int centerX, int centerY, bool includeBezels = true)
        {
            var ycenter = centerY;
            var xcenter = centerX;
            if (includeBezels == false)
            {
                ycenter = centerY;
                xcenter = centerX;
            }

            SetCanvasCenterX(item, xcenter, includeBezels);
            SetCanvasCenterY(item, ycenter, includeBezels);
        }

        private void SetCanvasCenterX(IPlaceableItem item, int centerX, bool includeBezels = true)
        {
            item.CanvasCenterX = centerX;
        }

        private void SetCanvasCenterY(IPlaceableItem item, int centerY, bool includeBezels = true)
        {
            item.CanvasCenterY = centerY;
        }

        /// <summary>
        /// With the flag set, the height is derived from AspectRatio and written with the flag
        /// cleared. The width-height pair therefore stops after one step instead of recursing back
        /// and forth.
        /// </summary>
        public void SetCanvasWidth(EditorItemViewModel item, int width, bool maintainAspectRatio)
        {
            item.Item.CanvasWidth = width;

            if (maintainAspectRatio)
            {
                var tmp = (int)Math.Round(width * item.AspectRatio, MidpointRounding.AwayFromZero);

                SetCanvasHeight(item, height: tmp, maintainAspectRatio: false);
            }
        }

        public void SetCanvasHeight(EditorItemViewModel item, int height, bool maintainAspectRatio)
        {
            item.Item.CanvasHeight = height;

            if (maintainAspectRatio)
            {
                // Divides by AspectRatio, the inverse of SetCanvasWidth, and rounds half to even
                // instead of away from zero.
                var tmp = (int)Math.Round(height / item.AspectRatio, MidpointRounding.ToEven);

                SetCanvasWidth(item, width: tmp, maintainAspectRatio: false);
            }
        }

        /// <summary>
        /// Copies only the reference item's width and height and keeps this item's own position.
        /// Because it goes through SetSize, this item's minimum sizes can still enlarge the result.
        /// </summary>
        public void MatchSize(EditorItemViewModel item, EditorItemViewModel referenceItem)
        {
            SetSize(item, left: item.Left, top: item.Top, width: referenceItem.Width, height: referenceItem.Height);
        }

        #endregion
    }
}
