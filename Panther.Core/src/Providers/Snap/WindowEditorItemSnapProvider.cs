/*
 * Keeps snap lines for the non-label windows on the selected video wall's canvas.
 * GenerateSnapLines rebuilds the lists from that canvas's window list. Size, center and rotation
 * changes go through the base class's throttled update. A canvas change removes a window's lines
 * when the new value is NoCanvas and adds them otherwise. Lines are produced by the base class's
 * AddX/AddYSnapLinesForItem, which this class does not override.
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
    public class WindowEditorItemSnapProvider : EditorItemSnapProvider<Window>
    {
        #region Constructor

        public WindowEditorItemSnapProvider(IMvxMessenger messenger)
            : base(messenger)
        {
        }

        #endregion

        #region Property Changed

        public override bool SnapEnabled => CurrentCanvas.CanSnapToWindows;

        /// <summary>
        /// Label windows, and windows that are closing or closed, are ignored here, just as
        /// GenerateSnapLines leaves label windows out.
        /// </summary>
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
                case nameof(item.Rotation):
                    await UpdateSnapLinesThrottled(obj);
                    break;

                // Any new canvas other than NoCanvas counts as an addition, whether or not it
                // belongs to the selected wall. Lines are added here without first removing the
                // window's existing ones.
                case nameof(item.Canvas):
                {
                    if (obj.NewValue is NoCanvas)
                    {
                        MvvmCross.MvxOldLog.TaggedTrace("snap", $"OnWindowRemoved({item})");
                        RemoveXSnapLinesForItem(item);
                        RemoveYSnapLinesForItem(item);
                    }
                    else
                    {
                        MvvmCross.MvxOldLog.TaggedTrace("snap", $"OnWindowAdded({item})");
                        AddXSnapLinesForItem(item);
                        AddYSnapLinesForItem(item);
                    }
                }
                break;
            }
        }

        #endregion

        #region Update

        protected override void OnUpdateSnapLinesForItem(object obj)
        {
            // Only windows on NoCanvas are skipped. The canvas number is not compared with the
            // selected wall here.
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

            // Canvas numbers are one-based. First throws InvalidOperationException if no canvas
            // matches the selected wall.
            var theCanvasArray = configuration.Canvases.Where (c => c.Number == configuration.SelectionState.SelectedVideoWallIndex + 1);
            var theCanvas = theCanvasArray.First();
            List<Model.Window> theListOfWindows = theCanvas.WindowList.Where (w => !w.IsLabelWindow).ToList();

            foreach (Window window in theListOfWindows)
            {
                AddXSnapLinesForItem (window);
                AddYSnapLinesForItem (window);
            }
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
