/*
 * Keeps X and Y snap lines for the markers on the current canvas. When a marker's Canvas changes,
 * its lines are added or removed. Changes to its size, position or rotation go through the
 * throttled update. GenerateSnapLines rebuilds everything from the canvas of the selected video
 * wall.
 */
using System.Linq;
using Panther.Core.Devices;
using Panther.Core.Model;
using Panther.Core.Model.Markers;
using Panther.Core.MVVM;
using MvvmCross;
using MvvmCross.Plugin.Messenger;

namespace Panther.Core.Providers.Snap;

public class MarkerEditorItemSnapProvider : EditorItemSnapProvider<Marker>
{
   #region Constructors
   public MarkerEditorItemSnapProvider(IMvxMessenger messenger) : base(messenger)
   {
   }
   #endregion Constructors

   #region Properties
   public override bool SnapEnabled => CurrentCanvas.CanSnapToMarkerLines;
   #endregion Properties

   #region Methods
   protected override async void OnPropertyChangedMessage(PropertyChangedMessage obj)
   {
      if (obj.Sender is Marker marker &&
         !marker.IsClosing &&
         !marker.IsClosed)
      {
         switch (obj.PropertyName)
         {
            case "Canvas":
               // The new value from the message is checked, so the decision does not depend on
               // whether the marker's Canvas property has been updated yet.
               if (obj.NewValue is NoCanvas)
               {
                  MvxOldLog.TaggedTrace("snap", $"{marker?.GetHashCode()}: OnMarkerRemoved({marker})");
                  RemoveXSnapLinesForItem(marker);
                  RemoveYSnapLinesForItem(marker);
               }
               else
               {
                  MvxOldLog.TaggedTrace("snap", $"{marker?.GetHashCode()}: OnMarkerAdded({marker})");
                  AddXSnapLinesForItem(marker);
                  AddYSnapLinesForItem(marker);
               }
               break;
            // These five properties all move or resize the marker's outline, so each one needs its
            // snap lines recomputed.
            case "Width":
            case "Height":
            case "X":
            case "Y":
            case "Rotation":
               await UpdateSnapLinesThrottled(obj);
               break;
         }
      }
   }

   protected override void OnUpdateSnapLinesForItem(object obj)
   {
      Marker marker = obj as Marker;

      // Markers that are gone or off any canvas have no lines to update.
      if (marker is null ||
         marker.Canvas is NoCanvas)
      {
         return;
      }

      base.OnUpdateSnapLinesForItem(obj);
   }

   public override void GenerateSnapLines(DeviceConfiguration configuration)
   {
      base.GenerateSnapLines(configuration);

      XSnapItems.Clear();
      YSnapItems.Clear();

      // Canvas numbers start at one, so wall index 0 selects canvas 1. First throws if no canvas
      // has that number.
      Canvas currentCanvas = configuration.Canvases.Where(c => c.Number == configuration.SelectionState.SelectedVideoWallIndex + 1).First();
      foreach (Marker marker in currentCanvas.Markers)
      {
         AddXSnapLinesForItem(marker);
         AddYSnapLinesForItem(marker);
      }
   }

   protected override void OnDisposeManaged()
   {
      base.OnDisposeManaged();
   }
   #endregion Methods
}
