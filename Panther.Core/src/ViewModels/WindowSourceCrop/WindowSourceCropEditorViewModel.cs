/*
 * Runs a source-crop editing mode for one canvas of the video wall, driven by messages and
 * commands. Start listens only for requests to begin or finish editing. StartEditing switches the
 * edit mode, subscribes to selection, property-change, copy and match-to-crop messages, disables
 * displays, forces canvas pixel mode and restricts undo. FinishEditing drops those subscriptions,
 * restores displays, pixel mode, undo and normal mode, and then publishes the finish message. The
 * window being edited enters crop mode with rotation zeroed and aspect lock off, and both values
 * are restored when the selection moves or editing ends.
 */
using MvvmCross.Plugin.Messenger;
using Panther.Core.MVVM;
using System;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;

namespace Panther.Core.ViewModels.WindowSourceCrop
{
    public class WindowSourceCropEditorViewModel : BasePageViewModel
    {
        MvxSubscriptionToken _requestEditingWindowSourceCropMessageToken;
        MvxSubscriptionToken _requestFinishEditingWindowSourceCropMessageToken;

        MvxSubscriptionToken _editorItemSelectionChangedMessageToken;
        MvxSubscriptionToken _propertyChangedMessageToken;
        MvxSubscriptionToken _requestCopyToNewWindowToken;
        MvxSubscriptionToken _requestMatchWindowToCropSizeToken;

        bool _isEditing;
        WindowEditorItemViewModel _editingItem;

        public Model.Canvas Canvas { get; set; }
        public VideoWallViewModel VideoWallViewModel { get; set; }

        public ViewModels.Editor.EditorContext.EditorContext EditorContext { get; set; }

        //
        // IsEditingAction
        // Display as button check
        //
        public bool IsEditingAction { get { return IsEditing; } set { if (value == true) StartEditing(); else FinishEditing(); } }

        //
        // Standard bool
        //
        public bool IsEditing { get { return _isEditing; } set { if (this.SetProperty(ref _isEditing, value)) { this.RaisePropertyChanged(nameof(IsEditingAction)); } } }

        public WindowEditorItemViewModel EditingItem { get { return _editingItem; } set { this.SetProperty(ref _editingItem, value); } }

        public Services.PixelMode CurrentEditorPixelMode { get; private set; }
        /// <summary>
        /// Rotation and aspect-lock setting of the edited window, saved when it becomes the editing
        /// item and written back when it stops being one. CurrentEditorPixelMode is saved and
        /// restored in the same way by StartEditing and FinishEditing.
        /// </summary>
        public int CurrentRotation { get; private set; }
        public bool CurrentMaintainAspectRatio { get; private set; }

        public override void Start()
        {
            _requestEditingWindowSourceCropMessageToken = Messenger.SubscribeOnMainThread<RequestEditingWindowSourceCropMessage>(OnRequestEditing);
            _requestFinishEditingWindowSourceCropMessageToken = Messenger.SubscribeOnMainThread<RequestFinishEditingWindowSourceCropMessage>(OnRequestFinishEditing);
        }

        void OnRequestCopyToNewWindow(RequestCopyToNewWindowMessage message)
        {
            // Only windows on this editor's canvas are handled; a null message or window fails
            // this check when Canvas is set.
            var validEditing = (message?.Item?.Canvas == Canvas);

            if (validEditing == false)
                return;

            // Everything from here to EndBatchUpdates is grouped into one batch on the
            // configuration.
            Canvas.Configuration.BeginBatchUpdates();

            var item = message.Item;
            // A free window is taken from the configuration, reset to defaults and marked changed.
            // Its placement, pixel sizes and crop values are then copied from the source window.
            var newWindow = Canvas.Configuration.NextFreeWindowFor<Model.Window>(Canvas);

            newWindow.RevertToDefaults();
            // force change state
            newWindow.ForceHasChanges();

            newWindow.IsSourceCropping = item.IsSourceCropping;

            var inputMap = item.Input as Model.InputMap;
            // The connector is the input map's connector when the source window shows an input
            // map; otherwise it is the source input itself as a window-source connector. With
            // AsInputMap, the copy takes that connector's first free input map, which is null if
            // none is free.
            var windowInput = inputMap != null ? inputMap.InputConnector : item.Input as Model.WindowSourceVideoInputConnector;
            if (message.AsInputMap)
                newWindow.Input = windowInput.InputMaps.FirstOrDefault(m => m.IsFree);
            else
                newWindow.Input = windowInput;

            newWindow.Canvas = item.Canvas;
            newWindow.CanvasCenterX = item.CanvasCenterX;
            newWindow.CanvasCenterY = item.CanvasCenterY;
            newWindow.CanvasWidth = item.CanvasWidth;
            newWindow.Height = item.Height;

            newWindow.WallXPixelSize = item.WallXPixelSize;
            newWindow.WallYPixelSize = item.WallYPixelSize;
            newWindow.PhysicalXPixelSize = item.PhysicalXPixelSize;
            newWindow.PhysicalYPixelSize = item.PhysicalYPixelSize;

            newWindow.CanvasAspectRatio = item.CanvasAspectRatio;
            newWindow.Source_CropScaleX = item.Source_CropScaleX;
            newWindow.Source_CropScaleY = item.Source_CropScaleY;

            newWindow.ActualSourceCropLeft = item.ActualSourceCropLeft;
            newWindow.ActualSourceCropTop = item.ActualSourceCropTop;
            newWindow.ActualSourceCropRight = item.ActualSourceCropRight;
            newWindow.ActualSourceCropBottom = item.ActualSourceCropBottom;
            newWindow.Source_CropScaleX = item.Source_CropScaleX;
            newWindow.Source_CropScaleY = item.Source_CropScaleY;

            newWindow.Source_Crop_SourceLeft = item.Source_Crop_SourceLeft;
            newWindow.Source_Crop_SourceTop = item.Source_Crop_SourceTop;
            newWindow.Source_Crop_SourceRight = item.Source_Crop_SourceRight;
            newWindow.Source_Crop_SourceBottom = item.Source_Crop_SourceBottom;

            // The copy goes on top: with 3 windows listed, it gets Zorder 3, the count before it
            // is appended.
            newWindow.Zorder = Canvas.WindowList.Count;

            Canvas.WindowList.Add(newWindow);

            VideoWallViewModel.UpdateShowVideoState(VideoWallViewModel.IsShowVideo);
            VideoWallViewModel.RaisePropertyChanged(nameof(VideoWallViewModel.Inputs));

            // The selection is cleared and then set to the new window's editor item. First
            // requires that item to exist in AllEditorItems by this point.
            Messenger.Publish(new EditorItemSelectionChangingMessage(this, SelectionChangedAction.Clear));

            var newVm = VideoWallViewModel.AllEditorItems.First(vm => vm.Item == newWindow);
            Messenger.Publish(new EditorItemSelectionChangingMessage(this, SelectionChangedAction.Add, null, [newVm]));

            Canvas.Configuration.EndBatchUpdates();
        }

        void OnRequestMatchWindowToCropSize(RequestMatchWindowToCropSizeMessage message)
        {
            var validEditing = (message?.Item?.Canvas == Canvas);

            if (validEditing == false)
                return;

            Canvas.Configuration.BeginBatchUpdates();

            // The selection is cleared here and set back to the same window after it is resized.
            Messenger.Publish(new EditorItemSelectionChangingMessage(this, SelectionChangedAction.Clear));

            var item = message.Item;

            // The window takes its crop's size, so a 1920x1080 window over a 960x540 crop becomes
            // 960x540, and its aspect ratio is captured again from the new size.
            item.Width = item.Source_CropWidth;
            item.Height = item.Source_CropHeight;
            item.CaptureAspectRatio();

            var newVm = VideoWallViewModel.AllEditorItems.First(vm => vm.Item == item);
            Messenger.Publish(new EditorItemSelectionChangingMessage(this, SelectionChangedAction.Add, null, [newVm]));

            Canvas.Configuration.EndBatchUpdates();
        }

        void DoPropertyChangedMessage(PropertyChangedMessage message)
        {
            // Only changes from the window being edited count, and only a move or resize
            // recomputes the crop from the window intersection and recaptures the aspect ratio.
            // This handler is subscribed with Subscribe, not SubscribeOnMainThread, so it runs on
            // the publisher's thread.
            if (message.Sender == EditingItem?.ItemT)
            {
                var window = EditingItem.ItemT;

                switch (message.PropertyName)
                {
                    case nameof(Model.Window.Width):
                    case nameof(Model.Window.Height):
                    case nameof(Model.Window.CenterX):
                    case nameof(Model.Window.CenterY):

                        window.CalculateCropFromWindowIntersection();
                        window.CaptureAspectRatio();

                        break;
                }
            }
        }

        void OnEditorItemSelectionChanged(EditorItemSelectionChangedMessage message)
        {
            var newEditingItem = VideoWallViewModel.SelectedItem as WindowEditorItemViewModel;

            // The window losing the edit gets back the aspect setting and rotation saved when it
            // was picked, and it leaves crop mode.
            if (EditingItem != null)
            {
                EditingItem.MaintainAspectRatio = CurrentMaintainAspectRatio;
                EditingItem.ItemT.RotateDegNoTracking = CurrentRotation;
                EditingItem.IsEditing = false;
                EditingItem.ItemT.IsSourceCropping = false;
                Canvas.ShouldSnapToWindowSourceCrops = false;
            }

            EditingItem = newEditingItem;

            if (newEditingItem != null)
            {
                // The crop scale is computed first. Aspect lock and rotation are then saved and
                // cleared, and they are restored by the branch above or by FinishEditing.
                EditingItem.ItemT.CalculateSourceCropScale();

                CurrentMaintainAspectRatio = EditingItem.MaintainAspectRatio;
                EditingItem.MaintainAspectRatio = false;

                CurrentRotation = EditingItem.Rotation;
                EditingItem.ItemT.RotateDegNoTracking = 0;

                EditingItem.ItemT.IsSourceCropping = true;
                Canvas.ShouldSnapToWindowSourceCrops = true;

                EditingItem.IsEditing = true;
            }

            // Item rotation is turned off in the editor while a window is being edited.
            EditorContext.FeatureManager.SetIsEnabled(ViewModels.Editor.EditorContext.AllowItemRotationFeature.ID, !EditingItem?.IsEditing);
        }

        protected override void OnNavigatingFrom()
        {
            // The third argument sets SkipChangesCheck. Because this editor is the sender,
            // OnRequestFinishEditing accepts the request whatever canvas the item is on.
            if (IsEditing)
                Messenger.Publish(new RequestFinishEditingWindowSourceCropMessage(this, EditingItem, true));
            base.OnNavigatingFrom();
        }

        protected override void OnDisposeManaged()
        {
            // Editing is finished first, so item state and edit mode are restored before the
            // remaining subscriptions are dropped; FinishEditing returns at once when not editing.
            FinishEditing();
            Messenger.UnsubscribeGuarded(ref _requestEditingWindowSourceCropMessageToken);
            Messenger.UnsubscribeGuarded(ref _requestFinishEditingWindowSourceCropMessageToken);
            Messenger.UnsubscribeGuarded(ref _requestMatchWindowToCropSizeToken);
        }

        async void OnRequestEditing(RequestEditingWindowSourceCropMessage obj)
        {
            if (obj.WindowEditorItemViewModel.ItemT.Canvas != Canvas)
                return;

            StartEditing();
        }

        [WCCommand("StartEditing")]
        public void StartEditing()
        {
            // Enters crop mode, then adds the four subscriptions needed only while editing;
            // FinishEditing removes each of them.
            EditorContext.ChangeEditMode(ViewModels.Editor.EditorContext.WindowSourceCropMode.ID);

            IsEditing = true;

            _editorItemSelectionChangedMessageToken = Messenger.SubscribeOnMainThread<EditorItemSelectionChangedMessage>(OnEditorItemSelectionChanged);
            _propertyChangedMessageToken = Messenger.Subscribe<PropertyChangedMessage>(DoPropertyChangedMessage);
            _requestCopyToNewWindowToken = Messenger.SubscribeOnMainThread<RequestCopyToNewWindowMessage>(OnRequestCopyToNewWindow);
            _requestMatchWindowToCropSizeToken = Messenger.SubscribeOnMainThread<RequestMatchWindowToCropSizeMessage>(OnRequestMatchWindowToCropSize);

            // Runs after the selection subscription, so the handler sees the window that is
            // selected again.
            UpdateSelection();

            VideoWallViewModel.ShowPresetPanel = false;

            VideoWallViewModel.SetDisplaysIsEnabled(false);

            // The current pixel mode is saved before Canvas mode is forced.
            CurrentEditorPixelMode = VideoWallViewModel.EditorPixelMode;
            VideoWallViewModel.EditorPixelMode = Services.PixelMode.Canvas;

            // Restricted here and released in FinishEditing, so each start is paired with one
            // finish.
            EditorContext.Configuration.Undo.RestrictLowerRevision();

            // EditingItem is null here if no window item has been picked up as the editing item.
            Messenger.Publish(new EditingWindowSourceCropMessage(this, EditingItem));
        }

        private void UpdateSelection()
        {
            // Only the first selected window item is kept; every other selected item is dropped
            // from the selection.
            var oldSelectedItem = VideoWallViewModel.SelectedItems.OfType<WindowEditorItemViewModel>().FirstOrDefault();

            Messenger.Publish(new EditorItemSelectionChangingMessage(this, SelectionChangedAction.Clear));
            if (oldSelectedItem != null)
                Messenger.Publish(new EditorItemSelectionChangingMessage(this, SelectionChangedAction.Add, null, [oldSelectedItem]));
        }

        void OnRequestFinishEditing(RequestFinishEditingWindowSourceCropMessage obj)
        {
            // Requests from this editor itself are always accepted; others are accepted only when
            // their window is on this canvas. A null item counts as another canvas while Canvas is
            // set.
            if (obj.Sender != this && obj.WindowEditorItemViewModel?.ItemT.Canvas != Canvas)
                return;

            FinishEditing();
        }

        void FinishEditing()
        {
            // Returns at once when not editing, so a repeated finish does nothing.
            if (IsEditing == false)
                return;

            Messenger.UnsubscribeGuarded(ref _editorItemSelectionChangedMessageToken);
            Messenger.UnsubscribeGuarded(ref _propertyChangedMessageToken);
            Messenger.UnsubscribeGuarded(ref _requestCopyToNewWindowToken);
            Messenger.UnsubscribeGuarded(ref _requestMatchWindowToCropSizeToken);

            // Built before EditingItem is cleared, so the message still names the item that was
            // edited.
            var res = new FinishEditingWindowSourceCropMessage(this, EditingItem);

            if (EditingItem != null)
            {
                EditingItem.MaintainAspectRatio = CurrentMaintainAspectRatio;
                EditingItem.ItemT.RotateDegNoTracking = CurrentRotation;
                EditingItem.IsEditing = false;
                EditingItem.ItemT.IsSourceCropping = false;
                EditingItem = null;
            }

            IsEditing = false;

            VideoWallViewModel.SetDisplaysIsEnabled(true);
            VideoWallViewModel.EditorPixelMode = CurrentEditorPixelMode;

            // Undo release and the return to normal mode mirror StartEditing. The message is
            // published last, after all state has been restored.
            EditorContext.Configuration.Undo.ReleaseLowerRevision();

            EditorContext.ChangeEditMode(ViewModels.Editor.EditorContext.NormalMode.ID);

            Messenger.Publish(res);
        }

        [WCCommand("Close")]
        public async Task CloseAsync()
        {
            UsageReporting.ReportUsage("WindowSourceCropEditorViewModel_Close", "");

            IsEditingAction = false;
        }

        [WCCommand("MatchResolutionSize")]
        public void MatchResolutionSize()
        {
            ResetCrop();
            VideoWallViewModel.MatchResolutionSize();
        }

        [WCCommand("ResetCrop")]
        public void ResetCrop()
        {
            // EditingItem must be set before this is called.
            var window = EditingItem.ItemT;

            // With a crop of at least 1x1, the window is first centred on the crop's source
            // rectangle; for example, left 100 and right 500 give CenterX 300. It then takes the
            // input's actual resolution as its size, and every crop inset is set to zero.
            if (window.Source_CropWidth >= 1 && window.Source_CropHeight >= 1)
            {
                var centerX = (window.Source_Crop_SourceLeft + window.Source_Crop_SourceRight) / 2;
                var centerY = (window.Source_Crop_SourceTop + window.Source_Crop_SourceBottom) / 2;

                window.CenterX = centerX;
                window.CenterY = centerY;
            }

            window.Width    = window.Input.ActualResolution.Item1;
            window.Height   = window.Input.ActualResolution.Item2;

            window.SourceCropLeft   = 0;
            window.SourceCropTop    = 0;
            window.SourceCropRight  = 0;
            window.SourceCropBottom = 0;

            // The crop scale is recomputed from the reset values.
            EditingItem.ItemT.CalculateSourceCropScale();
        }


        [WCCommand("MatchWindowToCropSize")]
        public void MatchWindowToCropSize()
        {
            // Runs the same wall resize as MatchResolutionSize, but without resetting the crop
            // first.
            VideoWallViewModel.MatchResolutionSize();
        }
    }
}
