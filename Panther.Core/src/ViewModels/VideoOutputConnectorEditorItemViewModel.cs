/*
 * Editor view model for one video output connector on the viewport canvas, exposing its
 * resolution, clone output, colour scale and edge-blend controls to the view. Model
 * property-change messages reach OnHandlePropertyChanged through the base class and are translated
 * into change notifications for the dependent view properties. Start subscribes to clone-output
 * change messages and OnDisposeManaged releases that subscription. Edge-blend nudge commands shift
 * the item's canvas centre by one unit, wrapped in started and completed messages.
 */
using MvvmCross.Commands;
using MvvmCross.IoC;
using MvvmCross.Plugin.Messenger;
using Panther.Core.MVVM;
using Panther.Core.Model;
using Panther.Core.Providers;
using Panther.Core.Services;
using Panther.Core.ViewModels.Dialogs;
using Panther.Core.ViewModels.Equipment;
using System;
using System.Threading.Tasks;

namespace Panther.Core.ViewModels
{
    public class VideoOutputConnectorEditorItemViewModel : ViewportEditorItemViewModel<VideoOutputConnector>
    {
        [MvxInject]
        public IResolutionManagerProvider ResolutionManagerProvider { get; set; }
        private MvxSubscriptionToken _outputCloneOutputChangedMessageToken;
        /// <summary>
        /// Size comes from the active pixel area of the current resolution, so a 1920 by 1080
        /// active mode yields a 1920 by 1080 size.
        /// </summary>
        public override PortableSize ActualSize => new PortableSize(ItemT.Resolution.HActive, ItemT.Resolution.VActive);

        public override void Start()
        {
            base.Start();
            // Kept so OnDisposeManaged can release the same subscription.
            _outputCloneOutputChangedMessageToken =
                Messenger.Subscribe<OutputCloneOutputChangedMessage>(OnOutputCloneOutputChangedMessage);
        }

        protected override void OnDisposeManaged()
        {
            base.OnDisposeManaged();
            // The token is passed by ref so it can be cleared along with the unsubscribe.
            Messenger?.UnsubscribeGuarded(ref _outputCloneOutputChangedMessageToken);
        }

        /// <summary>
        /// Runs after the base mapping, adding the connector-specific names, so a single model
        /// change can refresh several view properties at once.
        /// </summary>
        protected override void OnHandlePropertyChanged(PropertyChangedMessage obj)
        {
            base.OnHandlePropertyChanged(obj);

            switch (obj.PropertyName)
            {
                case "ResolutionWidth":
                    RaisePropertyChanged("Left");
                    RaisePropertyChanged("WidthFull");
                    RaisePropertyChanged("ContentCenter");
                    break;

                case "ResolutionHeight":
                    RaisePropertyChanged("Top");
                    RaisePropertyChanged("HeightFull");
                    RaisePropertyChanged("ContentCenter");
                    break;

                case "PhysicalBezelLeft":
                    RaisePropertyChanged("BezelLeft");
                    RaisePropertyChanged("Left");

                    break;

                case "PhysicalBezelTop":
                    RaisePropertyChanged("BezelTop");
                    RaisePropertyChanged("Top");

                    break;

                case "PhysicalBezelRight":
                    RaisePropertyChanged("BezelRight");

                    break;

                case "PhysicalBezelBottom":
                    RaisePropertyChanged("BezelBottom");

                    break;

                case "DisplayType":
                    RaisePropertyChanged("ShowEdgeBlendControl");
                    break;

                case "Resolution":
                    RaisePropertyChanged("Resolution");
                    break;

                case "Equipment":
                    RaisePropertyChanged("Equipment");
                    RaisePropertyChanged("Left");
                    RaisePropertyChanged("Top");
                    RaisePropertyChanged("WidthFull");
                    RaisePropertyChanged("HeightFull");
                    RaisePropertyChanged("BezelLeft");
                    RaisePropertyChanged("BezelTop");
                    RaisePropertyChanged("BezelRight");
                    RaisePropertyChanged("BezelBottom");
                    RaisePropertyChanged("ContentCenter");
                    break;

                // ShowEdgeBlendControl depends on CanSelect, which the base refreshes on IsLocked,
                // so the flag must be refreshed here too.
                case "IsLocked":
                    RaisePropertyChanged("ShowEdgeBlendControl");
                    break;
            }
        }

        [WCCommand("ShowAddNewResolution")]
        public async Task ShowAddNewResolution()
        {
            // Any exception from usage reporting or the editor is discarded, so the command
            // finishes quietly.
            try
            {
                UsageReporting.ReportUsage("EditorItem_ShowAddNewResolution", ItemT?.FullName ?? "");
                // The add editor is only opened when the data item really is a
                // VideoOutputConnector, and it receives the connector's canvas size.
                if (DataItem is VideoOutputConnector vo)
                    await ResolutionManagerProvider.ShowAddNewResolutionEditor(vo,
                        vo.CanvasWidth,
                        vo.CanvasHeight);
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

        public string Equipment => ItemT?.Equipment ?? null;

        [WCCommand("ChooseEquipment")]
        public async Task ChooseEquipment()
        {
            using var mpdvm = ObjectCreator.CreateAndStart<EquipmentDisplaySelectionDialogViewModel>(Item as VideoOutputConnector);
            await InteractionService.ShowContentDialogAsync(mpdvm);
        }

        /// <summary>
        /// Refreshing here is what makes the view see a new ClonedOutput, since the setter below
        /// does not store the value.
        /// </summary>
        private void OnOutputCloneOutputChangedMessage(OutputCloneOutputChangedMessage obj)
        {
            RaisePropertyChanged("ClonedOutput");
        }
        public CloneOutput ClonedOutput
        {
            get => (DataItem as VideoOutputConnector).CloneOutput;
            // Publishes a changing message carrying both the requested and the current clone
            // output, leaving the actual change to whoever handles that message.
            set
            {
                Messenger.Publish(new OutputCloneOutputChangingMessage(this, DataItem as VideoOutputConnector, value,
                    (DataItem as VideoOutputConnector).CloneOutput));
            }
        }

        public Resolution Resolution
        {
            get => (DataItem as VideoOutputConnector).Resolution;
            set
            {
                // A null selection is ignored and the resolution is left unchanged.
                if (value == null)
                    return;

                if (DataItem is VideoOutputConnector vo)
                {
                    // The new resolution is only stored inside the callback handed to
                    // RequestResolutionAsync, which then raises the change again.
                    vo.RequestResolutionAsync(value, async () =>
                    {
                        vo.Resolution = value;
                        RaisePropertyChanged("Resolution");
                    });
                }

                // Makes bound views re-read Resolution right away, whether or not the callback
                // above has run yet.
                RaisePropertyChanged("Resolution");
            }
        }

        private bool _isEdgeBlendModeEnabled;
        public bool IsEdgeBlendModeEnabled
        {
            get => _isEdgeBlendModeEnabled;
            set
            {
                // The backing field is set first so ShowEdgeBlendControl sees the new state when
                // it is raised.
                _isEdgeBlendModeEnabled = value;

                // Switching edge-blend mode off also resets the blend mode and hides both grids.
                if (!value)
                    SetEdgeBlendModeToNormal();

                RaisePropertyChanged("ShowEdgeBlendControl");
            }
        }

        private void SetEdgeBlendModeToNormal()
        {
            if (ItemT.EdgeBlendMode != EdgeBlend_Mode.Normal)
                ItemT.EdgeBlendMode = EdgeBlend_Mode.Normal;

            ItemT.OuterGrid = OuterGrid.Off;
            ItemT.InnerGrid = InnerGrid.Off;
        }
        /// <summary>
        /// True only when edge-blend mode is on, the display is a projector and the item can be
        /// selected.
        /// </summary>
        public bool ShowEdgeBlendControl => IsEdgeBlendModeEnabled
            && ItemT.DisplayType == DisplayType.Projector &&
            CanSelect;

        /// <summary>
        /// Turns on both grid overlays, the reverse of the grid reset in SetEdgeBlendModeToNormal.
        /// </summary>
        public void ShowEdgeBlendGridLines()
        {
            ItemT.InnerGrid = InnerGrid.All;
            ItemT.OuterGrid = OuterGrid.On;
        }

        [WCCommand("EdgeBlendLeft")]
        public async Task EdgeBlendLeft()
        {
            // The move is bracketed by started and completed messages so listeners can treat the
            // nudge as one step.
            Messenger?.Publish(new EditorItemEdgeBlendChangedMessage(this, EdgeBlendChangedStatus.MoveStarted));
            // The compound assignment moves the item first and then passes the new centre, so a
            // centre of 100 becomes 99 before MoveHorizontal is called.
            EditorItemService.MoveHorizontal(this, Item.CanvasCenterX -= 1);
            Messenger?.Publish(new EditorItemEdgeBlendChangedMessage(this, EdgeBlendChangedStatus.MoveCompleted));
        }

        [WCCommand("EdgeBlendUp")]
        public async Task EdgeBlendUp()
        {
            Messenger?.Publish(new EditorItemEdgeBlendChangedMessage(this, EdgeBlendChangedStatus.MoveStarted));
            EditorItemService.MoveVertical(this, Item.CanvasCenterY -= 1);
            Messenger?.Publish(new EditorItemEdgeBlendChangedMessage(this, EdgeBlendChangedStatus.MoveCompleted));
        }

        [WCCommand("EdgeBlendRight")]
        public async Task EdgeBlendRight()
        {
            Messenger?.Publish(new EditorItemEdgeBlendChangedMessage(this, EdgeBlendChangedStatus.MoveStarted));
            EditorItemService.MoveHorizontal(this, Item.CanvasCenterX += 1);
            Messenger?.Publish(new EditorItemEdgeBlendChangedMessage(this, EdgeBlendChangedStatus.MoveCompleted));
        }

        [WCCommand("EdgeBlendDown")]
        public async Task EdgeBlendDown()
        {
            Messenger?.Publish(new EditorItemEdgeBlendChangedMessage(this, EdgeBlendChangedStatus.MoveStarted));
            EditorItemService.MoveVertical(this, Item.CanvasCenterY += 1);
            Messenger?.Publish(new EditorItemEdgeBlendChangedMessage(this, EdgeBlendChangedStatus.MoveCompleted));
        }

        public ColourScale ColourScale
        {
            get => (DataItem as VideoOutputConnector).ColourScale;
            set
            {
                (DataItem as VideoOutputConnector).GetValue("ColourSampling", Operation.OriginalValue);
                (DataItem as VideoOutputConnector).ColourScale = value;

                // Both Rec. 2020 HDR scales, HLG and HDR10, force 4:2:2 10-bit colour sampling,
                // while other scales leave the sampling untouched.
                switch (value)
                {
                    case ColourScale.HLG_YCCL_2020:
                    case ColourScale.HDR10_YCCL_2020:
                        (DataItem as VideoOutputConnector).ColourSampling = ColourSampling.s422_10;
                        break;
                }

                RaisePropertyChanged("ColourScale");
            }
        }
    }
}
