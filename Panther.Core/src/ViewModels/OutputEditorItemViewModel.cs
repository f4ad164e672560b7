/*
 * Connects one video output connector in the canvas editor to its views. It turns the model's
 * property-change messages into view-model property notifications, and it turns edits from the
 * view into model writes or messenger publications. It also runs the resolution, equipment and
 * edge-blend commands. Start creates the clone-output subscription, and OnDisposeManaged releases
 * it through the stored token. Rotation, cut-to-black, clone-output and edge-blend moves are
 * announced to other view models through the shared Messenger. Edge-blend mode is a local flag: it
 * gates the edge-blend control, and switching it off resets the model's blend and grid settings.
 */
#nullable enable
using System.Threading.Tasks;

using MvvmCross.IoC;
using MvvmCross.Plugin.Messenger;

using Panther.Core.Model;
using Panther.Core.MVVM;
using Panther.Core.Providers;
using Panther.Core.Services;

namespace Panther.Core.ViewModels
{
    public class OutputEditorItemViewModel : EditorItemViewModel<VideoOutputConnector>
    {
        /// <summary>
        /// Set in Start and passed to Unsubscribe on dispose. MvvmCross messenger subscriptions are
        /// weak by default, so keeping the token alive also keeps the subscription alive.
        /// </summary>
        private MvxSubscriptionToken? _outputCloneOutputChangedMessageToken;
        /// <summary>
        /// View-model state only, never written to the model, so every new instance starts with
        /// edge-blend mode off.
        /// </summary>
        private bool _isEdgeBlendModeEnabled;

        [MvxInject]
        public IResolutionManagerProvider ResolutionManagerProvider
        {
            get;
            set;
        }

        public override void Start()
        {
            base.Start();

            _outputCloneOutputChangedMessageToken = Messenger.Subscribe<OutputCloneOutputChangedMessage>(OnOutputCloneOutputChangedMessage);
        }

        protected override void OnDisposeManaged()
        {
            base.OnDisposeManaged();

            Messenger?.Unsubscribe<OutputCloneOutputChangedMessage>(_outputCloneOutputChangedMessageToken);
        }

        /// <summary>
        /// Messages from any object other than this view model's Item are ignored. Each case maps a
        /// model property name to the view-model properties that read it. A derived value such as
        /// Left or Top has to be listed under every model property it is raised for, or the view
        /// keeps showing the old value.
        /// </summary>
        protected override void DoPropertyChangedMessage(PropertyChangedMessage obj)
        {
            if (obj.Sender != Item)
            {
                return;
            }

            switch (obj.PropertyName)
            {
                case nameof(ItemT.RotateOutDeg):
                    RaisePropertyChanged(nameof(Rotation));
                    ForceRotationStateChange();
                    break;

                case nameof(ItemT.CenterX):
                    RaisePropertyChanged(nameof(Left));
                    break;

                case nameof(ItemT.CenterY):
                    RaisePropertyChanged(nameof(Top));
                    break;

                case nameof(ItemT.Width):
                    RaisePropertyChanged(nameof(Width));
                    RaisePropertyChanged(nameof(Left));
                    RaisePropertyChanged(nameof(WidthFull));
                    break;

                case nameof(ItemT.Height):
                    RaisePropertyChanged(nameof(Height));
                    RaisePropertyChanged(nameof(Top));
                    RaisePropertyChanged(nameof(HeightFull));
                    break;

                case nameof(ItemT.PhysicalBezelLeft):
                    RaisePropertyChanged(nameof(BezelLeft));
                    RaisePropertyChanged(nameof(Left));
                    break;

                case nameof(ItemT.PhysicalBezelTop):
                    RaisePropertyChanged(nameof(BezelTop));
                    RaisePropertyChanged(nameof(Top));
                    break;

                case nameof(ItemT.PhysicalBezelRight):
                    RaisePropertyChanged(nameof(BezelRight));
                    break;

                case nameof(ItemT.PhysicalBezelBottom):
                    RaisePropertyChanged(nameof(BezelBottom));
                    break;

                case nameof(ItemT.DisplayType):
                    RaisePropertyChanged(nameof(ShowEdgeBlendControl));
                    break;

                case nameof(ItemT.Resolution):
                    RaisePropertyChanged(nameof(Resolution));
                    break;

                // A change of equipment can alter the full size, the position and all four bezels,
                // so every one of those bindings is refreshed.
                case nameof(ItemT.Equipment):
                    RaisePropertyChanged(nameof(Equipment));
                    RaisePropertyChanged(nameof(Left));
                    RaisePropertyChanged(nameof(Top));
                    RaisePropertyChanged(nameof(WidthFull));
                    RaisePropertyChanged(nameof(HeightFull));
                    RaisePropertyChanged(nameof(BezelLeft));
                    RaisePropertyChanged(nameof(BezelTop));
                    RaisePropertyChanged(nameof(BezelRight));
                    RaisePropertyChanged(nameof(BezelBottom));

                    break;

                // No binding is raised here. The change is announced to other view models, with
                // this view model as the sender.
                case nameof(ItemT.CutToBlack):
                    Messenger?.Publish(new EditorItemCutToBlackChangedMessage(this));
                    break;

                case nameof(ItemT.CloneOutput):
                    RaisePropertyChanged(nameof(ClonedOutput));
                    break;

                // Pixel size feeds so many derived values that every binding is refreshed rather
                // than a listed subset.
                case nameof(ItemT.PhysicalXPixelSize):
                case nameof(ItemT.PhysicalYPixelSize):
                    RaiseAllPropertiesChanged();
                    break;

                case nameof(ItemT.IsSelected):
                    RaisePropertyChanged(nameof(IsSelected));
                    break;

                // Locking also changes selectability. ShowEdgeBlendControl includes CanSelect, so
                // it has to be refreshed here as well.
                case nameof(IPlaceableItem.IsLocked):
                    RaisePropertyChanged(nameof(IsLocked));
                    RaisePropertyChanged(nameof(CanSelect));
                    RaisePropertyChanged(nameof(IsSelectable));
                    RaisePropertyChanged(nameof(ShowEdgeBlendControl));
                    break;

                case nameof(IPlaceableItem.IsVisible):
                    RaisePropertyChanged(nameof(IsVisible));
                    break;
            }
        }

        [WCCommand("ShowAddNewResolution")]
        public async Task ShowAddNewResolution()
        {
            try
            {
                UsageReporting.ReportUsage("EditorItem_ShowAddNewResolution", ItemT?.FullName ?? "");
                await ResolutionManagerProvider.ShowAddNewResolutionEditor(ItemT, ItemT.CanvasWidth, ItemT.CanvasHeight);
            }
            catch
            {
            }
        }

        [WCCommand("ShowResolutionEditor")]
        public async Task ShowResolutionEditor()
        {
            try
            {
                UsageReporting.ReportUsage("EditorItem_ShowResolutionEditor", ItemT?.FullName ?? "");
                await ResolutionManagerProvider.ShowAdvancedResolutionEditor();
            }
            catch
            {
            }
        }

        public string? Equipment
        {
            get => ItemT?.Equipment;
        }

        [WCCommand("ChooseEquipment")]
        public async Task ChooseEquipment()
        {
            // The dialog view model is created and started for this connector. The using block
            // disposes it only after the dialog task completes.
            using (var mpdvm = ObjectCreator.CreateAndStart<ViewModels.Equipment.EquipmentDisplaySelectionDialogViewModel>
                (Item as VideoOutputConnector))
            {
                await InteractionService.ShowContentDialogAsync(mpdvm);
            }
        }

        /// <summary>
        /// Any clone-output change, not only one for this connector, makes the view re-read
        /// ClonedOutput.
        /// </summary>
        private void OnOutputCloneOutputChangedMessage(OutputCloneOutputChangedMessage obj)
        {
            RaisePropertyChanged(nameof(ClonedOutput));
        }

        public CloneOutput ClonedOutput
        {
            get => ItemT.CloneOutput;
            // The setter does not write the model. It publishes the proposed value together with
            // the current one, and the getter keeps returning the model value until the model's
            // CloneOutput actually changes.
            set
            {
                Messenger.Publish(new OutputCloneOutputChangingMessage(this, ItemT, value, ItemT.CloneOutput));
            }
        }

        public Resolution? Resolution
        {
            get => ItemT.Resolution;
            // A null selection is ignored. The model is updated only inside the callback given to
            // RequestResolutionAsync. Raising at once makes the view re-read ItemT.Resolution,
            // which still holds the old value unless the callback has already run.
            set
            {
                if(value is null) { return; }
                ItemT.RequestResolutionAsync(value, async () =>
                {
                    ItemT.Resolution = value;
                    RaisePropertyChanged(nameof(Resolution));
                });
                RaisePropertyChanged(nameof(Resolution));
            }
        }

        public override int Rotation
        {
            get => ItemT.RotateOutDeg;
            // The model is written directly before the rotation message is published, so
            // subscribers already see the new RotateOutDeg.
            set
            {
                ItemT.RotateOutDeg = value;

                Messenger.Publish(new EditorItemRotationChangedMessage(this, Item));
            }
        }

        public bool IsEdgeBlendModeEnabled
        {
            get => _isEdgeBlendModeEnabled;
            set
            {
                _isEdgeBlendModeEnabled = value;
                // Switching the mode off clears any blend and grid state that was left on the
                // model. Switching it on changes only the visibility of the control.
                if (value == false)
                {
                    SetEdgeBlendModeToNormal();
                }
                RaisePropertyChanged(nameof(ShowEdgeBlendControl));
            }
        }

        /// <summary>
        /// EdgeBlendMode is written only when it differs from Normal, but both grids are always
        /// switched off.
        /// </summary>
        private void SetEdgeBlendModeToNormal()
        {
            if (ItemT.EdgeBlendMode != EdgeBlend_Mode.Normal)
            {
                ItemT.EdgeBlendMode = EdgeBlend_Mode.Normal;
            }

            ItemT.OuterGrid = OuterGrid.Off;
            ItemT.InnerGrid = InnerGrid.Off;
        }

        public bool ShowEdgeBlendControl
        {
            // All three conditions must hold: the mode is enabled, the output is a projector, and
            // the item can be selected.
            get => IsEdgeBlendModeEnabled && ItemT.DisplayType == DisplayType.Projector && CanSelect;
        }

        /// <summary>
        /// Turns on every inner grid line and the outer grid, the reverse of what
        /// SetEdgeBlendModeToNormal does.
        /// </summary>
        public void ShowEdgeBlendGridLines()
        {
            ItemT.InnerGrid = InnerGrid.All;
            ItemT.OuterGrid = OuterGrid.On;
        }

        [WCCommand("EdgeBlendLeft")]
        public async Task EdgeBlendLeft()
        {
            // The prefix decrement writes the model first and passes the new value. For example,
            // CanvasCenterX 100 becomes 99 and MoveHorizontal receives 99. The started and
            // completed messages bracket the move. With no await inside, the method runs
            // synchronously.
            Messenger?.Publish(new EditorItemEdgeBlendChangedMessage(this, EdgeBlendChangedStatus.MoveStarted));
            EditorItemService.MoveHorizontal(this, --ItemT.CanvasCenterX);
            Messenger?.Publish(new EditorItemEdgeBlendChangedMessage(this, EdgeBlendChangedStatus.MoveCompleted));
        }

        [WCCommand("EdgeBlendUp")]
        public async Task EdgeBlendUp()
        {
            Messenger?.Publish(new EditorItemEdgeBlendChangedMessage(this, EdgeBlendChangedStatus.MoveStarted));
            // Same pattern as EdgeBlendLeft, but it decrements CanvasCenterY by one and moves
            // vertically.
            EditorItemService.MoveVertical(this, --ItemT.CanvasCenterY);
            Messenger?.Publish(new EditorItemEdgeBlendChangedMessage(this, EdgeBlendChangedStatus.MoveCompleted));
        }

        [WCCommand("EdgeBlendRight")]
        public async Task EdgeBlendRight()
        {
            Messenger?.Publish(new EditorItemEdgeBlendChangedMessage(this, EdgeBlendChangedStatus.MoveStarted));
            // Prefix increment: CanvasCenterX 100 becomes 101, and 101 is passed to
            // MoveHorizontal.
            EditorItemService.MoveHorizontal(this, ++ItemT.CanvasCenterX);
            Messenger?.Publish(new EditorItemEdgeBlendChangedMessage(this, EdgeBlendChangedStatus.MoveCompleted));
        }

        [WCCommand("EdgeBlendDown")]
        public async Task EdgeBlendDown()
        {
            Messenger?.Publish(new EditorItemEdgeBlendChangedMessage(this, EdgeBlendChangedStatus.MoveStarted));
            // Increments CanvasCenterY by one before the vertical move, bracketed by the same
            // messages.
            EditorItemService.MoveVertical(this, ++ItemT.CanvasCenterY);
            Messenger?.Publish(new EditorItemEdgeBlendChangedMessage(this, EdgeBlendChangedStatus.MoveCompleted));
        }


    }
}
