/*
 * Gathers snap candidates from six providers created in a fixed order and picks the best one on
 * each axis while an item is moved, resized or dragged by a point. Provider snap lines are rebuilt
 * when the configuration changes, when an undo or redo finishes, and when the selected video wall
 * index changes. GenerateSnapLine records the configuration and attaches to its selection state,
 * and DoConfigurationClosing detaches again. Winners are chosen with the NumberDistance2 ordering,
 * and ToDeltaValues turns them into x and y offsets that apply only within SnapDistance.
 */
using MvvmCross.Plugin.Messenger;
using Panther.Core.Devices;
using Panther.Core.Model;
using Panther.Core.Providers.Snap;
using Panther.Core.ViewModels;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Panther.Core.Services
{
    public class SnapManagerService : ISnapManagerService
    {
        /// <summary>
        /// Filled once in the constructor and never replaced; every broadcast and search walks the
        /// providers in this order.
        /// </summary>
        private readonly List<ISnapProvider> _providers;
        private readonly IMvxMessenger _messenger;
        /// <summary>
        /// Kept as fields so the messenger subscriptions stay active; an MvvmCross subscription
        /// ends once its token is disposed.
        /// </summary>
        private readonly MvxSubscriptionToken _configurationChanged;
        private readonly MvxSubscriptionToken _undoRedoComplete;
        private MvxSubscriptionToken _closingToken;
        /// <summary>
        /// The threshold used by ToDeltaValues: candidates at or beyond this absolute distance
        /// produce no offset.
        /// </summary>
        public int SnapDistance { get; } = 150;
        public SnapManagerService(IMvxMessenger messenger)
        {
            _messenger = messenger;
            _providers = new List<ISnapProvider>();
            _providers.Add(new OutputEditorItemSnapProvider(messenger));
            _providers.Add(new WindowEditorItemSnapProvider(messenger));
            // This provider takes part in the nearest-line searches, but it matches only the
            // default arm of the XSnapLines and YSnapLines switches, so its lines are not listed
            // there.
            _providers.Add(new GridLineSnapProvider(messenger));
            _providers.Add(new MarkerEditorItemSnapProvider(messenger));
            _providers.Add(new GuideLinesSnapProvider(messenger));
            _providers.Add(new WindowSourceCroppingEditorItemSnapProvider(messenger));
            _configurationChanged = _messenger.Subscribe<ConfigurationChangedMesssage>(OnConfigurationChanged);
            _undoRedoComplete = _messenger.Subscribe<UndoRedoCompleteMessage>(OnUndoRedoComplete);
            _closingToken = _messenger?.Subscribe<ConfigurationClosingMessage>(DoConfigurationClosing);
        }

        /// <summary>
        /// Reacts only when the closing configuration is the current one. It unhooks the selection
        /// handler so the closing configuration's wall changes no longer rebuild lines, but
        /// Configuration itself stays set.
        /// </summary>
        private void DoConfigurationClosing(ConfigurationClosingMessage obj)
        {
            if (Configuration != obj.Configuration)
                return;

            if (Configuration?.SelectionState != null)
                Configuration.SelectionState.PropertyChanged -= SelectionState_PropertyChanged;
        }

        public DeviceConfiguration Configuration { get; private set; }
        /// <summary>
        /// Rebuilt on every get into a new list. Each vertical line becomes a point whose X is the
        /// line position and whose Y is 0.
        /// </summary>
        public List<PortablePoint> XSnapLines
        {
            get
            {
                var result = new List<PortablePoint>();
                foreach (var p in _providers)
                {
                    result.AddRange((p switch
                    {
                        OutputEditorItemSnapProvider x => x.XSnapItems.Select(l => new PortablePoint(l.Line, 0)),
                        WindowEditorItemSnapProvider x => x.XSnapItems.Select(l => new PortablePoint(l.Line, 0)),
                        MarkerEditorItemSnapProvider x => x.XSnapItems.Select(l => new PortablePoint(l.Line, 0)),
                        GuideLinesSnapProvider x => x.XSnapItems.Select(l => new PortablePoint(l.Line, 0)),
                        WindowSourceCroppingEditorItemSnapProvider x => x.XSnapItems.Select(l => new PortablePoint(l.Line, 0)),
                        _ => new List<PortablePoint>()
                    }).ToList());
                }
                return result;
            }
        }

        /// <summary>
        /// Mirrors XSnapLines: each horizontal line becomes a point with X 0 and Y set to the line
        /// position.
        /// </summary>
        public List<PortablePoint> YSnapLines
        {
            get
            {
                var result = new List<PortablePoint>();
                foreach (var p in _providers)
                {
                    result.AddRange((p switch
                    {
                        OutputEditorItemSnapProvider x => x.YSnapItems.Select(l => new PortablePoint(0, l.Line)),
                        WindowEditorItemSnapProvider x => x.YSnapItems.Select(l => new PortablePoint(0, l.Line)),
                        MarkerEditorItemSnapProvider x => x.YSnapItems.Select(l => new PortablePoint(0, l.Line)),
                        GuideLinesSnapProvider x => x.YSnapItems.Select(l => new PortablePoint(0, l.Line)),
                        WindowSourceCroppingEditorItemSnapProvider x => x.YSnapItems.Select(l => new PortablePoint(0, l.Line)),
                        _ => new List<PortablePoint>()
                    }).ToList());
                }
                return result;
            }
        }

        private void OnConfigurationChanged(ConfigurationChangedMesssage message)
        {
            GenerateSnapLine(message.Configuration);
        }

        private void OnUndoRedoComplete(UndoRedoCompleteMessage obj)
        {
            if (_providers == null)
                return;

            // Only providers marked with IUndoRedoSnapNotify rebuild, and they use the
            // configuration last passed to GenerateSnapLine.
            foreach (var provider in _providers)
            {
                if (provider is IUndoRedoSnapNotify)
                {
                    provider.GenerateSnapLines(Configuration);
                }
            }
        }

        /// <summary>
        /// Forwards to every provider; ResumeUpdates then hands each provider the current placeable
        /// items.
        /// </summary>
        public void SuppendUpdates()
        {
            foreach (var provider in _providers)
            {
                provider.SuspendUpdates();
            }
        }

        public void ResumeUpdates(IEnumerable<Model.IPlaceableItem> placeableItems)
        {
            foreach (var provider in _providers)
            {
                provider.ResumeUpdates(placeableItems);
            }
        }

        public void GenerateSnapLine(DeviceConfiguration configuration)
        {
            // The handler is removed from the previous configuration before it is replaced, so
            // only one selection state can trigger rebuilds and the handler is not attached twice.
            if (Configuration?.SelectionState != null)
                Configuration.SelectionState.PropertyChanged -= SelectionState_PropertyChanged;

            Configuration = configuration;
            // The configuration and its SelectionState are dereferenced here, so both must be
            // non-null.
            Configuration.SelectionState.PropertyChanged += SelectionState_PropertyChanged;

            foreach (var provider in _providers)
            {
                provider.GenerateSnapLines(Configuration);
            }
        }

        /// <summary>
        /// Rebuilds every provider's lines for the current configuration; other property changes
        /// are ignored.
        /// </summary>
        private void SelectionState_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // only regenerate on wall selection changes.
            if (e.PropertyName == nameof(SelectionState.SelectedVideoWallIndex))
            {
                foreach (var provider in _providers)
                {
                    provider.GenerateSnapLines(Configuration);
                }
            }
        }

        /// <summary>
        /// Builds a rectangle that includes the bezels, centred on the offset centre, rotates it,
        /// and takes its bounding box as the bezel rectangle. For example, CanvasWidth 100 with
        /// left and right bezels of 10 and offsetCenterX 500 gives width 120 and left 440. The
        /// rectangle without bezels is rotated about that box's centre to give the item rectangle
        /// used for matching.
        /// </summary>
        public (NumberDistance2 closestHorizontal, NumberDistance2 closestVertical) GetSnapDelta(EditorItemViewModel targetItem, int offsetCenterX, int offsetCenterY)
        {
            var itemWidth = targetItem.Item.CanvasWidth + targetItem.Item.CanvasBezelLeft + targetItem.Item.CanvasBezelRight;
            var itemHeight = targetItem.Item.CanvasHeight + targetItem.Item.CanvasBezelTop + targetItem.Item.CanvasBezelBottom;
            var itemOffsetCenterY = offsetCenterY - (targetItem.Item.CanvasHeight / 2 + targetItem.Item.CanvasBezelTop);
            var itemRect = new TransformableRect(offsetCenterX - (targetItem.Item.CanvasWidth / 2 + targetItem.Item.CanvasBezelLeft), itemOffsetCenterY, itemWidth, itemHeight);
            itemRect.RotateTransform(targetItem.Rotation);

            var rect = itemRect.BoundingBox;
            var rect2 = new TransformableRect(offsetCenterX - targetItem.Item.CanvasWidth / 2, offsetCenterY - targetItem.Item.CanvasHeight / 2, targetItem.Item.CanvasWidth, targetItem.Item.CanvasHeight);
            var center = rect2.RotateTransform(targetItem.Rotation, rect.CenterX, rect.CenterY);

            var (closestHorizontals, closestVerticals) = GetClosestItems(targetItem, center, rect, ResizeEdge.None);

            // Min uses NumberDistance2.CompareTo, so the smallest AbsDelta wins, then the lower
            // LinePosition, then the subclass tiebreak. It returns null when the list is empty.
            NumberDistance2 closestHorizontal = closestHorizontals.Min();
            NumberDistance2 closestVertical = closestVerticals.Min();

            return (closestHorizontal, closestVertical);
        }

        /// <summary>
        /// An axis with no candidate, or one whose AbsDelta is not below SnapDistance, gives 0. For
        /// example, a Delta of -30 yields -30, while a Delta of 150 yields 0.
        /// </summary>
        public (int x, int y) ToDeltaValues(NumberDistance2 closestHorizontal, NumberDistance2 closestVertical)
        {
            var isSnappedToX = closestHorizontal != null && closestHorizontal.AbsDelta < SnapDistance;
            var isSnappedToY = closestVertical != null && closestVertical.AbsDelta < SnapDistance;

            var dx = isSnappedToX ? closestHorizontal.Delta : 0;
            var dy = isSnappedToY ? closestVertical.Delta : 0;
            return (dx, dy);
        }

        public (NumberDistance2 closestHorizontal, NumberDistance2 closestVertical) GetSnapDelta(EditorItemViewModel targetItem, ResizeDirection direction, PortablePoint newThumbPostion, ResizeEdge resizeEdge, PortableRect? newItemRect = null)
        {
            // The bezel rectangle always comes from the item's current state, even when
            // newItemRect replaces the main rectangle.
            var rect = targetItem.GetBoundingBoxCanvas(true);
            var bezelTransform = targetItem.GetBoundingBoxCanvas(false);

            if (newItemRect is not null)
                rect = newItemRect.Value;

            // The thumb picks the reference edge. For example, with top 100, bottom 300 and centre
            // 200, a thumb at Y 120 selects 100, the top edge.
            var verticalRef = newThumbPostion.Y < rect.CenterY ? rect.Top : rect.Bottom;
            var horizontalRef = newThumbPostion.X < rect.CenterX ? rect.Left : rect.Right;

            var (closestHorizontals, closestVerticals) = GetClosestItems(targetItem, rect, bezelTransform, resizeEdge);

            NumberDistance2 closestHorizontal = closestHorizontals.Min();
            NumberDistance2 closestVertical = closestVerticals.Min();

            // A resize in one direction snaps only that axis, and the other result is cleared. The
            // chosen line is the one nearest the reference edge, not the one with the smallest
            // AbsDelta. Any direction not listed here keeps both Min results. MinBy returns null
            // when no candidates remain.
            switch (direction)
            {
                case ResizeDirection.Left:
                case ResizeDirection.Right:
                    closestHorizontal = closestHorizontals
                        .Where(i => i != null) // Exclude null
                        .OrderBy(i => i.AbsDelta) // Sort by AbsDelta
                        .MinBy(i => Math.Abs(i.LinePosition - horizontalRef)); // Find the minimum by absolute difference from horizontalRef
                    closestVertical = null;
                    break;
                case ResizeDirection.Up:
                    closestVertical = closestVerticals
                        .Where(i => i != null) // Exclude null
                        .OrderBy(i => i.AbsDelta) // Sort by AbsDelta
                        .MinBy(i => Math.Abs(i.LinePosition - verticalRef)); // Find the minimum by absolute difference from verticalRef
                    closestHorizontal = null;
                    break;
                case ResizeDirection.Down:
                    closestVertical = closestVerticals
                        .Where(i => i != null) // Exclude null
                        .OrderBy(i => i.AbsDelta) // Sort by AbsDelta
                        .MinBy(i => Math.Abs(i.LinePosition - verticalRef)); // Find the minimum by absolute difference from verticalRef
                    closestHorizontal = null;
                    break;
            }

            return (closestHorizontal, closestVertical);
        }



        /// <summary>
        /// Joins the candidate lists of every provider that has snapping enabled. A null list from
        /// a provider is skipped, so both returned lists may be empty but are never null.
        /// </summary>
        private (List<NumberDistance2>, List<NumberDistance2>) GetClosestItems(EditorItemViewModel targetItem, PortableRect itemRect, PortableRect targetRectBezel, ResizeEdge resizeEdge)
        {
            List<NumberDistance2> closestHorizontals = new List<NumberDistance2>();
            List<NumberDistance2> closestVerticals = new List<NumberDistance2>();
            foreach (var provider in _providers)
            {
                if (provider.SnapEnabled)
                {
                    var (closestHorizontal, closestVertical) = provider.GetClosestItems(targetItem, itemRect, targetRectBezel, resizeEdge);
                    if (closestVertical is not null)
                        closestVerticals.AddRange(closestVertical);

                    if (closestHorizontal is not null)
                        closestHorizontals.AddRange(closestHorizontal);

                }
            }

            return (closestHorizontals, closestVerticals);
        }

        /// <summary>
        /// Collects one pair of candidates per enabled provider. Min skips null entries and returns
        /// null for an axis where no provider found a candidate.
        /// </summary>
        public (NumberDistance2 closestHorizontal, NumberDistance2 closestVertical) GetSnapDeltaFromPoint(EditorItemViewModel targetItem, PortablePoint targetPoint, PortablePoint targetPointWithBezel, PortableRect targetRect, ResizeEdge resizeEdge)
        {
            List<(NumberDistance2 closestHorizontal, NumberDistance2 closestVertical)> points = new List<(NumberDistance2 closestHorizontal, NumberDistance2 closestVertical)>();
            foreach (var provider in _providers)
            {
                if (provider.SnapEnabled)
                {
                    var (providerHorizontal, providerVertical) = provider.GetClosestItemsToPoint(targetItem, targetPoint, targetPointWithBezel, targetRect, resizeEdge);
                    points.Add((providerHorizontal, providerVertical));
                }
            }

            var closestHorizontal = points.Select(p => p.closestHorizontal).Min();
            var closestVertical = points.Select(p => p.closestVertical).Min();

            return (closestHorizontal, closestVertical);
        }
    }
}
