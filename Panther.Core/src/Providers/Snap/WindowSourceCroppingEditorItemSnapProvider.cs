/*
 * Supplies snap lines at the source-crop edges of windows that are source cropping on the selected
 * wall's canvas. GenerateSnapLines rebuilds both lists from that canvas. Toggling IsSourceCropping
 * adds or removes one window's lines, and size or center changes go through the base class's
 * throttled update. Each cropping window adds its left and right crop values as X lines and its
 * top and bottom values as Y lines, all tagged ViewableArea. GetXSnapItems and GetYSnapItems
 * return these lists whole, whatever the target.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using MvvmCross.Plugin.Messenger;

using Panther.Core.Model;
using Panther.Core.Devices;
using Panther.Core.ViewModels;
using Panther.Core.MVVM;

namespace Panther.Core.Providers.Snap
{
    public class WindowSourceCroppingEditorItemSnapProvider : EditorItemSnapProvider<Window>
    {
        #region Constructor

        public WindowSourceCroppingEditorItemSnapProvider(IMvxMessenger messenger)
            : base(messenger)
        {
        }

        #endregion

        #region Property Changed

        /// <summary>
        /// Snapping needs the canvas both to allow crop snapping and to request it. Either flag
        /// being false turns it off.
        /// </summary>
        public override bool SnapEnabled => CurrentCanvas.CanSnapToWindowSourceCrops && CurrentCanvas.ShouldSnapToWindowSourceCrops;

        protected override async void OnPropertyChangedMessage(PropertyChangedMessage obj)
        {
            if (!(obj.Sender is Window item)) return;
            if (item.IsClosing || item.IsClosed || item.IsLabelWindow) return;

            switch (obj.PropertyName)
            {
                case nameof(item.Width):
                case nameof(item.Height):
                case nameof(item.CenterX):
                case nameof(item.CenterY):
                    await UpdateSnapLinesThrottled(obj);
                    break;

                case nameof(item.IsSourceCropping):
                {
                    // Only a boxed false counts as removal. A null or non-bool NewValue takes the
                    // add path, where the window's own IsSourceCropping flag then decides whether
                    // anything is added.
                    if (obj.NewValue is bool b && !b)
                    {
                        MvvmCross.MvxOldLog.TaggedTrace("snap", $"OnWindowSourceCropRemoved({item})");
                        RemoveXSnapLinesForItem(item);
                        RemoveYSnapLinesForItem(item);
                    }
                    else
                    {
                        MvvmCross.MvxOldLog.TaggedTrace("snap", $"OnWindowSourceCropAdded({item})");
                        AddXSnapLinesForItem(item);
                        AddYSnapLinesForItem(item);
                    }
                    break;
                }
            }
        }

        #endregion

        #region Update

        protected override void OnUpdateSnapLinesForItem(object obj)
        {
            // Only windows on NoCanvas are filtered out before the base update. Whether the window
            // is cropping is checked later, when lines are added.
            if (obj is not Window item || item.Canvas is NoCanvas) return;
            
            base.OnUpdateSnapLinesForItem(obj);
        }

        #endregion

        #region Lines

        public override void GenerateSnapLines(DeviceConfiguration configuration)
        {
            base.GenerateSnapLines(configuration);

            XSnapItems.Clear();
            YSnapItems.Clear();

            var theCanvasArray = configuration.Canvases.Where (c => c.Number == configuration.SelectionState.SelectedVideoWallIndex + 1);
            var theCanvas = theCanvasArray.First();
            // Unlike the plain window provider, label windows are not filtered out. Only windows
            // that are not source cropping are excluded.
            List<Model.Window> theListOfWindows = theCanvas.WindowList.Where (w => w.IsSourceCropping).ToList();

            foreach (Window window in theListOfWindows)
            {
                AddXSnapLinesForItem (window);
                AddYSnapLinesForItem (window);
            }
        }

        /// <summary>
        /// targetItemVM is ignored, so every crop line is returned, including any that belong to
        /// the item being moved.
        /// </summary>
        public override IEnumerable<EditorItemSnapItem> GetXSnapItems(EditorItemViewModel targetItemVM)
        {
            return XSnapItems;
        }

        public override IEnumerable<EditorItemSnapItem> GetYSnapItems(EditorItemViewModel targetItemVM)
        {
            return YSnapItems;
        }

        protected override void AddXSnapLinesForItem(IPlaceableItem item)
        {
            if (item is not Window window) return;
            if (!window.IsSourceCropping) return;
            
            // This guard stops a second pair of lines for the same window. A match on either edge
            // is enough to return. For example, with existing lines at 40 and 200, a new crop of
            // left 50 and right 200 still returns because 200 matches.
            if (XSnapItems.Any(x => x.Item == item && (x.Line == window.Source_Crop_SourceLeft || x.Line == window.Source_Crop_SourceRight))) 
            {
                return;
            }
            
            string tag = "snap";
            MvvmCross.MvxOldLog.TaggedTrace(tag, $"{item?.GetHashCode()}: AddXSnapLinesForItem({item})");

            // The crop values are used as line positions as they are, with no rotation, bezel or
            // canvas offset applied.
            XSnapItems.Add(new EditorItemSnapItem(item, window.Source_Crop_SourceLeft, SnapEdgeType.ViewableArea));
            XSnapItems.Add(new EditorItemSnapItem(item, window.Source_Crop_SourceRight, SnapEdgeType.ViewableArea));
        }
    
        protected override void AddYSnapLinesForItem(IPlaceableItem item)
        {
            if (item is not Window window) return;
            if (!window.IsSourceCropping) return;

            // This is the Y counterpart of the X guard. A match on either the top or the bottom
            // crop value for this window skips adding both lines.
            if (YSnapItems.Any(x => x.Item == item && (x.Line == window.Source_Crop_SourceTop || x.Line == window.Source_Crop_SourceBottom))) 
            {
                return;
            }
            
            string tag = "snap";
            MvvmCross.MvxOldLog.TaggedTrace(tag, $"{item?.GetHashCode()}: AddYSnapLinesForItem({item})");

            YSnapItems.Add(new EditorItemSnapItem(item, window.Source_Crop_SourceTop, SnapEdgeType.ViewableArea));
            YSnapItems.Add(new EditorItemSnapItem(item, window.Source_Crop_SourceBottom, SnapEdgeType.ViewableArea));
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
