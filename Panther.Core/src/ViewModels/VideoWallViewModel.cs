/*
 * Edits one canvas of the configuration: Start finds the canvas, caches its pixel scale and builds
 * the child view models for windows, outputs, markers, guide lines, labels, storyboards and tools,
 * all sharing one EditorContext. Editing requests come in as messenger messages, and their
 * subscriptions live only between OnNavigatingTo and OnNavigatingFrom, so only the wall on screen
 * changes the model. The selection lives in SelectedItems and is changed only by
 * OnSelectionChanging, which publishes the old and new lists afterwards. Placement handlers reuse
 * free windows from the configuration, convert drop points into canvas points, and append new
 * windows at the top of the z-order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Devices;
using Panther.Core.Extensions;
using Panther.Core.Labels.ViewModels;
using Panther.Core.Model;
using Panther.Core.Model.Markers;
using Panther.Core.MVVM;
using Panther.Core.Networking;
using Panther.Core.Providers;
using Panther.Core.Providers.Guidelines;
using Panther.Core.Services;
using Panther.Core.ViewModels.Dialogs;
using Panther.Core.ViewModels.EdgeBlend;
using Panther.Core.ViewModels.Editor.EditorContext;
using Panther.Core.ViewModels.GuideLines;
using Panther.Core.ViewModels.Markers;
using Panther.Core.ViewModels.Preset;
using Panther.Core.ViewModels.SourceLink;
using Panther.Core.ViewModels.WindowSourceCrop;

namespace Panther.Core.ViewModels
{
    /// <summary>
    /// The wall editor for one canvas: holds the canvas's windows, outputs, markers, guide lines, labels
    /// and tools, keeps the selection, and while it is the current wall it places, moves, orders and
    /// deletes items as the editor asks.
    /// </summary>
    public class VideoWallViewModel : BasePageViewModel
    {
        /// <summary>
        /// Holds the editing subscriptions made on navigating to the wall; they are disposed and
        /// the list emptied on leaving and on disposal.
        /// </summary>
        private readonly List<MvxSubscriptionToken> _editingTokens = new List<MvxSubscriptionToken>();
        /// <summary>
        /// The one subscription that lasts from Start until disposal, so pixel scale changes are
        /// followed even while the wall is not shown.
        /// </summary>
        private MvxSubscriptionToken _propertyChangedMessageToken;
        /// <summary>
        /// Written only through the SelectedItem setter, which OnSelectionChanging drives.
        /// </summary>
        private EditorItemViewModel _selectedItem;
        private bool _isShowVideo = true;
        private bool _showPresetPanel;
        private double _zoom = 1.0;
        private double _viewportWidth;
        private double _viewportHeight;
        /// <summary>
        /// Cached from the canvas and refreshed in DoPropertyChangedMessage between the changing
        /// and changed messages, so during the changing message they still hold the old scale.
        /// </summary>
        private double _wallXPixelSize;
        private double _wallYPixelSize;
        /// <summary>
        /// Last pointer position seen in a drag message; an Update moves items by the difference
        /// from it.
        /// </summary>
        private (double X, double Y) _dragPosition;

        /// <summary>
        /// Must be called before Start, which looks up the canvas numbered VideoWallIndex + 1.
        /// </summary>
        public void Create(int videoWallIndex)
        {
            VideoWallIndex = videoWallIndex;
        }

        #region Properties

        /// <summary>
        /// Index of the canvas in the configuration, 0 based (canvas 1 is wall 0).
        /// </summary>
        public int VideoWallIndex { get; private set; }

        /// <summary>
        /// Null until Start runs.
        /// </summary>
        public Canvas WallCanvas { get; private set; }

        /// <summary>
        /// The first layout of the canvas, or null when it has none; outputs are read from and
        /// added to this one only.
        /// </summary>
        public Layout WallLayout => WallCanvas.LayoutList.FirstOrDefault();

        public EditorContext EditorContext { get; private set; }

        public CanvasSnapLineProvider CanvasSnapLineProvider { get; private set; }

        public WindowsViewModel WindowsViewModel { get; private set; }

        public OutputsViewModel OutputsViewModel { get; private set; }

        public MarkersViewModel MarkersViewModel { get; private set; }

        public GuideLinesViewModel GuideLinesViewModel { get; private set; }

        public LabelsViewModel LabelsViewModel { get; private set; }

        public LabelsEditorViewModel LabelsEditorViewModel { get; private set; }

        public CanvasWatchViewModel CanvasWatchViewModel { get; private set; }

        public WindowSourceCropEditorViewModel WindowSourceCropEditorViewModel { get; private set; }

        public SourceLinkViewModel SourceLinkViewModel { get; private set; }

        public CanvasGridViewModel CanvasGridViewModel { get; private set; }

        public EdgeBlendPropertiesViewModel EdgeBlendPropertiesViewModel { get; private set; }

        public VWPStoryboardsViewModel StoryboardsViewModel { get; private set; }

        public StoryboardEditorViewModel StoryboardEditorViewModel { get; private set; }

        /// <summary>
        /// The window sources that can be placed on this canvas.
        /// </summary>
        public List<AssetVideoInputConnectorViewModel> Inputs { get; private set; }

        /// <summary>
        /// The outputs that can be placed on this canvas's layout.
        /// </summary>
        public List<AssetVideoOutputConnectorViewModel> AvailableOutputs { get; private set; }

        /// <summary>
        /// Every item on the editor: windows, outputs and markers.
        /// </summary>
        public IEnumerable<EditorItemViewModel> AllEditorItems =>
            (WindowsViewModel?.Sources ?? Enumerable.Empty<EditorItemViewModel>())
            .Concat(OutputsViewModel?.Displays ?? Enumerable.Empty<EditorItemViewModel>())
            .Concat(MarkersViewModel?.MarkerViewModels ?? Enumerable.Empty<EditorItemViewModel>());

        /// <summary>
        /// Changed only in OnSelectionChanging, which keeps every entry's IsSelected flag in step
        /// with membership.
        /// </summary>
        public ObservableCollection<EditorItemViewModel> SelectedItems { get; } = new ObservableCollection<EditorItemViewModel>();

        /// <summary>
        /// The single selected item; null when none or several are selected.
        /// </summary>
        public EditorItemViewModel SelectedItem
        {
            get => _selectedItem;
            // The geometry properties below read through this item, so each is raised again
            // whenever it changes.
            private set
            {
                _selectedItem = value;
                RaisePropertyChanged(nameof(SelectedItem));
                RaisePropertyChanged(nameof(TopLeftX));
                RaisePropertyChanged(nameof(TopLeftY));
                RaisePropertyChanged(nameof(WidthFull));
                RaisePropertyChanged(nameof(HeightFull));
                RaisePropertyChanged(nameof(ItemRotation));
            }
        }

        /// <summary>
        /// These read 0 when no item or several items are selected.
        /// </summary>
        public double TopLeftX => SelectedItem?.Left ?? 0;

        public double TopLeftY => SelectedItem?.Top ?? 0;

        public double WidthFull => SelectedItem?.WidthFull ?? 0;

        public double HeightFull => SelectedItem?.HeightFull ?? 0;

        public int ItemRotation => SelectedItem?.Rotation ?? 0;

        /// <summary>
        /// Wall pixel size of the canvas in microns.
        /// </summary>
        public double WallXPixelSize => _wallXPixelSize;

        public double WallYPixelSize => _wallYPixelSize;

        /// <summary>
        /// Size of the (square) editor canvas in canvas points.
        /// </summary>
        public int EditorCanvasWidth => ConfigurationService.Configuration.Variant.PixelEditorCanvasSize;

        /// <summary>
        /// Same value as the width, as the editor canvas is square.
        /// </summary>
        public int EditorCanvasHeight => ConfigurationService.Configuration.Variant.PixelEditorCanvasSize;

        /// <summary>
        /// Centre of the visible part of the canvas in wall pixels, set by the view as it pans.
        /// </summary>
        public double ContentCenterX { get; set; }

        public double ContentCenterY { get; set; }

        public double Zoom
        {
            get => _zoom;
            set => SetProperty(ref _zoom, value);
        }

        public double ViewportWidth
        {
            get => _viewportWidth;
            set => SetProperty(ref _viewportWidth, value);
        }

        public double ViewportHeight
        {
            get => _viewportHeight;
            set => SetProperty(ref _viewportHeight, value);
        }

        /// <summary>
        /// Changing the mode tells the editor items before and after, so they can convert their sizes.
        /// </summary>
        public PixelMode EditorPixelMode
        {
            // Kept in the application settings rather than on this wall, so every wall reads the
            // same mode.
            get => Application.ApplicationSettings.EditorPixelMode;
            set
            {
                // Returning early avoids publishing both messages when nothing changes.
                if (value == EditorPixelMode)
                    return;

                // Published before the setting changes, so listeners still see the old mode; the
                // changed message follows once the new one is stored.
                Messenger.Publish(new EditorPixelModeChangingMessage(this));
                Application.ApplicationSettings.EditorPixelMode = value;
                Messenger.Publish(new EditorPixelModeChangedMessage(this));

                RaisePropertyChanged(nameof(EditorPixelMode));
                // DisplayUnit depends on the mode, so it is raised too.
                RaisePropertyChanged(nameof(DisplayUnit));
            }
        }

        /// <summary>
        /// Unit of the editor's lengths: pixels in canvas mode, else the display unit chosen in the settings.
        /// </summary>
        public string DisplayUnit => EditorPixelMode == PixelMode.Canvas
            ? "px"
            : Application.ApplicationSettings.EditorDisplayUnits == DisplayUnits.Inches ? "in" : "mm";

        public bool IsShowVideo => _isShowVideo;

        public bool ShowPresetPanel
        {
            get => _showPresetPanel;
            set => SetProperty(ref _showPresetPanel, value);
        }

        /// <summary>
        /// A label window can be assigned while the label editor is open and one window is selected.
        /// </summary>
        public bool CanAssignLabelWindow => LabelsEditorViewModel?.IsEditing == true && SelectedItem is WindowEditorItemViewModel;

        #endregion

        #region Lifecycle

        public override void Start()
        {
            base.Start();

            var configuration = ConfigurationService.Configuration;
            // First throws if no canvas has the number; for example index 0 needs a canvas
            // numbered 1.
            WallCanvas = configuration.Canvases.First(c => c.Number == VideoWallIndex + 1);
            _wallXPixelSize = WallCanvas.PixelScaleX;
            _wallYPixelSize = WallCanvas.PixelScaleY;

            // Created before the child view models that take it, so they all share this one
            // context.
            EditorContext = ObjectCreator.Create<EditorContext>(configuration);
            CanvasSnapLineProvider = ObjectCreator.Create<CanvasSnapLineProvider>(this);

            // Each child gets WallCanvas or WallLayout set above, so these lines must stay after
            // the canvas lookup.
            WindowsViewModel = ObjectCreator.CreateAndStart<WindowsViewModel>(new { Canvas = WallCanvas, Parent = this });
            OutputsViewModel = ObjectCreator.CreateAndStart<OutputsViewModel>(new { Layout = WallLayout, Parent = this });
            MarkersViewModel = ObjectCreator.CreateAndStart<MarkersViewModel>(new { Canvas = WallCanvas, Parent = this });
            GuideLinesViewModel = ObjectCreator.CreateAndStart<GuideLinesViewModel>(new { Canvas = WallCanvas, VideoWallViewModel = this });
            LabelsViewModel = ObjectCreator.CreateAndStart<LabelsViewModel>(new { Canvas = WallCanvas });
            LabelsEditorViewModel = ObjectCreator.CreateAndStart<LabelsEditorViewModel>(new { Canvas = WallCanvas, Parent = this, EditorContext });
            CanvasWatchViewModel = ObjectCreator.CreateAndStart<CanvasWatchViewModel>(new { Canvas = WallCanvas, EditorContext });
            WindowSourceCropEditorViewModel = ObjectCreator.CreateAndStart<WindowSourceCropEditorViewModel>(new { Canvas = WallCanvas, VideoWallViewModel = this, EditorContext });
            SourceLinkViewModel = ObjectCreator.CreateAndStart<SourceLinkViewModel>(new { Canvas = WallCanvas, Parent = this });
            // The grid receives the pixel sizes as read at Start.
            CanvasGridViewModel = ObjectCreator.CreateAndStart<CanvasGridViewModel>(new { Canvas = WallCanvas, WallXPixelSize, WallYPixelSize });
            EdgeBlendPropertiesViewModel = ObjectCreator.CreateAndStart<EdgeBlendPropertiesViewModel>(EditorContext);
            StoryboardsViewModel = ObjectCreator.CreateAndStart<VWPStoryboardsViewModel>(WallCanvas, "VideoWall");
            StoryboardEditorViewModel = ObjectCreator.CreateAndStart<StoryboardEditorViewModel>(new { Canvas = WallCanvas, EditorContext });

            // One connector per window source input of the configuration, each bound to this
            // canvas; disposed with the wall.
            Inputs = configuration.WindowSourceVideoInputs
                .Select(i => ObjectCreator.CreateAndStart<AssetVideoInputConnectorViewModel>(i, WallCanvas))
                .ToList();
            AvailableOutputs = configuration.AvailableOutputsFor(WallLayout)
                .Select(o => ObjectCreator.CreateAndStart<AssetVideoOutputConnectorViewModel>(o, WallLayout))
                .ToList();

            // Filtered per canvas in DoPropertyChangedMessage, as every wall receives every
            // PropertyChangedMessage.
            _propertyChangedMessageToken = Messenger.Subscribe<PropertyChangedMessage>(DoPropertyChangedMessage);
        }

        /// <summary>
        /// Only the wall being shown answers the editor's requests.
        /// </summary>
        protected override void OnNavigatingTo()
        {
            base.OnNavigatingTo();

            // Handlers run on the main thread; keeping the tokens lets OnNavigatingFrom drop every
            // one so a hidden wall ignores editing requests.
            _editingTokens.Add(Messenger.SubscribeOnMainThread<EditorItemSelectionChangingMessage>(OnSelectionChanging));
            _editingTokens.Add(Messenger.SubscribeOnMainThread<EditorItemZOrderOrderChangeMessage>(OnZOrderChange));
            _editingTokens.Add(Messenger.SubscribeOnMainThread<EditorItemDeletedMessage>(OnItemDeleted));
            _editingTokens.Add(Messenger.SubscribeOnMainThread<WindowSourceAddToCanvasMessage>(OnWindowSourceAddToCanvas));
            _editingTokens.Add(Messenger.SubscribeOnMainThread<ViewportAddToCanvasMessage>(OnViewportAddToCanvas));
            _editingTokens.Add(Messenger.SubscribeOnMainThread<LabelAddToCanvasMessage>(OnLabelAddToCanvas));
            _editingTokens.Add(Messenger.SubscribeOnMainThread<WallKeyboardHandlerMessage>(OnWallKeyboard));
            _editingTokens.Add(Messenger.SubscribeOnMainThread<EditorItemPositionChangedMessage>(OnItemPositionChanged));
            _editingTokens.Add(Messenger.SubscribeOnMainThread<GuideLineAddingMessage>(OnGuideLineAdding));

            WindowsViewModel.NavigatingTo();
            OutputsViewModel.NavigatingTo();
            MarkersViewModel.NavigatingTo();
            GuideLinesViewModel.NavigatingTo();
            LabelsViewModel.NavigatingTo();
            LabelsEditorViewModel.NavigatingTo();
            CanvasWatchViewModel.NavigatingTo();
            WindowSourceCropEditorViewModel.NavigatingTo();
            SourceLinkViewModel.NavigatingTo();
            StoryboardsViewModel.NavigatingTo();
            StoryboardEditorViewModel.NavigatingTo();
        }

        protected override void OnNavigatingFrom()
        {
            // Subscriptions go first so no editing message arrives while the selection is cleared
            // and the children detach.
            foreach (var token in _editingTokens)
            {
                token.Dispose();
            }
            _editingTokens.Clear();

            // Deselects the items and publishes the change, so no selection is left behind on a
            // hidden wall.
            ClearSelection();

            WindowsViewModel.NavigatingFrom();
            OutputsViewModel.NavigatingFrom();
            MarkersViewModel.NavigatingFrom();
            GuideLinesViewModel.NavigatingFrom();
            LabelsViewModel.NavigatingFrom();
            LabelsEditorViewModel.NavigatingFrom();
            CanvasWatchViewModel.NavigatingFrom();
            WindowSourceCropEditorViewModel.NavigatingFrom();
            SourceLinkViewModel.NavigatingFrom();
            StoryboardsViewModel.NavigatingFrom();
            StoryboardEditorViewModel.NavigatingFrom();

            // The base call comes last here, mirroring OnNavigatingTo where it comes first.
            base.OnNavigatingFrom();
        }

        /// <summary>
        /// A preset being edited has to be finished or given up before the wall is left.
        /// </summary>
        protected override async Task OnCanNavigateFromAsync()
        {
            // The storyboard editor is asked before the base class, so an unfinished preset is
            // dealt with first.
            await StoryboardEditorViewModel.CanNavigateFromAsync();
            await base.OnCanNavigateFromAsync();
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();
            // Raises every property so bindings pick up values that changed while the view was not
            // shown.
            RaiseAllPropertiesChanged();
        }

        protected override void OnDisposeManaged()
        {
            // Releases the subscription made in Start.
            Messenger?.UnsubscribeGuarded(ref _propertyChangedMessageToken);

            // Also disposed here in case the wall is disposed while it is still the one shown.
            foreach (var token in _editingTokens)
            {
                token.Dispose();
            }
            _editingTokens.Clear();

            // Null-conditional calls allow disposal of a wall whose Start never ran.
            Inputs?.ForEach(i => i.Dispose());
            AvailableOutputs?.ForEach(o => o.Dispose());
            StoryboardEditorViewModel?.Dispose();
            StoryboardsViewModel?.Dispose();
            EdgeBlendPropertiesViewModel?.Dispose();
            CanvasGridViewModel?.Dispose();
            SourceLinkViewModel?.Dispose();
            WindowSourceCropEditorViewModel?.Dispose();
            CanvasWatchViewModel?.Dispose();
            LabelsEditorViewModel?.Dispose();
            LabelsViewModel?.Dispose();
            GuideLinesViewModel?.Dispose();
            MarkersViewModel?.Dispose();
            OutputsViewModel?.Dispose();
            WindowsViewModel?.Dispose();
            // Children are disposed roughly in the reverse of their creation order.
            CanvasSnapLineProvider?.Dispose();

            base.OnDisposeManaged();
        }

        public override string ToString()
        {
            // Shows the one-based canvas number, for example "Canvas 1" for index 0.
            return $"Canvas {VideoWallIndex + 1}";
        }

        #endregion

        #region Methods

        /// <summary>
        /// Switches to immediate mode: a device that needs a full synchronization is sent the configuration
        /// first; if the user declines, the device stays synchronised.
        /// </summary>
        public async Task EnableImmediateModeAsync()
        {
            // Only an open connection in SyncAll mode needs the question; any other device
            // switches straight to immediate mode.
            var device = DeviceManagerService.DeviceContext.Device;

            if (device.Connection.State == ConnectionState.Open && device.SynchronizationMode == SynchronizationMode.SyncAll)
            {
                var result = await InteractionService.ShowContentDialogAsync(
                    "Full Synchronization Required!",
                    "Before we can continue we need to\nsynchronize the active configuration with your device.",
                    MessageDialogOptions.AffirmativeAndNegative,
                    new DialogSettings { AffirmativeButtonText = "Yes, send configuration now", NegativeButtonText = "No, not yet" });

                // Any answer other than Affirmative, such as closing the dialog, counts as
                // declining.
                if (result != MessageDialogButtons.Affirmative)
                {
                    // Declining leaves the device synchronised and skips the push.
                    device.ChangeExecutionMode = ChangeExecutionMode.Synchronised;
                    return;
                }

                // The push comes before the switch; if it throws, the execution mode is left
                // unchanged.
                await DeviceManagerService.DeviceContext.State.PushAsync();
            }

            device.ChangeExecutionMode = ChangeExecutionMode.Immediate;
        }

        public void UpdateShowVideoState(bool isShowVideo)
        {
            // Has no public setter, so the field is written only here and the change raised by
            // hand.
            _isShowVideo = isShowVideo;
            RaisePropertyChanged(nameof(IsShowVideo));
        }

        /// <summary>
        /// Enables or disables the outputs on the editor, e.g. while a window's source is cropped.
        /// </summary>
        public void SetDisplaysIsEnabled(bool isEnabled)
        {
            // Applies to every output on the editor, not just the selected ones.
            OutputsViewModel.Displays.ForEach(d => d.IsEnabled = isEnabled);
        }

        /// <summary>
        /// Sizes each selected window to the resolution of its source.
        /// </summary>
        public void MatchResolutionSize()
        {
            // Non-window items in the selection are skipped.
            foreach (var window in SelectedItems.OfType<WindowEditorItemViewModel>().Select(w => w.ItemT))
            {
                var resolution = window.Input.ActualResolution;
                // A source reporting no size, such as 0 x 0, leaves the window as it is.
                if (resolution.Width > 0 && resolution.Height > 0)
                {
                    window.Width = resolution.Width;
                    window.Height = resolution.Height;
                    // Taken after both sizes are set, so a 1920 x 1080 source fixes the ratio at
                    // 16:9.
                    window.CaptureAspectRatio();
                }
            }
        }

        #endregion

        #region Message handlers

        private void DoPropertyChangedMessage(PropertyChangedMessage message)
        {
            // Changes to other canvases or other objects are ignored.
            if (message.Sender != WallCanvas)
                return;

            // Only the pixel scale properties matter here; other canvas properties pass through.
            if (message.PropertyName == nameof(Canvas.PixelScaleX) || message.PropertyName == nameof(Canvas.PixelScaleY))
            {
                // Items convert their sizes on the changing message, while the old size is still current.
                Messenger.Publish(new WallPixelSizeChangingMessage(this, WallCanvas, WallCanvas.PixelScaleX, WallCanvas.PixelScaleY));
                // Updated between the two messages, so the changing message carries the new scale
                // while WallXPixelSize still returns the old one.
                _wallXPixelSize = WallCanvas.PixelScaleX;
                _wallYPixelSize = WallCanvas.PixelScaleY;
                Messenger.Publish(new WallPixelSizeChangedMessage(this, WallCanvas, _wallXPixelSize, _wallYPixelSize));

                RaisePropertyChanged(nameof(WallXPixelSize));
                RaisePropertyChanged(nameof(WallYPixelSize));
            }
        }

        /// <summary>
        /// Keeps the selection: items of this wall only, and only selectable ones are added. Listeners
        /// then get the previous and the new selection.
        /// </summary>
        private void OnSelectionChanging(EditorItemSelectionChangingMessage message)
        {
            // A copy taken before any change, for the changed message sent at the end.
            var oldItems = SelectedItems.ToList();

            switch (message.Action)
            {
                case SelectionChangedAction.Clear:
                    SelectedItems.ForEach(i => i.IsSelected = false);
                    SelectedItems.Clear();
                    break;

                case SelectionChangedAction.Add:
                    // Only items on this wall can join the selection; a copy is taken once for the
                    // loop.
                    var editorItems = AllEditorItems.ToList();
                    foreach (var item in message.NewItems ?? Array.Empty<EditorItemViewModel>())
                    {
                        // Items from another wall, items that cannot be selected and items already
                        // selected are skipped, so no duplicates appear.
                        if (editorItems.Contains(item) && item.IsSelectable && !SelectedItems.Contains(item))
                        {
                            item.IsSelected = true;
                            SelectedItems.Add(item);
                        }
                    }
                    break;

                case SelectionChangedAction.Remove:
                    // An item not in the selection is still marked unselected, and Remove simply
                    // finds nothing.
                    foreach (var item in message.OldItems ?? Array.Empty<EditorItemViewModel>())
                    {
                        item.IsSelected = false;
                        SelectedItems.Remove(item);
                    }
                    break;
            }

            // For example two selected items give null, so the geometry properties read 0.
            SelectedItem = SelectedItems.Count == 1 ? SelectedItems[0] : null;
            RaisePropertyChanged(nameof(CanAssignLabelWindow));

            // Listeners get copies, so they cannot change SelectedItems through the message.
            Messenger.Publish(new EditorItemSelectionChangedMessage(this, oldItems, SelectedItems.ToList()));
        }

        private void ClearSelection()
        {
            // With nothing selected no message is published.
            if (SelectedItems.Count > 0)
            {
                OnSelectionChanging(new EditorItemSelectionChangingMessage(this, SelectionChangedAction.Clear));
            }
        }

        /// <summary>
        /// Moves a window within the canvas's window list, whose order is the z-order (first is at the back).
        /// </summary>
        private void OnZOrderChange(EditorItemZOrderOrderChangeMessage message)
        {
            // Outputs, markers and windows of another canvas are ignored.
            if (message.EditorItem?.Item is not Window window || window.Canvas != WallCanvas)
                return;

            var windows = WallCanvas.WindowList;
            var index = windows.IndexOf(window);
            // For example with five windows and this one at index 2: BringToFront gives 4,
            // SendToBack 0, BringForwards 3, SendBackwards 1; at index 4 BringForwards stays 4.
            var newIndex = message.ZOrderChangedAction switch
            {
                ZOrderChangedAction.BringToFront => windows.Count - 1,
                ZOrderChangedAction.SendToBack => 0,
                ZOrderChangedAction.BringForwards => Math.Min(index + 1, windows.Count - 1),
                ZOrderChangedAction.SendBackwards => Math.Max(index - 1, 0),
                _ => index
            };

            // An unchanged index, such as bringing the front window forwards, moves nothing.
            if (newIndex != index)
            {
                windows.Move(index, newIndex);
                windows.MakeZordersConsecutive();
            }
        }

        /// <summary>
        /// Takes a deleted item off this wall: a window leaves the canvas, an output leaves the layout and a
        /// marker is deleted.
        /// </summary>
        private async void OnItemDeleted(EditorItemDeletedMessage message)
        {
            // Matches by model item, so a delete for another wall's item finds nothing here.
            var editorItem = AllEditorItems.FirstOrDefault(e => e.Item == message.Item);
            if (editorItem == null)
                return;

            try
            {
                // If this throws, the catch below logs it and the item stays in the model.
                await editorItem.BeforeDeleteItem();

                // Deselected before removal so the selection never holds an item that is gone.
                if (SelectedItems.Contains(editorItem))
                {
                    OnSelectionChanging(new EditorItemSelectionChangingMessage(this, SelectionChangedAction.Remove, new List<EditorItemViewModel> { editorItem }));
                }

                switch (message.Item)
                {
                    case Window window:
                        WallCanvas.WindowList.Remove(window);
                        // Renumbers the remaining windows after the removal.
                        WallCanvas.WindowList.MakeZordersConsecutive();
                        break;
                    case Marker marker:
                        MarkersViewModel.DeleteMarker(marker);
                        break;
                    case IViewport viewport:
                        WallLayout.OutputList.Remove(viewport);
                        break;
                }

                // Reported only after the removal step has run without an error.
                UsageReporting.ReportUsage("VideoWall_DeleteItem", message.Item.ToString());
            }
            catch (Exception ex)
            {
                // As an async void handler, an exception not caught here would go to the
                // synchronization context instead of to the publisher.
                MvvmCross.MvxOldLog.TaggedError("VideoWall", $"Delete of {message.Item} failed", ex);
            }
        }

        private void OnWindowSourceAddToCanvas(WindowSourceAddToCanvasMessage message)
        {
            // With AddAllMaps on an input connector that has used maps, one window is made per
            // used map; for example four maps with two free give two windows. Otherwise only the
            // source itself is placed.
            var sources = message.AddAllMaps && message.Source is WindowSourceVideoInputConnector input && input.InputMaps.Any(m => !m.IsFree)
                ? input.InputMaps.Where(m => !m.IsFree).Cast<IWindowSource>()
                : new[] { message.Source };

            foreach (var source in sources)
            {
                // When the free windows run out, windows placed so far stay and the remaining
                // sources are dropped.
                var window = ConfigurationService.Configuration.NextFreeWindowFor<Window>(WallCanvas);
                if (window == null)
                {
                    UsageReporting.ReportUsage("VideoWall_AddWindow_NoFreeWindow", source.ToString());
                    return;
                }

                // The free window is reused, so it is reset first.
                window.RevertToDefaults();
                window.ForceHasChanges();
                window.Input = source;
                window.WallXPixelSize = WallXPixelSize;
                window.WallYPixelSize = WallYPixelSize;
                // As a new marker: physical pixels start as wall pixels; the window shows its
                // source at the source's size.
                window.PhysicalXPixelSize = WallXPixelSize;
                window.PhysicalYPixelSize = WallYPixelSize;
                (window.Width, window.Height) = (source.ActualResolution.Width, source.ActualResolution.Height);
                window.CaptureAspectRatio();
                // The message location is taken as wall pixels.
                window.InitialDropPoint = ToCanvasPoint(message.Location, true);
                // Set to the count before Add, so with three windows the new one gets 3 and sits
                // in front.
                window.Zorder = WallCanvas.WindowList.Count;

                WallCanvas.WindowList.Add(window);
                UsageReporting.ReportUsage("VideoWall_AddWindow", source.ToString());
            }
        }

        private void OnViewportAddToCanvas(ViewportAddToCanvasMessage message)
        {
            var viewport = message.Output;
            // A missing output or one already on the layout is ignored, so an output is never
            // added twice.
            if (viewport == null || WallLayout.OutputList.Contains(viewport))
                return;

            viewport.InitialDropPoint = ToCanvasPoint(message.Location, true);
            WallLayout.OutputList.Add(viewport);
            UsageReporting.ReportUsage("VideoWall_AddOutput", viewport.ToString());
        }

        private void OnLabelAddToCanvas(LabelAddToCanvasMessage message)
        {
            var window = ConfigurationService.Configuration.NextFreeWindowFor<Window>(WallCanvas);
            // Nothing is placed without both a free window and a template.
            if (window == null || message.LabelTemplateVM == null)
                return;

            // Only an offset location is converted from wall pixels; any other location is used as
            // canvas points as it is.
            var point = ToCanvasPoint(message.Location, message.IsLocationOffset);

            window.RevertToDefaults();
            window.ForceHasChanges();
            window.WallXPixelSize = WallXPixelSize;
            window.WallYPixelSize = WallYPixelSize;
            // The label is placed at the point truncated to whole canvas points.
            message.LabelTemplateVM.CreateLabel(window, (int)point.X, (int)point.Y);
            window.Zorder = WallCanvas.WindowList.Count;

            WallCanvas.WindowList.Add(window);
            UsageReporting.ReportUsage("VideoWall_AddLabel", message.LabelTemplateVM.Name);
        }

        /// <summary>
        /// Arrow keys move the selected unlocked items by the given number of canvas points (left and
        /// down positive, up and right negative); Delete deletes them.
        /// </summary>
        private void OnWallKeyboard(WallKeyboardHandlerMessage message)
        {
            // Locked items are left alone, for Delete as well as for moves.
            var items = SelectedItems.Where(i => !i.IsLocked).ToList();
            // A Value that is not an int gives a step of 0, so arrow keys then move nothing.
            var step = message.Value is int value ? value : 0;

            foreach (var item in items)
            {
                switch (message.WallKeyHandler)
                {
                    case WallKeyHandler.Left:
                    case WallKeyHandler.Right:
                        // Centre X 100 with step 5 gives 95, so a positive step moves left.
                        EditorItemService.MoveHorizontal(item, item.Item.CanvasCenterX - step);
                        break;
                    case WallKeyHandler.Up:
                    case WallKeyHandler.Down:
                        // Centre Y 100 with step 5 gives 105, so a positive step moves down.
                        EditorItemService.MoveVertical(item, item.Item.CanvasCenterY + step);
                        break;
                    case WallKeyHandler.Delete:
                        item.DeleteItem();
                        break;
                }
            }
        }

        /// <summary>
        /// A mouse drag on the canvas (an item or the selection's move handle) moves the selected unlocked items by
        /// the canvas points the pointer moved since the message before; the first one records where it started.
        /// </summary>
        private void OnItemPositionChanged(EditorItemPositionChangedMessage message)
        {
            // Only an Update moves items; any other action only records the position below.
            if (message.Action == PositionChangedAction.Update)
            {
                // The cast truncates toward zero, so a move from (10, 10) to (13.7, 9.2) gives dx
                // 3 and dy 0; the dropped fraction is not carried into the next message.
                var dx = (int)(message.CurrentPosX - _dragPosition.X);
                var dy = (int)(message.CurrentPosY - _dragPosition.Y);

                foreach (var item in SelectedItems.Where(i => !i.IsLocked).ToList())
                {
                    EditorItemService.Move(item, item.Item.CanvasCenterX + dx, item.Item.CanvasCenterY + dy);
                }
            }

            // Stored after every message, so the next Update measures from here.
            _dragPosition = (message.CurrentPosX, message.CurrentPosY);
        }

        private async void OnGuideLineAdding(GuideLineAddingMessage message)
        {
            // When no guide line can be added the request is dropped.
            if (!GuideLinesViewModel.CanAddGuideLine)
                return;

            // The view passes the position of a horizontal line first and of a vertical line second.
            if (message.LineOrientation == LineOrientation.Horizontal)
                await GuideLinesViewModel.AddHorizontalGuidelineAsync((int)message.CurrentPosX, EditorCanvasWidth);
            else
                await GuideLinesViewModel.AddVerticalGuidelineAsync((int)message.CurrentPosY, EditorCanvasHeight);
        }

        /// <summary>
        /// A drop point in canvas points from the top-left of the editor canvas. With no location the
        /// centre of the visible content is used; an offset location is in wall pixels.
        /// </summary>
        private PortablePoint ToCanvasPoint(PortablePoint location, bool isWallPixels)
        {
            // Integer division, so an editor canvas of 10001 points gives 5000.
            var half = EditorCanvasWidth / 2;

            // The content centre is measured from the canvas centre, so adding half moves it to
            // the top-left origin; a centre of 0 gives the middle of the canvas.
            if (location == null)
            {
                return new PortablePoint(
                    Application.WallPixelsToCanvasPoints(ContentCenterX, WallXPixelSize) + half,
                    Application.WallPixelsToCanvasPoints(ContentCenterY, WallYPixelSize) + half);
            }

            // A location that is not in wall pixels is returned unchanged and is not shifted by
            // half.
            return isWallPixels
                ? new PortablePoint(Application.WallPixelsToCanvasPoints(location.X, WallXPixelSize), Application.WallPixelsToCanvasPoints(location.Y, WallYPixelSize))
                : location;
        }

        /// <summary>
        /// Resolved from the IoC container on every access rather than held.
        /// </summary>
        private IEditorItemService EditorItemService => MvvmCross.Mvx.IoCProvider.Resolve<IEditorItemService>();

        #endregion
    }
}
