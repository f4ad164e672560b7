/*
 * View model that links a Window model to the editor canvas. It turns model property-change
 * messages into notifications for the properties the view binds to. It keeps a child window's
 * position and size stored relative to its parent. It exposes the window's context-menu commands.
 * Most commands do not act on the canvas themselves but publish a messenger request, such as
 * z-order, copy, crop or follow, so other components handle the work. Commands that need user
 * input open dialogs through InteractionService and run their follow-up steps only after the
 * dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.IoC;
using MvvmCross.ViewModels;
using Panther.Core.Extensions;
using Panther.Core.Model;
using Panther.Core.MVVM;
using Panther.Core.Services;
using Panther.Core.ViewModels.Dialogs;
using Panther.Core.Helpers;
using Panther.Core.Providers;
using Panther.Core.ViewModels.SourceLink;
using Panther.Core.ViewModels.WindowSourceCrop;

namespace Panther.Core.ViewModels
{
    public class WindowEditorItemViewModel : EditorItemViewModel<Window>
    {
        [MvxInject]
        public IResolutionManagerProvider ResolutionManagerProvider { get; set; }
        [MvxInject]
        public ILabelManagerProvider LabelManagerProvider { get; set; }

        /// <summary>
        /// Null when either the window or its input is null, so callers type-test it (for example,
        /// as Media4KInputConnector or WindowSourceVideoInputConnector).
        /// </summary>
        public override object DataItem => ItemT?.Input?.DataItem;

        private bool _isEditing;
        public virtual bool IsEditing { get => _isEditing;
#pragma warning disable CA1822 // Mark members as static
            set =>SetProperty(ref _isEditing, value); }
#pragma warning restore CA1822 // Mark members as static

        /// <summary>
        /// Label windows can never act as a parent for other items.
        /// </summary>
        public override bool IsParentable => !ItemT.IsLabelWindow;

        /// <summary>
        /// Selection is blocked while the canvas watch view model is in editing mode, whatever the
        /// base rules allow.
        /// </summary>
        public override bool IsSelectable => base.IsSelectable && !AssignedVideoWallViewModel.CanvasWatchViewModel.IsEditing;

        /// <summary>
        /// True if any direct child is an ISelectable that is selected. Deeper descendants are not
        /// checked.
        /// </summary>
        public override bool IsChildSelected => Item is Window window && window.Children.Any(c => c is ISelectable s && s.IsSelected);

        /// <summary>
        /// Handles only messages sent by this window or its current input, and maps each model
        /// property name to the view model properties that depend on it. Left and Top are raised
        /// for both centre and size changes, and ContentCenter for all four. A change of physical
        /// pixel size refreshes every property.
        /// </summary>
        protected override void DoPropertyChangedMessage(PropertyChangedMessage obj)
        {
            // Messages about other windows would otherwise raise notifications on every editor
            // item.
            if (obj.Sender != ItemT && obj.Sender != ItemT.Input)
            {
                return;
            }

            switch (obj.PropertyName)
            {
                case nameof(ItemT.Input):
                    // A new input can change the operating-mode check, the item and the data item,
                    // so all three are refreshed.
                    RaisePropertyChanged(() => IsAvipSynchronisedOperatingMode);
                    RaisePropertyChanged(() => Item);
                    RaisePropertyChanged(() => DataItem);
                    break;

                case nameof(Rotation):
                    RaisePropertyChanged(() => Rotation);
                    // The rotation notification alone is not enough. The rotation state is also
                    // forced to update so the view redraws at the new angle.
                    ForceRotationStateChange();
                    break;

                case nameof(ItemT.CenterX):
                    RaisePropertyChanged(() => Left);
                    RaisePropertyChanged(() => ContentCenter);
                    break;

                case nameof(ItemT.CenterY):
                    RaisePropertyChanged(() => Top);
                    RaisePropertyChanged(() => ContentCenter);
                    break;

                case nameof(ItemT.Width):
                    RaisePropertyChanged(() => Width);
                    RaisePropertyChanged(() => Left);
                    RaisePropertyChanged(() => WidthFull);
                    RaisePropertyChanged(() => ContentCenter);
                    break;

                case nameof(ItemT.Height):
                    RaisePropertyChanged(() => Height);
                    RaisePropertyChanged(() => Top);
                    RaisePropertyChanged(() => HeightFull);
                    RaisePropertyChanged(() => ContentCenter);
                    break;

                case nameof(ItemT.VFlip):
                    RaisePropertyChanged(() => IsVerticallyFlipped);
                    break;

                case nameof(ItemT.HFlip):
                    RaisePropertyChanged(() => IsHorizontallyFlipped);
                    break;

                case nameof(ItemT.PhysicalXPixelSize):
                case nameof(ItemT.PhysicalYPixelSize):
                    RaiseAllPropertiesChanged();
                    break;

                case nameof(IsSelected):
                    RaisePropertyChanged(() => IsSelected);
                    RaisePropertyChanged(() => IsChildSelected);
                    ((MvxNotifyPropertyChanged)Parent)?.RaisePropertyChanged(() => IsChildSelected);
                    break;

                case nameof(ItemT.IsLocked):
                    RaisePropertyChanged(() => IsLocked);
                    RaisePropertyChanged(() => CanSelect);
                    RaisePropertyChanged(() => IsSelectable);
                    break;

                case nameof(ItemT.IsVisible):
                    RaisePropertyChanged(() => IsVisible);
                    break;

                case nameof(ItemT.Parent):

                    // The old and new parents are notified before the relative values are
                    // recalculated, so both parents' child-selected state follows the move.
                    UpdateSelectedParent(obj.OldValue as IPlaceableItem, obj.NewValue as IPlaceableItem);
                    CalculateChildRelativeValues();

                    RaisePropertyChanged(() => Parent);
                    RaisePropertyChanged(() => SelectedParentItem);

                    break;
            }
        }

        /// <summary>
        /// Each parent is looked up among the wall's editor items by the model it wraps. A null or
        /// unmatched parent is skipped.
        /// </summary>
        private void UpdateSelectedParent(IPlaceableItem? oldParent, IPlaceableItem? newParent)
        {
            AssignedVideoWallViewModel.AllEditorItems.FirstOrDefault(s => s.Item == oldParent)?.RaisePropertyChanged(() => IsChildSelected);
            AssignedVideoWallViewModel.AllEditorItems.FirstOrDefault(s => s.Item == newParent)?.RaisePropertyChanged(() => IsChildSelected);
        }

        public bool IsVerticallyFlipped => ItemT.VFlip == VFlip.On;

        public bool IsHorizontallyFlipped => ItemT.HFlip == HFlip.On;

        [WCCommand("ManagePlaylists")]
        public async Task ManagePlaylists()
        {
            var dialog = ObjectCreator.CreateAndStart<ManagePlaylistsDialogViewModel>(DataItem as Media4KInputConnector);
            await InteractionService.ShowContentDialogAsync(dialog);

            // Runs after the dialog closes. When there is no Encoder100Service, a completed task
            // is awaited, so the command still ends without error.
            await (Encoder100Service?.StopMonitorService() ?? Task.CompletedTask);
        }


        /// <summary>
        /// Returns the input of the first child that is a label window whose input is a
        /// SourceTextLabel, or null when there is none.
        /// </summary>
        public override Label SourceTextChildLabel
        {
            get
            {
                var child = ItemT.Children.FirstOrDefault(c => c is Window { IsLabelWindow: true, Input: SourceTextLabel });
                if (child is null)
                {
                    return null;
                }
                return ((Window)child).Input as Label;
            }
        }

        /// <summary>
        /// Copies the items into a list, so the result stays the same if the editor item collection
        /// changes later.
        /// </summary>
        public IEnumerable<IPlaceableItem> AllParentableItems => AssignedVideoWallViewModel.AllEditorItems.Where(e => e.IsParentable).Select(i => i.Item).ToList();

        /// <summary>
        /// Stores a child window's position as an offset from the parent's centre, measured in
        /// fractions of the parent's size, with rotation removed. The point is first rotated by 360
        /// minus the parent's normalised rotation around the parent's centre. For example, with an
        /// unrotated parent centred at (100,100), size 200×100, and the point at (150,120),
        /// RelativeX = 50/200 = 0.25 and RelativeY = 20/100 = 0.2. All values are rounded to three
        /// decimals. Windows without a parent are left unchanged.
        /// </summary>
        protected override void CalculateChildRelativeValues()
        {
            if (Item is Window window && Item.IsChild)
            {
                var rotation = RotationHelper.NormalizeRotation(Item.Parent.CanvasRotation);
                var rotatedItemPoint = window.GetRotatedPoint(360 - rotation, Item.Parent.CanvasCenterX, Item.Parent.CanvasCenterY);
                var relX = (rotatedItemPoint.X - Item.Parent.CanvasCenterX) / Item.Parent.CanvasWidth;
                var relY = (rotatedItemPoint.Y - Item.Parent.CanvasCenterY) / Item.Parent.CanvasHeight;

                ItemT.RelativeX = Math.Round(relX, 3);
                ItemT.RelativeY = Math.Round(relY, 3);

                // The double cast prevents truncation if the canvas sizes are integers. For
                // example, a 50-wide child in a 200-wide parent gives 0.25.
                ItemT.RelativeWidth = Math.Round((double)Item.CanvasWidth / Item.Parent.CanvasWidth, 3);
                ItemT.RelativeHeight = Math.Round((double)Item.CanvasHeight / Item.Parent.CanvasHeight, 3);
            }
        }

        [WCCommand("ShowResolutionEditor")]
        public async Task ShowResolutionEditor()
        {
            // Any exception from usage reporting or from the editor is caught here, so the command
            // never throws.
            try
            {
                UsageReporting.ReportUsage("EditorItem_ShowResolutionEditor", ItemT.FullName ?? "");
                await ResolutionManagerProvider.ShowAdvancedResolutionEditor();
            }
            catch { }
        }

        [WCCommand("SelectWindowToFollow")]
        public async Task SelectWindowToFollow()
        {
            Messenger?.Publish(new RequestSelectWindowToFollowMessage(this, ItemT.Canvas, ItemT));
        }

        [WCCommand("BringToFront")]
        public async Task BringToFront()
        {
            // This item is both the sender and the target, and the message handler does the actual
            // reordering. The three commands below differ only in the action they send.
            Messenger?.Publish(new EditorItemZOrderOrderChangeMessage(this, this, ZOrderChangedAction.BringToFront));
        }

        [WCCommand("SendToBack")]
        public async Task SendToBack()
        {
            Messenger?.Publish(new EditorItemZOrderOrderChangeMessage(this, this, ZOrderChangedAction.SendToBack));
        }

        [WCCommand("BringForwards")]
        public async Task BringForwards()
        {
            Messenger?.Publish(new EditorItemZOrderOrderChangeMessage(this, this, ZOrderChangedAction.BringForwards));
        }

        [WCCommand("SendBackwards")]
        public async Task SendBackwards()
        {
            Messenger?.Publish(new EditorItemZOrderOrderChangeMessage(this, this, ZOrderChangedAction.SendBackwards));
        }

        public override PortableSize ActualSize
        {
            get
            {
                // The size is the window's adjusted resolution, given as a width and height pair.
                var adjustedResolution = ItemT.AdjustedResolution;
                return new PortableSize(adjustedResolution.Item1, adjustedResolution.Item2);
            }
        }

        public override int Rotation
        {
            // Returns 0 when no window is attached.
            get => ItemT?.Rotation ?? 0;
            set
            {
                ItemT.Rotation = value;
                // The model is updated before the message is published, so listeners read the new
                // rotation.
                Messenger.Publish(new EditorItemRotationChangedMessage(this, Item));
            }
        }

        /// <summary>
        /// True only when the input is a Media4KInputConnector whose card operating mode is
        /// Sync_1x8.
        /// </summary>
        public bool IsAvipSynchronisedOperatingMode => 
            ItemT.Input is Media4KInputConnector inp 
            && (inp.Card as Media4KInputCard).OperatingMode == MediaInputCardOperatingMode.Sync_1x8;

        private bool _playVideo;
        public bool PlayVideo { get => _playVideo;
#pragma warning disable CA1822 // Mark members as static
            set { _playVideo = value; RaisePropertyChanged(nameof(PlayVideo)); } }

        [WCCommand("ShowSourceLinkDebug")]
        public async Task ShowSourceLinkDebug()
        {
            if (ItemT?.Input is WindowSourceVideoInputConnector con)
            {
                // Shows the debug dialog only for windows whose input is a
                // WindowSourceVideoInputConnector, and passes it that connector's card.
                await InteractionService.ShowContentDialogAsync(ObjectCreator.CreateAndStart<SourceLinkDebugViewModel>(con.Card as InputCard));
            }
        }

        [WCCommand("CopyToNewWindow")]
        public void CopyToNewWindow()
        {
            // The flag tells the handler whether to copy the input map as well, and it is true in
            // the next command.
            Messenger?.Publish(new RequestCopyToNewWindowMessage(this, ItemT, false));
        }

        [WCCommand("CopyToNewWindowAndInputMap")]
        public void CopyToNewWindowAndInputMap()
        {
            Messenger?.Publish(new RequestCopyToNewWindowMessage(this, ItemT, true));
        }

        [WCCommand("MatchWindowToCropSize")]
        public async Task MatchWindowToCropSize()
        {
            Messenger?.Publish(new RequestMatchWindowToCropSizeMessage(this, ItemT));
        }

        [WCCommand("ManageInputMaps")]
        public async Task ManageInputMaps()
        {
            try
            {
                UsageReporting.ReportUsage("EditorItem_ManageInputMaps", ItemT?.FullName ?? "");
                if (DataItem is WindowSourceVideoInputConnector inputCard)
                {
                    // The dialog view model is disposed when the command leaves this block, after
                    // the dialog closes.
                    using var vm = ObjectCreator.CreateAndStart<ManageInputMapsDialogViewModel>(inputCard);
                    await InteractionService.ShowContentDialogAsync(vm);
                    return;
                }
            }
            catch
            {
            }
        }

        [WCCommand("ConvertToInputMap")]
        public async Task ConvertToInputMap()
        {
            // The selection is cleared before the window is converted, and then this item is
            // re-added as the only selection, so the selection ends holding just the converted
            // item.
            Messenger.Publish(new EditorItemSelectionChangingMessage(this, SelectionChangedAction.Clear));
            ItemT.ConvertToInputMap();
            Messenger.Publish(new EditorItemSelectionChangingMessage(this, SelectionChangedAction.Add, null, new List<EditorItemViewModel>(1) { this }));
        }

        [WCCommand("ConvertToCroppedWindow")]
        public async Task ConvertToCroppedWindow()
        {
            Messenger.Publish(new EditorItemSelectionChangingMessage(this, SelectionChangedAction.Clear));
            ItemT.ConvertToCroppedWindow();
            Messenger.Publish(new EditorItemSelectionChangingMessage(this, SelectionChangedAction.Add, null, new List<EditorItemViewModel>(1) { this }));
        }

        [WCCommand("StartCropping")]
        public void StartCropping()
        {
            // The crop handler receives this item as the window to crop, and finishing sends the
            // same item with the flag set to false.
            Messenger.Publish(new RequestEditingWindowSourceCropMessage(this, this));
        }

        [WCCommand("FinishCropping")]
        public void FinishCropping()
        {
            Messenger.Publish(new RequestFinishEditingWindowSourceCropMessage(this, this, false));
        }
    }
}
