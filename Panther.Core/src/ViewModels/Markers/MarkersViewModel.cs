/*
 * Manages the markers of one canvas as a tree node, exposing whole-list lock and visibility
 * switches plus add and delete operations. Start wraps Canvas.Markers in a view-model collection
 * that builds one view model per marker shape. Two routes keep bindings current: the wrapper's
 * CollectionChanged re-raises the aggregate and limit properties, and messenger PropertyChanged
 * messages from this canvas's markers re-raise AllLocked or AllVisible. Each add command builds a
 * marker centred on the wall content with default colours, a fixed size and the lowest free
 * number, then appends it to the canvas. Canvas and Parent must be set before Start;
 * OnDisposeManaged removes the subscription and handler.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using Panther.Core.MVVM;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Devices;
using Panther.Core.Extensions;
using Panther.Core.Model;
using Panther.Core.Model.Markers;
using Panther.Core.Providers;

namespace Panther.Core.ViewModels.Markers
{
    public class MarkersViewModel : BasePageViewModel, IHierarchicalItem
    {
        #region Member Variables

        /// <summary>
        /// Mirrors Canvas.Markers, building view models through the factory in Start.
        /// </summary>
        private ObservableViewModelCollection<EditorItemViewModel, Marker> _markerViewModels;
        /// <summary>
        /// Kept so OnDisposeManaged can unsubscribe from the messenger.
        /// </summary>
        private MvxSubscriptionToken _propertyChangedMessageToken;

        private bool _isShowingAddMarkers;

        #endregion

        #region Properties

        /// <summary>
        /// The expansion state is stored on the Canvas model, not in this view model.
        /// </summary>
        public bool IsExpanded
        {
            get => Canvas.IsMarkersExpanded;
            set => Canvas.IsMarkersExpanded = value;
        }

        public IEnumerable Children => MarkerViewModels;

        /// <summary>
        /// The null-conditional chain makes this a comparison of nullable ints, which is false when
        /// any link is null, so adding is then disabled.
        /// </summary>
        public bool CanAddMarker => Canvas?.Configuration?.AllMarkers?.Count() < Canvas?.Configuration?.SystemSettings?.MaxMarkers;

        public ObservableViewModelCollection<EditorItemViewModel, Marker> MarkerViewModels
        {
            get => _markerViewModels;
            set
            {
                _markerViewModels = value;
                RaisePropertyChanged(nameof(MarkerViewModels));
            }
        }

        public Canvas Canvas { get; set; }

        public VideoWallViewModel Parent { get; set; }

        /// <summary>
        /// An empty list reports false; setting applies the value to each marker and raises the
        /// aggregate once at the end.
        /// </summary>
        public bool AllLocked
        {
            get => MarkerViewModels.Any() && MarkerViewModels.All(item => item.IsLocked);
            set
            {
                // The report carries the parent wall canvas number and the new value.
                UsageReporting.ReportUsage("VideoWall_MarkersViewModel_AllLocked", $"{Parent.WallCanvas.Number} {value}");

                MarkerViewModels.ForEach(i =>
                {
                    i.IsLocked = value;
                });

                RaisePropertyChanged(nameof(AllLocked));
            }
        }

        public bool AllVisible
        {
            get => MarkerViewModels.Any() && MarkerViewModels.All(item => item.IsVisible);
            set
            {
                UsageReporting.ReportUsage("VideoWall_MarkersViewModel_AllVisible", $"{Parent.WallCanvas.Number} {value}");

                MarkerViewModels.ForEach(i =>
                {
                    i.IsVisible = value;
                });

                RaisePropertyChanged(nameof(AllVisible));
            }
        }

        #endregion

        #region Overrides

        public override void Start()
        {
            MarkerViewModels = new ObservableViewModelCollection<EditorItemViewModel, Marker>(Canvas.Markers, m =>
            {
                EditorItemViewModel markerViewModel = m switch
                {
                    RectangleMarker _ => ObjectCreator.CreateAndStart<RectangleMarkerViewModel>(m, Parent),
                    EllipseMarker _ => ObjectCreator.CreateAndStart<EllipseMarkerViewModel>(m, Parent),
                    TriangleMarker _ => ObjectCreator.CreateAndStart<TriangleMarkerViewModel>(m, Parent),
                    _ => null
                };

                // Marker types other than the three shapes give null, and this call would then
                // throw.
                markerViewModel.SetInitialPosition();

                return markerViewModel;
            });

            // The handler runs on the main thread, and the token is kept for unsubscribing.
            _propertyChangedMessageToken = Messenger.SubscribeOnMainThread<PropertyChangedMessage>(DoPropertyChangedMessage);

            MarkerViewModels.CollectionChanged += MarkerViewModels_CollectionChanged;
        }

        private void DoPropertyChangedMessage(PropertyChangedMessage obj)
        {
            // Non-marker senders and markers of other canvases give a mismatch here and are
            // ignored.
            if ((obj.Sender as Marker)?.Canvas != Canvas)
            {
                return;
            }

            switch (obj.PropertyName)
            {
                case nameof(Marker.IsLocked):
                    RaisePropertyChanged(nameof(AllLocked));
                    break;
                case nameof(Marker.IsVisible):
                    RaisePropertyChanged(nameof(AllVisible));
                    break;
                case nameof(Canvas.IsMarkersExpanded):
                    RaisePropertyChanged(nameof(IsExpanded));
                    break;
            }
        }

        /// <summary>
        /// Any addition or removal can change the aggregates and whether the marker limit is
        /// reached.
        /// </summary>
        private void MarkerViewModels_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RaisePropertyChanged(nameof(AllLocked));
            RaisePropertyChanged(nameof(AllVisible));
            RaisePropertyChanged(nameof(CanAddMarker));
        }

        protected override void OnDisposeManaged()
        {
            Messenger.UnsubscribeGuarded(ref _propertyChangedMessageToken);

            MarkerViewModels.CollectionChanged -= MarkerViewModels_CollectionChanged;

            // Each marker view model is disposed before the wrapper itself, and the property is
            // cleared last.
            MarkerViewModels.ForEach(d => d.Dispose());
            MarkerViewModels.Dispose();
            MarkerViewModels = null;
        }

        #endregion

        #region Command Methods

        #region ShowAddMarkers

        public bool IsShowingAddMarkers
        {
            get => _isShowingAddMarkers;
            set => SetProperty(ref _isShowingAddMarkers, value);
        }

        /// <summary>
        /// Exceptions from the command body are swallowed, so a failing report does not surface to
        /// the caller.
        /// </summary>
        [WCCommand("ShowAddMarkers")]
        public async Task ShowAddMarkersAsync()
        {
            try
            {
                UsageReporting.ReportUsage("MarkersViewModel_ShowAddMarkers");

                IsShowingAddMarkers = true;
            }
            catch
            {
                // ignored
            }
        }

        #endregion

        #region AddRectangle

        /// <summary>
        /// The attribute ties the command to CanAddMarker by name; AddMarker itself does not check
        /// the limit.
        /// </summary>
        [WCCommand("AddRectangle", nameof(CanAddMarker))]
        public async Task AddRectangleAsync()
        {
            try
            {
                UsageReporting.ReportUsage("MarkersViewModel_AddNewRectangle");

                var marker = CreateMarker<RectangleMarker>();

                // Rectangles start at 800 by 400, while ellipses and triangles below start square
                // at 800 by 800.
                marker.Width = 800;
                marker.Height = 400;

                AddMarker(marker);
            }
            catch
            {
                // ignore
            }
        }

        #endregion

        #region AddEllipse

        [WCCommand("AddEllipse", nameof(CanAddMarker))]
        public async Task AddEllipseAsync()
        {
            try
            {
                UsageReporting.ReportUsage("MarkersViewModel_AddNewEllipse");

                var marker = CreateMarker<EllipseMarker>();

                marker.Width = 800;
                marker.Height = 800;

                AddMarker(marker);
            }
            catch
            {
                // ignore
            }
        }

        #endregion

        #region AddTriangle

        [WCCommand("AddTriangle", nameof(CanAddMarker))]
        public async Task AddTriangleAsync()
        {
            try
            {
                UsageReporting.ReportUsage("MarkersViewModel_AddNewTriangle");

                var marker = CreateMarker<TriangleMarker>();

                marker.Width = 800;
                marker.Height = 800;

                AddMarker(marker);
            }
            catch
            {
                // ignore
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// Builds a marker but does not add it; callers set its size and pass it to AddMarker.
        /// </summary>
        public T CreateMarker<T>() where T : Marker
        {
            var deviceConfiguration = Canvas.Configuration;

            // The wall content centre, in wall pixels, is converted to canvas points per axis with
            // that axis's wall pixel size.
            var canvasCenterX = (int)Application.WallPixelsToCanvasPoints(Parent.ContentCenterX, Parent.WallXPixelSize);
            var canvasCenterY = (int)Application.WallPixelsToCanvasPoints(Parent.ContentCenterY, Parent.WallYPixelSize);

            var markerNumber = GetNextMarkerNumber();

            var marker = deviceConfiguration.ModelBuilder.Create<T>((deviceConfiguration, markerNumber));

            marker.Canvas = Canvas;

            marker.X = canvasCenterX;
            marker.Y = canvasCenterY;

            // Every new marker gets the same fill, border and text colours and a font size of 12.
            marker.FillColor = new PortableColor { ARGB = 0xFF6C001B };
            marker.BorderColor = new PortableColor { ARGB = 0xFF800020 };
            marker.TextColor = new PortableColor { ARGB = 0xFFFFFFFF };
            marker.TextFontSize = 12;

            marker.WallXPixelSize = Parent.WallXPixelSize;
            marker.WallYPixelSize = Parent.WallYPixelSize;

            // Physical pixel sizes start equal to the wall pixel sizes of the parent at creation
            // time.
            marker.PhysicalXPixelSize = Parent.WallXPixelSize;
            marker.PhysicalYPixelSize = Parent.WallYPixelSize;

            // The initial drop point equals the marker's starting X and Y.
            marker.InitialDropPoint = new PortablePoint(canvasCenterX, canvasCenterY);

            return marker;
        }

        private int GetNextMarkerNumber()
        {
            // Same lowest-free-number rule as for guide lines: no markers gives 1, and {1, 3}
            // gives 2.
            var numbers = Canvas.Configuration.AllMarkers.Select(m => m.Number).OrderBy(n => n).DefaultIfEmpty();
            return Enumerable.Range(1, numbers.Max() + 1).Except(numbers).First();
        }

        public void AddMarker(Marker marker)
        {
            Canvas.Markers.Add(marker);

            // SingleOrDefault throws if more than one deleted marker shares the number.
            var deletedMarker = Canvas.Configuration.DeletedMarkers.SingleOrDefault(m => m.Number == marker.Number);

            // A reused number means a deleted marker is being replaced: its parked entry is
            // dropped, and the new marker is lazy loaded from the current device and flagged as
            // changed.
            if (deletedMarker is not null)
            {
                Canvas.Configuration.DeletedMarkers.Remove(deletedMarker);

                marker.LazyLoad(DeviceManagerService.DeviceContext.Device);

                marker.ForceHasChanges();
            }
        }

        /// <summary>
        /// The removed marker is parked in DeletedMarkers so AddMarker can match a later marker
        /// that gets the same number.
        /// </summary>
        public void DeleteMarker(Marker marker)
        {
            Canvas.Markers.Remove(marker);
            Canvas.Configuration.DeletedMarkers.Add(marker);
        }
    }
}
