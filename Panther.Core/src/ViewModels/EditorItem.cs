/*
 * Wraps one placeable wall item (a window or a video output) for the layout editor: it exposes the
 * item's position, size, bezels, rotation, flips and output settings as bindable properties and
 * turns edits into writes on the item. Start must run after Item is set; it subscribes to
 * messenger events whose handlers re-raise property changes, and assigning a null Item later drops
 * those subscriptions. Resizing and moving all funnel through SetSize, which writes the item's
 * editor geometry, asks the item to recompute its size values and reports completion unless a drag
 * is in progress. Z-order, deletion, selection, locking, visibility, clone-output and edge-blend
 * changes are published as messages for other view models to act on.
 */
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Threading.Tasks;
using Panther.Core.Model;
using Panther.Core.Services;
using Panther.Core.ViewModels.Dialogs;
using Panther.Core.ViewModels.Equipment;
using Panther.Core.MVVM;
using Panther.Core.Devices;
using Panther.Core.Providers;
using System.Globalization;

namespace Panther.Core.ViewModels
{
    /// <summary>
    /// Geometry read from Item (Left, Top, Width, Height, bezels) is in microns, as the conversions
    /// through WallPixelHelper show, while the initial position and intersection tests work in wall
    /// pixels.
    /// </summary>
    public class EditorItem : BaseViewModel
    {
        /// <summary>
        /// Stored in display units; the MovementIncrement getter converts it to wall pixels on
        /// every read.
        /// </summary>
        private double _movementIncrement = 1.0;
        private IPlaceableItem _item;
        /// <summary>
        /// Tokens returned by the subscriptions made in Start, kept so the Item setter can
        /// unsubscribe them when the item is cleared.
        /// </summary>
        private MvxSubscriptionToken _wallPixelSizeChangedMessageToken;
        private MvxSubscriptionToken _editorPixelModeChangedMessageToken;
        private MvxSubscriptionToken _propertyChangedMessageToken;
        private MvxSubscriptionToken _operationChanged;
        private MvxSubscriptionToken _movementIncrementChangedMessageToken;
        private MvxSubscriptionToken _outputCloneOutputChangedMessageToken;
        /// <summary>
        /// Set between DragResizeStarted and DragResizeCompleted so that OnSizeChangeCompleted
        /// publishes a single message at the end of a drag instead of one per step.
        /// </summary>
        private bool _dragResizeInProgress;
        private bool _isHighlighted;
        private bool _locked;
        private bool _visible;
        private bool _isEnabled = true;
        /// <summary>
        /// Starts true, so width and height edits keep the item's captured aspect ratio until a
        /// caller turns it off.
        /// </summary>
        private bool _maintainAspectRatio = true;
        private bool _playVideo;
        private bool _isEdgeBlendModeEnabled;

        public IPlaceableItem Item
        {
            get
            {
                return _item;
            }
            set
            {
                // Unsubscribing happens only when the item is cleared to null after Start has run;
                // replacing one item with another keeps the existing subscriptions, whose handlers
                // then act on the new item.
                if (value == null && _wallPixelSizeChangedMessageToken != null)
                {
                    Messenger?.Unsubscribe<WallPixelSizeChangedMessage>(_wallPixelSizeChangedMessageToken);
                    Messenger?.Unsubscribe<EditorPixelModeChangingMessage>(_editorPixelModeChangedMessageToken);
                    Messenger?.Unsubscribe<PropertyChangedMessage>(_propertyChangedMessageToken);
                    Messenger?.Unsubscribe<ConfigurationOperationChangedMesssage>(_operationChanged);
                    Messenger?.Unsubscribe<MovementIncrementChangedMessage>(_movementIncrementChangedMessageToken);
                    Messenger?.Unsubscribe<OutputCloneOutputChangedMessage>(_outputCloneOutputChangedMessageToken);
                }

                _item = value;
            }
        }

        public WindowLabelViewModel WindowLabel { get; set; }

        public VideoWallViewModel AssignedVideoWallViewModel { get; set; }

        [MvxCommand("ManagePlaylists")]
        public async Task ManagePlaylists()
        {
            // Assumes the item is a Window; its input is passed as the playlist channel, and `as`
            // gives null when the input is not a Media4K connector.
            var vm = ObjectCreator.CreateAndStart<ManagePlaylistsDialogViewModel>(new { channel = (Item as Window).Input as Media4KInputConnector });

            await InteractionService.ShowDialogAsync<ManagePlaylistDialogButtons>(vm);
            // Once the dialog closes, the encoder monitor service is stopped whenever that service
            // is present.
            if (Encoder100Service != null) await Encoder100Service.StopMonitorService();
        }

        [MvxCommand("ShowAddNewResolution")]
        public async Task ShowAddNewResolution()
        {
            try
            {
                // The usage key is reported with the device's full name, or an empty string when
                // the item is not a DeviceModel or has no name.
                UsageReporting.ReportUsage("EditorItem_ShowAddNewResolution",
                                        (string)((Item as DeviceModel)?.FullName ?? ""));

                var video = Item as VideoOutputConnector;

                // The dialog view model is created in editing mode for this output with no
                // previous resolution and is disposed when the block exits.
                using (var vm = ObjectCreator.CreateAndStart<AddNewResolutionDialogViewModel>(
                    new { editing = true, output = video, previousResolution = (Resolution)null, customiseRuntTiming = false }))
                {
                    // Pre-fills the dialog with the item's current canvas size so the user edits
                    // from the existing values.
                    vm.HorizontalPixels = Item.CanvasWidth;
                    vm.VerticalLines = Item.CanvasHeight;

                    var clkGen = Item as VideoOutputConnector;

                    if (clkGen != null)
                    {
                        var refreshRate = clkGen.Layout.FrameRateObject.VFrequency;
                        // A stored frame rate of 0 is treated as 60 before the nearest supported
                        // vertical frequency is chosen, so a fresh output still gets a sensible
                        // default.
                        vm.VerticalFrequency = vm.FindNearestSupportedVerticalFrequency(refreshRate == 0 ? 60 : refreshRate);
                    }

                    // Any button except Cancel applies the dialog's resolution to the output.
                    if (await InteractionService.ShowDialogAsync<AddNewResolutionDialogButtons>(vm) != AddNewResolutionDialogButtons.Cancel)
                    {
                        video.Resolution = vm.Resolution;
                    }
                }
            }
            catch { }
        }

        [MvxCommand("ShowResolutionEditor")]
        public async Task ShowResolutionEditor()
        {
            try
            {
                UsageReporting.ReportUsage("EditorItem_ShowResolutionEditor",
                                        (string)((Item as DeviceModel)?.FullName ?? ""));

                // The advanced editor is resolved from the IoC container on each call rather than
                // held by this view model.
                await Mvx.Resolve<IResolutionManagerProvider>().ShowAdvancedResolutionEditor();
            }
            catch { }
        }

        [MvxCommand("SelectWindowToFollow")]
        public async Task SelectWindowToFollow()
        {
            var window = Item as Window;

            // Publishes a request carrying this item, the window's canvas and the window; the
            // subscriber decides which window is followed.
            Messenger?.Publish(new RequestSelectWindowToFollowMessage(this, window.Canvas, window));
        }

        [MvxCommand("ChooseEquipment")]
        public async Task ChooseEquipment()
        {
            // Presents the equipment choice for this output; the result is applied by the dialog,
            // and a change reaches this item through the EQUIPMENT property message.
            using (var vm = ObjectCreator.CreateAndStart<EquipmentDisplaySelectionDialogViewModel>(
                new { input = Item as VideoOutputConnector }))
            {
                await InteractionService.ShowDialogAsync<EquipmentDisplaySelectionDialogButtons>(vm);
            }
        }

        [MvxCommand("BringToFront")]
        public async Task BringToFront()
        {
            // This item is both sender and target; a subscriber to the z-order message performs
            // the reordering, as for the three commands below.
            Messenger?.Publish(new EditorItemZOrderOrderChangeMessage(this, this, ZOrderChangedAction.BringToFront)); 
        }

        [MvxCommand("SendToBack")]
        public async Task SendToBack()
        {
            Messenger?.Publish(new EditorItemZOrderOrderChangeMessage(this, this, ZOrderChangedAction.SendToBack));
        }

        [MvxCommand("BringForwards")]
        public async Task BringForwards()
        {
            Messenger?.Publish(new EditorItemZOrderOrderChangeMessage(this, this, ZOrderChangedAction.BringForwards));
        }

        [MvxCommand("SendBackwards")]
        public async Task SendBackwards()
        {
            Messenger?.Publish(new EditorItemZOrderOrderChangeMessage(this, this, ZOrderChangedAction.SendBackwards));
        }

        public override void Start()
        {
            // Setting Visible publishes a visibility message right away, before this item
            // subscribes to anything.
            Visible = true;
                        
            _wallPixelSizeChangedMessageToken = Messenger.Subscribe<WallPixelSizeChangedMessage>(OnWallPixelSizeChanged);
            _editorPixelModeChangedMessageToken = Messenger.Subscribe<EditorPixelModeChangingMessage>(OnEditorPixelModeChanged);
            // Property changes from the model may come from any thread, so they are delivered on
            // the main thread before raising binding notifications.
            _propertyChangedMessageToken = Messenger.SubscribeOnMainThread<PropertyChangedMessage>(DoPropertyChangedMessage);
            _operationChanged = Messenger.Subscribe<ConfigurationOperationChangedMesssage>(OnConfiguartionOperationChanged);
            _movementIncrementChangedMessageToken = Messenger.Subscribe<MovementIncrementChangedMessage>(OnMovementIncrementChanged);
            _outputCloneOutputChangedMessageToken = Messenger.Subscribe<OutputCloneOutputChangedMessage>(OnOutputCloneOutputChangedMessage);

            // Only windows get an on-canvas label view model.
            if (Item != null && Item is Window)
            {
                WindowLabel = ObjectCreator.CreateAndStart<WindowLabelViewModel>(new { window = Item as Window });
            }

            if (Item != null)
            {
                // The item recomputes its pixel-mode values before any wall pixel size or position
                // is read.
                _item.UpdatePixelMode();

                // A wall pixel size of 0 means it has not been set yet, so it is filled from the
                // item's own pixel size.
                if (Item.WallXPixelSize == 0)
                {
                    Item.WallXPixelSize = XPixelSize;
                }

                if (Item.WallYPixelSize == 0)
                {
                    Item.WallYPixelSize = YPixelSize;
                }

                // Records the starting position in wall pixels and captures the aspect ratio the
                // size setters rely on when MaintainAspectRatio is on.
                RecordInitialPosition();

                Item.CaptureAspectRatio();
            }
           
            // The base start runs last, after subscriptions and item setup are complete.
            base.Start();
        }

        private void OnWallPixelSizeChanged(WallPixelSizeChangedMessage obj)
        {
            // The wall pixel size changed, so every geometry binding must re-read its value even
            // though the stored microns are unchanged.
            UpdateChangesForProperties();
        }

        private void OnEditorPixelModeChanged(EditorPixelModeChangingMessage obj)
        {
            // Switching pixel mode changes how the item maps its editor geometry, so the mode is
            // updated first, then the starting position is re-recorded, then bindings refresh.
            Item.UpdatePixelMode();
            RecordInitialPosition();
            UpdateChangesForProperties();
        }

        /// <summary>
        /// Raises change notifications for all position, size and bezel properties so the view
        /// re-reads them at once.
        /// </summary>
        private void UpdateChangesForProperties()
        {
            RaisePropertyChanged("Left");
            RaisePropertyChanged("Top");
            RaisePropertyChanged("Width");
            RaisePropertyChanged("Height");
            RaisePropertyChanged("WidthFull");
            RaisePropertyChanged("HeightFull");
            RaisePropertyChanged("ShowWidthAndHeightSizeWithoutBezel");
            RaisePropertyChanged("BezelLeft");
            RaisePropertyChanged("BezelTop");
            RaisePropertyChanged("BezelRight");
            RaisePropertyChanged("BezelBottom");
        }

        private void DoPropertyChangedMessage(PropertyChangedMessage obj)
        {
            // Only react to the matching item OR the matched Window's Input connector
            if ((Item is Window) && obj.Sender is VideoInputConnector)
            {
                // A window also reacts to changes raised by its own input connector, for example
                // so INPUT refreshes the sync operating mode flag; inputs of other windows are
                // ignored.
                if (obj.Sender != (Item as Window).Input)
                    return;
            }
            else if (obj.Sender != Item)
                return;

            // Model property names are compared in upper case, so the match does not depend on the
            // casing used by the sender; names with no case here are ignored.
            switch (obj.PropertyName.ToUpperInvariant())
            {
                case "INPUT":
                    {
                        RaisePropertyChanged("IsAvipSynchronisedOperatingMode");
                        break;
                    }
                // Outputs raise ROTATEOUTDEG and windows ROTATEDEG; both map onto the shared
                // Rotation property.
                case "ROTATEOUTDEG":
                case "ROTATEDEG":
                    {
                        RaisePropertyChanged("Rotation");
                        break;
                    }


                // Each model's own centre coordinate names feed the single Left and Top bindings
                // used by the editor.
                case "LAYOUTXCENTRE":
                case "CANXCENTRE":
                case "PHYSICALCENTERX":
                    {
                        RaisePropertyChanged("Left");
                        break;
                    }
                case "LAYOUTYCENTRE":
                case "CANYCENTRE":
                case "PHYSICALCENTERY":
                    {
                        RaisePropertyChanged("Top");
                        break;
                    }
                case "WIDTHINLAYOUT":
                    {
                        RaisePropertyChanged("Width");
                        // Width doesn't affect left but need to redraw so select
                        // binding doesn't show weird sizes
                        RaisePropertyChanged("Left");
                        RaisePropertyChanged("WidthFull");
                        break;
                    }
                // A canvas width change also moves the left edge, so both bindings are refreshed.
                case "CANWIDTH":
                    {
                        RaisePropertyChanged("Left");
                        RaisePropertyChanged("Width");
                        break;
                    }
                case "HEIGHTINLAYOUT":
                    {
                        RaisePropertyChanged("Height");
                        // Height doesn't affect top but need to redraw so select
                        // binding doesn't show weird sizes
                        RaisePropertyChanged("Top");
                        RaisePropertyChanged("HeightFull");
                        break;
                    }
                case "CANHEIGHT":
                    {
                        RaisePropertyChanged("Top");
                        RaisePropertyChanged("Height");
                        break;
                    }
                case "PHYSICALWIDTH":
                    {
                        RaisePropertyChanged("Width");
                        // Width doesn't affect left but need to redraw so select
                        // binding doesn't show weird sizes
                        RaisePropertyChanged("Left");
                        break;
                    }
                case "PHYSICALPIXELWIDTH":
                    {
                        RaisePropertyChanged("Left");
                        RaisePropertyChanged("WidthFull");
                        break;
                    }
                case "PHYSICALHEIGHT":
                    {
                        RaisePropertyChanged("Top");
                        RaisePropertyChanged("Height");
                        break;
                    }
                case "PHYSICALPIXELHEIGHT":
                    {
                        RaisePropertyChanged("Top");
                        RaisePropertyChanged("HeightFull");
                        break;
                    }
                case "PHYSICALBEZELLEFT":
                    {
                        RaisePropertyChanged("BezelLeft");
                        RaisePropertyChanged("Left");
                        break;
                    }
                case "PHYSICALBEZELTOP":
                    {
                        RaisePropertyChanged("BezelTop");
                        RaisePropertyChanged("Top");
                        break;
                    }
                case "PHYSICALBEZELRIGHT":
                    {
                        RaisePropertyChanged("BezelRight");                      
                        break;
                    }
                case "PHYSICALBEZELBOTTOM":
                    {
                        RaisePropertyChanged("BezelBottom");                   
                        break;
                    }
                case "VFLIP":
                    {
                        RaisePropertyChanged("IsVerticallyFlipped");
                        break;
                    }
                case "HFLIP":
                    {
                        RaisePropertyChanged("IsHorizontallyFlipped");
                        break;
                    }
                case "DISPLAYTYPE":
                    {
                        // Update EdgeBlend checkbox to disable for Plasma output
                        RaisePropertyChanged("ShowEdgeBlendControl");
                        break;
                    }
                case "RESOLUTION":
                    {
                        RaisePropertyChanged("Resolution");
                        break;
                    }
                // New equipment can change bezels and physical size, so geometry is refreshed, the
                // item is snapped to a grid of one hundredth of its pixel size and its start
                // position is re-recorded.
                case "EQUIPMENT":
                    {
                        RaisePropertyChanged("Equipment");
                        RaisePropertyChanged("Left");
                        RaisePropertyChanged("Top");
                        RaisePropertyChanged("WidthFull");
                        RaisePropertyChanged("BezelLeft");
                        RaisePropertyChanged("BezelTop");
                        RaisePropertyChanged("BezelRight");
                        RaisePropertyChanged("BezelBottom");
                        SnapToGrid(new PortableRect(0, 0, XPixelSize / 100, YPixelSize / 100));
                        RecordInitialPosition();
                        break;
                    }
                case "CUTTOBLACK":
                    {
                        // The cut-to-black state is forwarded as a message rather than a property,
                        // so the subscriber handles the display change.
                        Messenger?.Publish(new EditorItemCutToBlackChangedMessage(this));
                        break;
                    }
                case "CLONEOUTPUT":
                    {
                        RaisePropertyChanged("ClonedOutput");
                        break;
                    }
                case "ISSELECTED":
                    {
                        RaisePropertyChanged("IsSelected");
                        break;
                    }
            }
        }

        private void OnConfiguartionOperationChanged(ConfigurationOperationChangedMesssage obj)
        {
            // A configuration operation may change any placement, so position, size and rotation
            // are all re-read.
            RaisePropertyChanged("Left");
            RaisePropertyChanged("Top");
            RaisePropertyChanged("Width");
            RaisePropertyChanged("Height");
            RaisePropertyChanged("Rotation");
        }

        private void OnMovementIncrementChanged(MovementIncrementChangedMessage obj)
        {
            MovementIncrement = obj.NewValue;
        }


        /// <summary>
        /// Example: the setter stores 5 in display units, and each read returns that value
        /// converted to wall pixels with the current culture, so a culture change alters the
        /// result.
        /// </summary>
        public double MovementIncrement
        {
            get { return Application.DisplayUnitsToWallPixels(_movementIncrement, CultureInfo.CurrentCulture); }
            set { _movementIncrement = value; }
        }

        private void OnOutputCloneOutputChangedMessage(OutputCloneOutputChangedMessage obj)
        {
            // The clone setting is applied elsewhere; this message signals it is done, so the
            // getter now returns the new value.
            RaisePropertyChanged("ClonedOutput");
        }

        public void SetWidthSize(int width, int left)
        {
            var requestedWidth = width;

            // In canvas pixel mode a window cannot be made wider than the editor canvas; the
            // requested width is clamped to it.
            if (Item is Window && Application.ApplicationSettings.EditorPixelMode == Services.PixelMode.Canvas &&
                requestedWidth > AssignedVideoWallViewModel.EditorCanvasWidth)
            {
                requestedWidth = AssignedVideoWallViewModel.EditorCanvasWidth;
            }

            if (MaintainAspectRatio)
            {
                // The height follows the width using the item's height-per-width ratio, rounded
                // away from zero: width 101 with ratio 0.5625 gives 56.8125, so height 57.
                var newHeight = (int)Math.Round(requestedWidth * AspectRatio, MidpointRounding.AwayFromZero);
                SetSize(left, Top, requestedWidth, newHeight);
                return;
            }

            // Without aspect locking only the width changes; the current top and height are kept.
            SetSize(left, Top, requestedWidth, Height);
        }

        public void SetWidthSize(int width)
        {
            SetWidthSize(width, Left);
        }

        public void SetHeightSize(int height, int top)
        {
            var requestedHeight = height;
            // In canvas pixel mode a window's height is clamped to the editor canvas height.
            if (Item is Window && Application.ApplicationSettings.EditorPixelMode == Services.PixelMode.Canvas &&
                requestedHeight > AssignedVideoWallViewModel.EditorCanvasHeight)
            {
                requestedHeight = AssignedVideoWallViewModel.EditorCanvasHeight;
            }

            if (MaintainAspectRatio)
            {
                // The width follows by dividing by the same ratio, rounded to even on ties: height
                // 57 with ratio 0.5625 gives 101.33, so width 101.
                var newWidth = (int)Math.Round(requestedHeight / AspectRatio, MidpointRounding.ToEven);
                SetSize(Left, top, newWidth, requestedHeight);
                return;
            }

            SetSize(Left, top, Width, requestedHeight);
        }

        public void SetHeightSize(int height)
        {
            SetHeightSize(height, Top);
        }

        /// <summary>
        /// With includeBezels false, the given left refers to the inner edge, so the left bezel is
        /// subtracted to get the outer edge stored in Left.
        /// </summary>
        public void SetLeft(int left, bool includeBezels = true)
        {
            var newLeft = left;

            if (!includeBezels)
                newLeft = left - Item.BezelLeft;

            SetSize(newLeft, Top, Width, Height);

            // Moving sets a new start point so later relative moves and snapping start from here.
            RecordInitialPosition();
        }

        public void SetTop(int top, bool includeBezels = true)
        {
            var newTop = top;

            if (!includeBezels)
                newTop = top - Item.BezelTop;

            SetSize(Left, newTop, Width, Height);

            RecordInitialPosition();
        }

        /// <summary>
        /// Moves both edges in one SetSize call, so only one completion message is published
        /// instead of one per axis.
        /// </summary>
        public void SetTopLeft(int left, int top, bool includeBezels = true)
        {
            var newTop = top;
            var newLeft = left;

            if (!includeBezels)
            {
                newTop = top - Item.BezelTop;
                newLeft = left - Item.BezelLeft;
            }

            SetSize(newLeft, newTop, Width, Height);

            RecordInitialPosition();
        }

        public void SetSize(int left, int top, int width, int height)
        {
            //do not resize if size might be greater than total wall size..
            if (Item is VideoOutputConnector && Application.ApplicationSettings.EditorPixelMode == Services.PixelMode.Canvas)
            {
                // In canvas pixel mode an output is never resized beyond its physical pixel size;
                // such a request is dropped entirely, including the position.
                if (width > Item.PhysicalPixelWidth || height > Item.PhysicalPixelHeight)
                {
                    return;
                }
            }

            // Size is written before position, each through the private setters that store into
            // the item and raise their bindings.
            Width = width;
            Height = height;
            Left = left;
            Top = top;

            // The item recomputes its derived size values from the new editor geometry before
            // completion is reported.
            Item.UpdateSizeValues(true);
            OnSizeChangeCompleted();
        }

        public void SetInitialPosition(double wallXPixelSize, double wallYPixelSize)
        {
            // Runs only once per drop: the drop point is cleared at the end, so later calls do
            // nothing.
            if (Item.InitialDropPoint != null)
            {
                int left;
                int top;

                // The outer size including bezels is used so the whole item, frame and all, is
                // centred on the drop point.
                var itemWidth = Width + BezelLeft + BezelRight;
                var itemHeight = Height + BezelTop + BezelBottom;

                // The drop point is shifted by half the item size and then by half the editor
                // canvas, giving coordinates relative to the canvas centre; example: drop X 1000,
                // item 200 wall pixels wide, canvas 1920 gives 1000 - 100 - 960 = -60.
                left = ((int)Item.InitialDropPoint.X - (WallPixelHelper.MicronsToWallPixels(itemWidth) / 2)) - AssignedVideoWallViewModel.EditorCanvasWidth / 2;
                top = ((int)Item.InitialDropPoint.Y - (WallPixelHelper.MicronsToWallPixels(itemHeight) / 2)) - AssignedVideoWallViewModel.EditorCanvasHeight / 2;

                // The wall pixel result is converted back to microns before storing, then snapped
                // to a grid of one hundredth of the given wall pixel sizes.
                SetTopLeft(WallPixelHelper.WallPixelsToMicrons(left), WallPixelHelper.WallPixelsToMicrons(top), true);
                SnapToGrid(new PortableRect(0, 0, wallXPixelSize / 100, wallYPixelSize / 100));
                RecordInitialPosition();
                Item.InitialDropPoint = null;
            }
        }

        public void DragResizeStarted()
        {
            _dragResizeInProgress = true;
        }

        public void DragResizeCompleted()
        {
            _dragResizeInProgress = false;
            // Publishes the single completion message that was held back during the drag.
            OnSizeChangeCompleted();
        }

        public void MatchSize(EditorItem referenceItem)
        {
            // Copies only the inner width and height; position and this item's bezels are kept.
            SetSize(Left, Top, referenceItem.Width, referenceItem.Height);            
        }

        #region Input

        public int Left
        {
            // Stored on the item in microns and includes the left bezel, as LeftNoBezel adds it
            // back to reach the inner edge.
            get { return Item.EditorLeft; }
            // Private so position changes go through SetSize, SetLeft and the related methods,
            // which also update the item and report completion.
            private set
            {
                Item.EditorLeft = value;
                RaisePropertyChanged("Left");
            }
        }

        public int LeftNoBezel
        {
            get { return Left + Item.BezelLeft; }
        }

        public int Top
        {
            get { return Item.EditorTop; }
            private set
            {
                Item.EditorTop = value;
                RaisePropertyChanged("Top");
            }
        }

        public int TopNoBezel
        {
            get { return Top + Item.BezelTop; }
        }

        public int Width
        {
            get { return Item.EditorWidth; }
            // Writing the width also invalidates WidthFull, which the item derives from it.
            private set
            {
                Item.EditorWidth = value;

                RaisePropertyChanged("Width");
                RaisePropertyChanged("WidthFull");
            }
        }

        public int WidthFull
        {
            get { return Item.EditorWidthFull; }
        }

        public int Height
        {
            get { return Item.EditorHeight; }
            // Writing the height also invalidates HeightFull, which the item derives from it.
            private set
            {
                Item.EditorHeight = value;

                RaisePropertyChanged("Height");
                RaisePropertyChanged("HeightFull");
            }
        }

        public int HeightFull
        {
            get { return Item.EditorHeightFull; }
        }

        public bool HasBezels
        {
            // Uses the physical bezels; any non-zero side counts.
            get { return (Item.PhysicalBezelTop + Item.PhysicalBezelBottom + Item.PhysicalBezelLeft + Item.PhysicalBezelRight) > 0; }
        }

        public int BezelLeft
        {
            get { return Item.BezelLeft; }
        }

        public int BezelTop
        {
            get { return Item.BezelTop; }
        }

        public int BezelRight
        {
            get { return Item.BezelRight; }
        }

        public int BezelBottom
        {
            get { return Item.BezelBottom; }
        }

        public bool ShowWidthAndHeightSizeWithoutBezel
        {
            // The bezel-free size is shown only when there are bezels and the editor is not in
            // canvas pixel mode.
            get { return HasBezels && Application.ApplicationSettings.EditorPixelMode != Services.PixelMode.Canvas; }
        }

        public int SnapDistance
        {
            get { return Item.SnapDistance; }
        }

        public int Id => GetHashCode(); //So the binding in xaml works

        /// <summary>
        /// Assumes the item is a DeviceModel.
        /// </summary>
        public string Alias => (Item as DeviceModel).Alias;

        #endregion

        #region Window/Output shared properties

        public int Rotation
        {
            get
            {
                // Windows store rotation as RotateDeg and outputs as RotateOutDeg; any other item
                // is read as an output.
                if (Item is Window)
                    return (Item as Window).RotateDeg;

                return (Item as VideoOutputConnector).RotateOutDeg;
            }
            set
            {
                // For an item that is neither a window nor an output the value is not stored, but
                // the change notification and message are still sent.
                if (Item is Window)
                {
                    (Item as Window).RotateDeg = value;
                }
                else if (Item is VideoOutputConnector)
                {
                    (Item as VideoOutputConnector).RotateOutDeg = value;
                }

                RaisePropertyChanged("Rotation");
                OnRotationChanged();
            }
        }

        #region Actions /Actors/ Reactors

        void OnRotationChanged()
        {
            // Tells subscribers the item's rotation changed so they can react, for example to its
            // rotated bounds.
            Messenger?.Publish(new EditorItemRotationChangedMessage(this));            
        }

        #endregion

        #endregion

        public bool IsSelected
        {
            get
            {
                // Items that are not ISelectable always read as unselected.
                return (_item as ISelectable)?.IsSelected ?? false;
            }
            set
            {
                var selectable = _item as ISelectable;
                if (selectable != null)
                {
                    selectable.IsSelected = value;
                }
                // Raised even when the item cannot store selection, so bindings re-read it and
                // fall back to false.
                RaisePropertyChanged("IsSelected");
            }
        }

        public bool IsHighlighted
        {
            get { return _isHighlighted; }
            set
            {
                _isHighlighted = value;
                RaisePropertyChanged("IsHighlighted");
            }
        }

        public double InitialPositionX { get; private set; }

        public double InitialPositionY { get; private set; }

        /// <summary>
        /// Converts the current micron position to wall pixels; SetLeft, SetTop, SetTopLeft and the
        /// pixel mode and equipment handlers refresh it.
        /// </summary>
        public void RecordInitialPosition()
        {
            InitialPositionX = WallPixelHelper.MicronsToWallPixels(Left);
            InitialPositionY = WallPixelHelper.MicronsToWallPixels(Top);
        }

        public bool Locked
        {
            get { return _locked; }
            set
            {

                _locked = value;
                // Locking also removes this item from the current selection, so a locked item is
                // never left selected.
                if (_locked)
                {
                    Messenger?.Publish(new EditorItemSelectionChangedMessage(this, SelectionChangedAction.Remove, new List<EditorItem>() { this }, null));
                }

                // Locking changes IsSelectable and, through CanSelect, ShowEdgeBlendControl, so
                // both are refreshed.
                Messenger?.Publish(new EditorItemLockedChangedMessage(this));
                RaisePropertyChanged("Locked");
                RaisePropertyChanged("IsSelectable");
                RaisePropertyChanged("ShowEdgeBlendControl");
            }
        }

        public bool Visible
        {
            get { return _visible; }
            set
            {
                _visible = value;
                // Hiding removes the item from the selection; showing it does not select it again.
                if (!_visible)
                {
                    //Hide & unselect
                    Messenger?.Publish(new EditorItemSelectionChangedMessage(this, SelectionChangedAction.Remove, new List<EditorItem>() { this }, null));
                }

                Messenger?.Publish(new EditorItemVisibleChangedMessage(this));
                RaisePropertyChanged("Visible");
            }
        }

        public bool CanSelect
        {
            get
            {
                // Visibility and lock decide whether the item can be picked on the canvas;
                // IsSelectable below also uses IsEnabled and ignores visibility.
                return Visible && !Locked;
            }
        }

        public bool IsSelectable
        {
            get
            {
                return !this.Locked && this.IsEnabled ;
            }
        }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                _isEnabled = value;
                RaisePropertyChanged("IsEnabled");

                // IsSelectable depends on IsEnabled, so it is refreshed with it.
                RaisePropertyChanged("IsSelectable");
            }
        }

        #region  Device-level properties

        public CloneOutput ClonedOutput
        {
            get
            {
                if (Item is VideoOutputConnector)
                {                    
                    return (Item as VideoOutputConnector).CloneOutput;                
                }
                // Items that are not outputs always report Off.
                return CloneOutput.Off;
            }

            set
            {
                if (Item is VideoOutputConnector)
                {
                    var output = Item as VideoOutputConnector;
                    // The value is not stored here: a changing message carries the new and current
                    // values, and the getter reflects the change once it is applied and
                    // OutputCloneOutputChangedMessage arrives.
                    Messenger.Publish(new OutputCloneOutputChangingMessage(this, output, value, output.CloneOutput));
                }
            }
        }

        public Resolution Resolution
        {
            get
            {
                if (!(Item is VideoOutputConnector))
                {
                    // Items that are not outputs report the null resolution object rather than
                    // null.
                    return Resolution.NullResolution;
                }

                return (Item as VideoOutputConnector).Resolution;
            }
            set
            {
                // A null value from a binding is ignored.
                if (value == null)
                {
                    return;
                }

                var output = Item as VideoOutputConnector;

                // Callback passed to the output's request; when invoked it stores the requested
                // resolution and refreshes the binding.
                async Task AwaitResolution()
                {
                    output.Resolution = value;
                    RaisePropertyChanged("Resolution");
                }

                if (output != null)
                {
                    output.RequestResolutionAsync(value, AwaitResolution);
                    // Raised immediately so bindings re-read the output's current resolution while
                    // the request is pending.
                    RaisePropertyChanged("Resolution");
                }


            }
        }

        #endregion

        public bool PlayVideo
        {
            get { return _playVideo; }
            set
            {
                _playVideo = value;
                RaisePropertyChanged("PlayVideo");
            }
        }

        public bool IsEdgeBlendModeEnabled
        {
            get { return _isEdgeBlendModeEnabled; }
            set
            {
                _isEdgeBlendModeEnabled = value;
                // Turning edge blending off resets the output's blend mode to normal and hides
                // both test grids.
                if (!value)
                {
                    SetEdgeBlendModeToNormal();
                }
                RaisePropertyChanged("ShowEdgeBlendControl");
            }
        }

        private void SetEdgeBlendModeToNormal()
        {            
            if (Item is VideoOutputConnector)
            {
                var output = Item as VideoOutputConnector;
                if (output.EdgeBlendMode != EdgeBlend_Mode.Normal)
                {
                    // The blend mode is only written when it differs from Normal; the grids are
                    // always switched off.
                    output.EdgeBlendMode = EdgeBlend_Mode.Normal;
                }

                output.OuterGrid = OuterGrid.Off;
                output.InnerGrid = InnerGrid.Off;
            }
        }



        public bool ShowEdgeBlendControl
        {
            // The control shows only for a projector output with edge blending on that is visible
            // and unlocked, so it hides for other display types such as plasma.
            get { return IsEdgeBlendModeEnabled && Item is VideoOutputConnector && (Item as VideoOutputConnector).DisplayType == DisplayType.Projector && this.CanSelect; }
        }

        [MvxCommand("EdgeBlendLeft")]
        public async Task EdgeBlendLeft()
        {
            Messenger?.Publish(new EditorItemEdgeBlendChangedMessage(this, EdgeBlendChangedStatus.MoveStarted));
            // The compound assignment moves the item once through the private setter; SetLeft then
            // re-applies the same value through SetSize and records the new start point.
            SetLeft((Left -= (int)this.MovementIncrement), true);
            // The move is bracketed by started and completed messages so subscribers can treat it
            // as one edge blend step.
            Messenger?.Publish(new EditorItemEdgeBlendChangedMessage(this, EdgeBlendChangedStatus.MoveCompleted));
        }

        [MvxCommand("EdgeBlendUp")]
        public async Task EdgeBlendUp()
        {
            Messenger?.Publish(new EditorItemEdgeBlendChangedMessage(this, EdgeBlendChangedStatus.MoveStarted));
            // Up decreases Top by the movement increment in wall pixels truncated to an integer;
            // Down below increases it.
            SetTop((Top -= (int)this.MovementIncrement), true);
            Messenger?.Publish(new EditorItemEdgeBlendChangedMessage(this, EdgeBlendChangedStatus.MoveCompleted));
        }

        [MvxCommand("EdgeBlendRight")]
        public async Task EdgeBlendRight()
        {
            Messenger?.Publish(new EditorItemEdgeBlendChangedMessage(this, EdgeBlendChangedStatus.MoveStarted));
            SetLeft((Left += (int)this.MovementIncrement), true);
            Messenger?.Publish(new EditorItemEdgeBlendChangedMessage(this, EdgeBlendChangedStatus.MoveCompleted));
        }

        [MvxCommand("EdgeBlendDown")]
        public async Task EdgeBlendDown()
        {
            Messenger?.Publish(new EditorItemEdgeBlendChangedMessage(this, EdgeBlendChangedStatus.MoveStarted));
            SetTop((Top += (int)this.MovementIncrement), true);
            Messenger?.Publish(new EditorItemEdgeBlendChangedMessage(this, EdgeBlendChangedStatus.MoveCompleted));
        }

        public void ShowEdgeBlendGridLines()
        {
            if (Item is VideoOutputConnector)
            {
                var output = Item as VideoOutputConnector;
                // Shows all inner grid lines and the outer grid, the opposite of the reset done
                // when edge blending is turned off.
                output.InnerGrid = InnerGrid.All;
                output.OuterGrid = OuterGrid.On;
            }
        }


        /// <summary>
        /// Height divided by width, as the size setters use it: height = width × ratio.
        /// </summary>
        public double AspectRatio
        {
            get { return Item.AspectRatio; }
            set { Item.AspectRatio = value; }
        }

        public bool MaintainAspectRatio
        {
            get { return _maintainAspectRatio; }
            set
            {
                _maintainAspectRatio = value;
                // Turning aspect locking on captures the item's current ratio, so later resizes
                // keep the shape it has at that moment.
                if (_maintainAspectRatio)
                {
                    //Save original aspect ratio
                    Item.CaptureAspectRatio();
                }
            }
        }

        private int NormalizeAngle(int angle)
        {
            // Maps an angle to 0 to 359 for inputs down to -359 and above: -90 gives -90 + 360 =
            // 270, and 450 gives 90.
            return (angle % 360) + (angle < 0 ? 360 : 0);
        }

        public double XPixelSize
        {
            get { return Item.XPixelSize; }
        }

        public double YPixelSize
        {
            get { return Item.YPixelSize; }
        }

        public ObservableNotifiableCollection<Resolution> Resolutions
        {
            // The resolution and EDID lists are shared by the whole configuration, not held per
            // item.
            get { return ConfigurationService.Configuration.Resources.Resolutions; }
        }

        public ObservableNotifiableCollection<Edid> Edids
        {
            get { return ConfigurationService.Configuration.Resources.Edids; }
        }

        public bool IsVerticallyFlipped
        {
            get
            {
                // Only windows can be flipped; outputs always read false.
                if (!(Item is Window))
                    return false;

                if ((Item as Window).VFlip != VFlip.On)
                    return false;
                return true;
            }
        }
        public bool IsHorizontallyFlipped
        {
            get
            {
                if (!(Item is Window))
                    return false;

                if ((Item as Window).HFlip != HFlip.On)
                    return false;
                return true;
            }
        }

        /// <summary>
        /// Null when the item is not an output.
        /// </summary>
        public string Equipment => (Item as VideoOutputConnector)?.Equipment;

        public int ZOrder
        {
            get { return Item.Zorder; }
            set { Item.Zorder = value; }
        }

        public bool IsAvipSynchronisedOperatingMode
        {
            get
            {
                if (Item is Window window)
                {
                    if (window.Input is Media4KInputConnector media4K)
                    {
                        // True only for a window fed by a Media4K input whose card runs in the
                        // Sync_1x8 operating mode; the card is assumed to be a Media4KInputCard.
                        return (media4K.Card as Media4KInputCard).OperatingMode == MediaInputCardOperatingMode.Sync_1x8;
                    }
                }

                return false;
            }
        }

        public void OnSizeChangeCompleted()
        {
            // Suppressed while a drag resize is in progress; DragResizeCompleted calls this again
            // once the flag is cleared.
            if (!_dragResizeInProgress)
            {
                Messenger?.Publish(new EditorItemSizeChangeCompletedMessage(this));
            }
        }        

        [MvxCommand("DeleteItem")]
        public void DeleteItem()
        {
            // Deletion is left to whichever subscriber handles the list changed message for this
            // item.
            Messenger?.Publish(new EditorItemListChangedMessage(this));
        }

        /// <summary>
        /// The range is in wall pixels; the item's micron edges are converted before comparing.
        /// </summary>
        public bool Intersects(double left, double top, double right, double bottom)
        {            
            // An axis overlaps when the range spans the item's left edge, spans its right edge, or
            // lies strictly inside it; comparisons are strict, so a range that only touches an
            // edge does not count.
            bool overlapsX = ((left < WallPixelHelper.MicronsToWallPixels(Left) && right > WallPixelHelper.MicronsToWallPixels(Left)) || (left < WallPixelHelper.MicronsToWallPixels((Left + Width)) && right > WallPixelHelper.MicronsToWallPixels((Left + Width))) || (left > WallPixelHelper.MicronsToWallPixels(Left) && right < WallPixelHelper.MicronsToWallPixels((Left + Width))));            
            bool overlapsY = ((top < WallPixelHelper.MicronsToWallPixels(Top) && bottom > WallPixelHelper.MicronsToWallPixels(Top)) || (top < WallPixelHelper.MicronsToWallPixels(Top + Height) && bottom > WallPixelHelper.MicronsToWallPixels(Top + Height)) || (top > WallPixelHelper.MicronsToWallPixels(Top) && bottom < WallPixelHelper.MicronsToWallPixels(Top + Height)));            

            return overlapsX && overlapsY;
        }

        public PortableRect GetBoundingBox(bool ignoreBezels = true)
        {
            TransformableRect transformableRect;
            // Without bezels the box starts at the inner corner and uses the inner size; with
            // bezels it uses the outer position and the size plus both bezels; either way the
            // current rotation is applied.
            if (ignoreBezels)
            {
                transformableRect = new TransformableRect(LeftNoBezel, TopNoBezel, Width, Height, Rotation);
            }
            else
            {
                transformableRect = new TransformableRect(Left, Top, (Width + BezelLeft + BezelRight), (Height + BezelTop + BezelBottom), Rotation);
            }

            return transformableRect.BoundingBox;
        }

        public void SnapToGrid(PortableRect /* units in wall pixels */ gridSize)
        {
            //Snapping has been disabled for the new canvas system...
            if (Application.ApplicationSettings.EditorPixelMode == Services.PixelMode.Canvas)
            {
                return;
            }

            int gridSpacingX = Convert.ToInt32(gridSize.Width);
            int gridSpacingY = Convert.ToInt32(gridSize.Height);

            // A grid spacing of 0 on either axis would make the remainder invalid, so snapping is
            // skipped.
            if (gridSpacingX == 0 || gridSpacingY == 0) return;

            // Each coordinate moves to the nearer grid line, with ties going back: with spacing
            // 50, Left 120 has remainder 20 and moves to 100, and Left 130 has remainder 30 and
            // moves to 150.
            double residualX = Left % gridSpacingX;
            double residualY = Top % gridSpacingY;

            if (residualX <= gridSpacingX / 2.0)
                residualX = -residualX;
            else
                residualX = gridSpacingX - residualX;

            if (residualY <= gridSpacingY / 2.0)
                residualY = -residualY;
            else
                residualY = gridSpacingY - residualY;

            double newLeft = residualX + Left;
            double newTop = residualY + Top;

            // Size is kept and only the snapped position is applied through SetSize, which also
            // reports completion.
            SetSize((int)newLeft, (int)newTop, Width, Height);
        }
    }
}
