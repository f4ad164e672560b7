/*
 * Builds vertical and horizontal snap lines from the video output viewports on the selected video
 * wall, and keeps them current as outputs move, resize, rotate or change layout. GenerateSnapLines
 * rebuilds both lists from the whole configuration. Property-change messages either go through the
 * base class's throttled update or, on a layout change, remove and re-add one item's lines. Each
 * viewport that is not using maps adds four X and four Y lines: two from its rotated viewable area
 * and two from the bounding box of its rotated bezel-inclusive rectangle. Layout numbers are
 * one-based and SelectedVideoWallIndex is zero-based, which is why each comparison adds 1.
 */
using System;
using System.Linq;
using MvvmCross.Plugin.Messenger;

using Panther.Core.Model;
using Panther.Core.Devices;
using Panther.Core.ViewModels;
using Panther.Core.MVVM;

namespace Panther.Core.Providers.Snap
{
    public class OutputEditorItemSnapProvider : EditorItemSnapProvider<VideoOutputConnector>
    {
        #region Constructor

        public OutputEditorItemSnapProvider(IMvxMessenger messenger)
            : base(messenger)
        {
        }

        #endregion

        #region Property Changed

        /// <summary>
        /// Read from the current canvas on each access, so toggling output snapping there takes
        /// effect without rebuilding the provider.
        /// </summary>
        public override bool SnapEnabled => CurrentCanvas.CanSnapToOutputs;
        /// <summary>
        /// Nothing awaits this async void handler, so the message sender continues while the
        /// throttled update runs. Senders that are not viewports, and viewports that are closing or
        /// closed, are ignored.
        /// </summary>
        protected override async void OnPropertyChangedMessage(PropertyChangedMessage obj)
        {
            if (!(obj.Sender is IViewport item)) return;
            if (item.IsClosing || item.IsClosed) return;

            switch (obj.PropertyName)
            {
                // UseMaps is named through VideoOutputConnector because item is only typed as
                // IViewport. A change to it matters because outputs with UseMaps.Yes get no lines
                // when lines are added.
                case nameof(VideoOutputConnector.UseMaps):
                case nameof(item.CenterX):
                case nameof(item.CenterY):
                case nameof(item.Width):
                case nameof(item.Height):
                case nameof(item.PhysicalBezelLeft):
                case nameof(item.PhysicalBezelTop):
                case nameof(item.PhysicalBezelRight):
                case nameof(item.PhysicalBezelBottom):
                case nameof(item.Rotation):
                    await UpdateSnapLinesThrottled(obj);
                    break;

                case nameof(item.Layout):
                {
                    // Moving to NoLayout takes the output off the wall, so its lines are removed;
                    // any other layout replaces them, adding them only for the selected wall.
                    if (obj.NewValue is NoLayout)
                    {
                        MvvmCross.MvxOldLog.TaggedTrace("snap", $"{item?.GetHashCode()}: OnVideoOutputConnectorRemoved({item})");
                        RemoveXSnapLinesForItem(item);
                        RemoveYSnapLinesForItem(item);
                    }
                    else
                    {
                        MvvmCross.MvxOldLog.TaggedTrace("snap", $"{item?.GetHashCode()}: OnVideoOutputConnectorAdded({item})");
                        RemoveXSnapLinesForItem(item);
                        RemoveYSnapLinesForItem(item);
                        // Lines are removed first, so re-adding never leaves a second set. With
                        // SelectedVideoWallIndex 0, only layout number 1 matches, so an output
                        // moved to layout 2 is left with no lines.
                        if (obj.NewValue is Layout layout && layout.Number == Configuration.SelectionState.SelectedVideoWallIndex + 1)
                        {
                            AddXSnapLinesForItem(item);
                            AddYSnapLinesForItem(item);
                        }
                    }
                }
                break;
            }
        }

        #endregion

        #region Update

        /// <summary>
        /// Items that are not viewports, or whose layout number is not the selected wall's, never
        /// reach the base update. This keeps outputs on other walls out of the lists.
        /// </summary>
        protected override void OnUpdateSnapLinesForItem(object obj)
        {
            // Don't update tiles that are not in this canvas
            if (obj is not IViewport item || item.Layout.Number != Configuration.SelectionState.SelectedVideoWallIndex + 1) return;
            
            base.OnUpdateSnapLinesForItem(obj);
        }

        #endregion

        #region Lines

        public override void GenerateSnapLines(DeviceConfiguration configuration)
        {
            base.GenerateSnapLines(configuration);

            // The lists are cleared after the base call, so they hold only the lines added by the
            // loop below.
            XSnapItems.Clear();
            YSnapItems.Clear();

            // NoLayout is excluded by reference, and the number test keeps only the selected wall.
            // For example, an index of 2 keeps layout number 3.
            foreach (var viewport in configuration.AllViewports.Where(v => !ReferenceEquals(v.Layout, Layout.NoLayout) && v.Layout.Number == configuration.SelectionState.SelectedVideoWallIndex + 1))
            {
                AddXSnapLinesForItem(viewport);
                AddYSnapLinesForItem(viewport);
            }
        }

        protected override void AddXSnapLinesForItem(IPlaceableItem item)
        {
            // Only work with ports
            if (item is not IViewport viewport) return;

            // We don't want to consider maps
            if (item is VideoOutputConnector { UseMaps: UseMaps.Yes }) return;

            // The display size includes the bezel on both sides. For example, a canvas width of
            // 100 with left and right bezels of 5 gives 110.
            var displayWidth = item.CanvasWidth + item.CanvasBezelLeft + item.CanvasBezelRight;
            var displayHeight = item.CanvasHeight + item.CanvasBezelTop + item.CanvasBezelBottom;

            // The bezel-inclusive rectangle starts outward by the left and top bezel, so its
            // center is the display's center.
            var r = new TransformableRect(item.CanvasLeft - item.CanvasBezelLeft, item.CanvasTop - item.CanvasBezelTop, displayWidth, displayHeight);
            var trueRect = new TransformableRect(item.CanvasLeft, item.CanvasTop, item.CanvasWidth, item.CanvasHeight);

            // The viewable area is rotated about the display's center rather than its own. With
            // uneven bezels, this places the viewable area where it sits inside the rotated
            // display.
            var trueRotated = trueRect.RotateTransform(item.CanvasRotation, r.CenterX, r.CenterY);

            // Edge positions are truncated by the int cast. For example, 12.7 becomes 12.
            XSnapItems.Add(new EditorItemSnapItem(item, (int)trueRotated.Left, SnapEdgeType.ViewableArea));
            XSnapItems.Add(new EditorItemSnapItem(item, (int)trueRotated.Right, SnapEdgeType.ViewableArea));

            // The returned value is not used. The bezel lines come from r.BoundingBox, which is
            // read after this call, so they are the axis-aligned extents of the rotated display.
            r.RotateTransform(item.CanvasRotation);

            var r2 = r.BoundingBox;

            XSnapItems.Add(new EditorItemSnapItem(item, (int)r2.Left, SnapEdgeType.Bezel));
            XSnapItems.Add(new EditorItemSnapItem(item, (int)r2.Right, SnapEdgeType.Bezel));
        }
    
        /// <summary>
        /// This mirrors AddXSnapLinesForItem with Top and Bottom in place of Left and Right, so a
        /// change to one should be matched in the other.
        /// </summary>
        protected override void AddYSnapLinesForItem(IPlaceableItem item)
        {
            // Only work with ports
            if (item is not IViewport viewport) return;

            // We don't want to consider maps
            if (item is VideoOutputConnector { UseMaps: UseMaps.Yes }) return;

            var displayWidth = item.CanvasWidth + item.CanvasBezelLeft + item.CanvasBezelRight;
            var displayHeight = item.CanvasHeight + item.CanvasBezelTop + item.CanvasBezelBottom;

            var r = new TransformableRect(item.CanvasLeft - item.CanvasBezelLeft, item.CanvasTop - item.CanvasBezelTop, displayWidth, displayHeight);
            var trueRect = new TransformableRect(item.CanvasLeft, item.CanvasTop, item.CanvasWidth, item.CanvasHeight);

            var trueRotated = trueRect.RotateTransform(item.CanvasRotation, r.CenterX, r.CenterY);
            
            YSnapItems.Add(new EditorItemSnapItem(item, (int)trueRotated.Top, SnapEdgeType.ViewableArea));
            YSnapItems.Add(new EditorItemSnapItem(item, (int)trueRotated.Bottom, SnapEdgeType.ViewableArea));

            r.RotateTransform(item.CanvasRotation);

            var r2 = r.BoundingBox;

            YSnapItems.Add(new EditorItemSnapItem(item, (int)r2.Top, SnapEdgeType.Bezel));
            YSnapItems.Add(new EditorItemSnapItem(item, (int)r2.Bottom, SnapEdgeType.Bezel));
        }

        #endregion

        #region Dispose

        /// <summary>
        /// This adds nothing beyond the base class's disposal.
        /// </summary>
        protected override void OnDisposeManaged()
        {
            base.OnDisposeManaged();
        }

        #endregion
    }
}
