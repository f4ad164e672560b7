/*
 * Keeps snap targets for the guide lines of the current canvas and answers nearest-line queries
 * for the editor. Horizontal guide lines go into YSnapItems because they fix a Y coordinate, and
 * vertical ones go into XSnapItems. Property-change messages add or remove a line when its Canvas
 * changes and update its stored position when its Value changes. A wall pixel size message
 * rebuilds both lists from Configuration. GetClosestItems and GetClosestItemsToPoint measure the
 * item's edges or a point against these lists.
 */
using System.Collections.Generic;
using System.Linq;
using Panther.Core.Devices;
using Panther.Core.Extensions;
using Panther.Core.Model;
using Panther.Core.MVVM;
using Panther.Core.Services;
using Panther.Core.ViewModels;
using MvvmCross;
using MvvmCross.Plugin.Messenger;

namespace Panther.Core.Providers.Snap;

public class GuideLinesSnapProvider : SnapProvider<GuideLineSnapItem>
{
   /// <summary>
   /// Kept so OnDisposeManaged can end the wall pixel size subscription.
   /// </summary>
   private MvxSubscriptionToken _wallPixelSizeChangedMessageToken;

   #region Constructors
   public GuideLinesSnapProvider(IMvxMessenger messenger) : base(messenger)
   {
      // Both lists start empty, so the queries return (null, null) until guide lines are added or
      // generated.
      XSnapItems = [];
      YSnapItems = [];

      _wallPixelSizeChangedMessageToken = _messenger.Subscribe<WallPixelSizeChangedMessage>(OnWallPixelSizeChanged);
   }
   #endregion Constructors

   #region Properties
   public override bool SnapEnabled => CurrentCanvas.CanSnapToGuideLines;
   #endregion Properties

   #region Methods
   /// <summary>
   /// Closing or closed guide lines are ignored, so tearing one down does not touch the snap lists.
   /// </summary>
   protected override async void OnPropertyChangedMessage(PropertyChangedMessage obj)
   {
      if (obj.Sender is GuideLine guideLine &&
         !guideLine.IsClosing &&
         !guideLine.IsClosed)
      {
         switch (obj.PropertyName)
         {
            case "Canvas":
               // Moving a guide line to NoCanvas means it left the canvas; any other canvas adds
               // it.
               if (guideLine.Canvas is NoCanvas)
               {
                  MvxOldLog.TaggedTrace("snap", $"{guideLine?.GetHashCode()}: OnGuideLineRemoved({guideLine})");
                  RemoveGuideLine(guideLine);
               }
               else
               {
                  MvxOldLog.TaggedTrace("snap", $"{guideLine?.GetHashCode()}: OnGuideLineAdded({guideLine})");
                  AddGuideLine(guideLine);
               }
               break;
            case "Value":
               // Value changes keep the existing entry and go through the throttled update instead
               // of rebuilding the lists.
               await UpdateSnapLinesThrottled(obj);
               break;
         }
      }
   }

   protected override void OnUpdateSnapLinesForItem(object obj)
   {
      // The guide line is taken from its own Canvas rather than the message, so one that has since
      // moved to NoCanvas is skipped.
      GuideLine gl = obj as GuideLine;
      if (gl is null ||
         gl.Canvas is NoCanvas)
      {
         return;
      }

      GuideLineSnapItem guideLineSnapItem = null;
      switch (gl.LineOrientation)
      {
         case LineOrientation.Horizontal:
            // Only the first entry for this guide line has its Line updated.
            guideLineSnapItem = YSnapItems.Where(i => i.Item == gl).FirstOrDefault();
            break;

         case LineOrientation.Vertical:
            guideLineSnapItem = XSnapItems.Where(i => i.Item == gl).FirstOrDefault();
            break;
      }

      if (guideLineSnapItem is not null)
      {
         guideLineSnapItem.Line = gl.Value;
      }
   }

   /// <summary>
   /// An orientation other than Horizontal or Vertical adds nothing.
   /// </summary>
   private void AddGuideLine(GuideLine guideLine)
   {
      switch (guideLine.LineOrientation)
      {
         case LineOrientation.Horizontal:
            YSnapItems.Add(new GuideLineSnapItem(guideLine, guideLine.Value));
            break;

         case LineOrientation.Vertical:
            XSnapItems.Add(new GuideLineSnapItem(guideLine, guideLine.Value));
            break;
      }
   }

   private void RemoveGuideLine(GuideLine guideLine)
   {
      switch (guideLine.LineOrientation)
      {
         case LineOrientation.Horizontal:
            // RemoveAll drops every entry that refers to this guide line.
            YSnapItems.RemoveAll(i => i.Item == guideLine);
            break;

         case LineOrientation.Vertical:
            XSnapItems.RemoveAll(i => i.Item == guideLine);
            break;
      }
   }

   /// <summary>
   /// Rebuilds both lists, because guide line positions are read again from the canvas.
   /// </summary>
   private void OnWallPixelSizeChanged(WallPixelSizeChangedMessage obj)
   {
      GenerateSnapLines(Configuration);
   }

   /// <summary>
   /// The first list gathers distances to vertical lines from left and right edges, and the second
   /// gathers distances to horizontal lines from top and bottom edges. Each edge is measured twice,
   /// once on the bezel rectangle and once on the plain item rectangle.
   /// </summary>
   public override (List<NumberDistance2>, List<NumberDistance2>) GetClosestItems(EditorItemViewModel targetItemVM, PortableRect itemRect, PortableRect targetRectBezel, ResizeEdge resizeEdge)
   {
      if (XSnapItems.Count == 0 && YSnapItems.Count == 0)
      {
         // Returns null rather than empty lists when the canvas has no guide lines at all.
         return (null, null);
      }
      List<NumberDistance2> top = [];
      List<NumberDistance2> bottom = [];

      // Edges are cast to int before measuring, so a left edge of 100.7 is compared as 100. Each
      // Min keeps the closest line by the distance type's own ordering.
      var distanAnchorLeft = XSnapItems.Select(item => new HoriztontalNumberDistance(targetRectBezel, (int)targetRectBezel.Left, item.Line, resizeEdge: resizeEdge)).Min();
      var distanceAnchorRight = XSnapItems.Select(item => new HoriztontalNumberDistance(targetRectBezel, (int)targetRectBezel.Right, item.Line, resizeEdge: resizeEdge)).Min();

      var distanceAnchorTop = YSnapItems.Select(item => new VerticallNumberDistance(targetRectBezel, (int)targetRectBezel.Top, item.Line, resizeEdge: resizeEdge)).Min();
      var distanceAnchorBottom = YSnapItems.Select(item => new VerticallNumberDistance(targetRectBezel, (int)targetRectBezel.Bottom, item.Line, resizeEdge: resizeEdge)).Min();

      // When only one axis has lines, the other axis has no candidates; AddIfNotNull keeps only
      // non-null results.
      top.AddIfNotNull(distanAnchorLeft);
      top.AddIfNotNull(distanceAnchorRight);
      bottom.AddIfNotNull(distanceAnchorTop);
      bottom.AddIfNotNull(distanceAnchorBottom);

      // Second pass on the rectangle without bezels, so either outline can snap.
      var rc = itemRect;

      var distanScannerLeft = XSnapItems.Select(item => new HoriztontalNumberDistance(rc, (int)rc.Left, item.Line, resizeEdge: resizeEdge)).Min();
      var distanceScannerRight = XSnapItems.Select(item => new HoriztontalNumberDistance(rc, (int)rc.Right, item.Line, resizeEdge: resizeEdge)).Min();

      var distanceScannerTop = YSnapItems.Select(item => new VerticallNumberDistance(rc, (int)rc.Top, item.Line, resizeEdge: resizeEdge)).Min();
      var distanceScannerBottom = YSnapItems.Select(item => new VerticallNumberDistance(rc, (int)rc.Bottom, item.Line, resizeEdge: resizeEdge)).Min();

      bottom.AddIfNotNull(distanceScannerTop);
      bottom.AddIfNotNull(distanceScannerBottom);
      top.AddIfNotNull(distanScannerLeft);
      top.AddIfNotNull(distanceScannerRight);

      return (top, bottom);
   }

   /// <summary>
   /// Each axis can get up to two candidates: the plain point and the bezel point. The better one
   /// per axis is returned.
   /// </summary>
   public override (NumberDistance2, NumberDistance2) GetClosestItemsToPoint(EditorItemViewModel targetItemVM, PortablePoint targetPoint, PortablePoint targetPointWithBezel, PortableRect targetRect, ResizeEdge resizeEdge)
   {
      if (XSnapItems.Count == 0 && YSnapItems.Count == 0)
      {
         return (null, null);
      }
      List<NumberDistance2> pointX = [];
      List<NumberDistance2> pointY = [];

      // A NaN coordinate means that axis is not being snapped, so it gets no candidate.
      if (!double.IsNaN(targetPoint.X))
      {
         pointX.Add(XSnapItems.Select(item => new HoriztontalNumberDistance(targetRect, (int)targetPoint.X, item.Line, resizeEdge: resizeEdge)).Min());

         if (targetItemVM.HasBezels)
         {
            // Expands the rectangle by the item's bezels. A width of 200 with left and right
            // bezels of 10 becomes 220, and Left moves 10 to the left. The expanded rectangle is
            // then rotated with the item, and its bounding box is used as the reference.
            var plusWidth = targetRect.Width + targetItemVM.Item.CanvasBezelLeft + targetItemVM.Item.CanvasBezelRight;
            var plusHeight = targetRect.Height + targetItemVM.Item.CanvasBezelTop + targetItemVM.Item.CanvasBezelBottom;
            var trcb = new TransformableRect(targetRect.Left - targetItemVM.Item.CanvasBezelLeft, targetRect.Top - targetItemVM.Item.CanvasBezelTop, plusWidth, plusHeight);

            trcb.RotateTransform(targetItemVM.Rotation);
            var targetRectBezel = trcb.BoundingBox;
            pointX.Add(XSnapItems.Select(item => new HoriztontalNumberDistance(targetRectBezel, (int)targetPointWithBezel.X, item.Line, resizeEdge: resizeEdge)).Min());
         }
      }

      if (!double.IsNaN(targetPoint.Y))
      {
         pointY.Add(YSnapItems.Select(item => new VerticallNumberDistance(targetRect, (int)targetPoint.Y, item.Line, resizeEdge: resizeEdge)).Min());

         if (targetItemVM.HasBezels)
         {
            var plusWidth = targetRect.Width + targetItemVM.Item.CanvasBezelLeft + targetItemVM.Item.CanvasBezelRight;
            var plusHeight = targetRect.Height + targetItemVM.Item.CanvasBezelTop + targetItemVM.Item.CanvasBezelBottom;
            var trcb = new TransformableRect(targetRect.Left - targetItemVM.Item.CanvasBezelLeft, targetRect.Top - targetItemVM.Item.CanvasBezelTop, plusWidth, plusHeight);

            trcb.RotateTransform(targetItemVM.Rotation);
            var targetRectBezel = trcb.BoundingBox;
            pointY.Add(YSnapItems.Select(item => new VerticallNumberDistance(targetRectBezel, (int)targetPointWithBezel.Y, item.Line, resizeEdge: resizeEdge)).Min());
         }
      }

      // An empty list gives null, since the return type accepts null.
      var topLeftClosestScannerPoint = pointX.Min();
      var topLeftClosestScannerPoint1 = pointY.Min();
      return (topLeftClosestScannerPoint, topLeftClosestScannerPoint1);
   }

   /// <summary>
   /// The configuration argument reaches only the base class; guide lines are read from
   /// CurrentCanvas.
   /// </summary>
   public override void GenerateSnapLines(DeviceConfiguration configuration)
   {
      base.GenerateSnapLines(configuration);

      // Clearing first means repeated calls do not leave duplicate entries.
      XSnapItems.Clear();
      YSnapItems.Clear();

      foreach (GuideLine guideLine in CurrentCanvas.GuideLines)
      {
         // Anything that is not a HorizontalGuideLine is treated as vertical.
         if (guideLine is HorizontalGuideLine)
         {
            YSnapItems.Add(new GuideLineSnapItem(guideLine, guideLine.Value));
         }
         else
         {
            XSnapItems.Add(new GuideLineSnapItem(guideLine, guideLine.Value));
         }
      }
   }

   protected override void OnDisposeManaged()
   {
      base.OnDisposeManaged();

      // The null-conditional call guards against a messenger that is not set.
      _messenger?.Unsubscribe<WallPixelSizeChangedMessage>(_wallPixelSizeChangedMessageToken);
   }
   #endregion Methods
}
