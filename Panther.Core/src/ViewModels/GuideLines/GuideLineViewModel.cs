/*
 * Base view model for one guideline on the video wall editor, holding the GuideLine model and its
 * wall. Create must run first: it caches the wall's X and Y pixel sizes and subscribes to pixel
 * mode and wall pixel size messages. OnDisposeManaged releases those subscriptions through their
 * tokens. Drag deltas arrive through HorizontalChange and VerticalChange, which forward to virtual
 * setters that subclasses override for the axis they move. The cached pixel sizes change only when
 * the guideline accepts a pixel size message.
 */
using Panther.Core.Services;
using Panther.Core.Model;
using System;

namespace Panther.Core.ViewModels.GuideLines
{
    public class GuideLineViewModel : BaseViewModel
    {
        /// <summary>
        /// The tokens are kept so OnDisposeManaged can unsubscribe each message type.
        /// </summary>
        private MvvmCross.Plugin.Messenger.MvxSubscriptionToken _editorPixelModeChangedMessageToken;
        private MvvmCross.Plugin.Messenger.MvxSubscriptionToken _wallPixelSizeChangedMessageToken;
        private MvvmCross.Plugin.Messenger.MvxSubscriptionToken _wallPixelSizeChangingMessageToken;
        private string _lockTooltip = "Select to lock guideline";

        public string _lockedTooltip = "Guideline is locked. Cannot be edited or removed when locked.";
        /// <summary>
        /// Cached at Create and replaced only in OnWallPixelSizeChanged, so subclasses can still
        /// convert with the old size while a change is in progress.
        /// </summary>
        protected double CurrentWallXPixelSize;
        protected double CurrentWallYPixelSize;

        public void Create(GuideLine guideLine, VideoWallViewModel currentVideoWall)
        {
            GuideLine = guideLine;
            CurrentVideoWall = currentVideoWall;
            CurrentWallXPixelSize = CurrentVideoWall.WallXPixelSize;
            CurrentWallYPixelSize = CurrentVideoWall.WallYPixelSize;

            // Only the pixel mode subscription is delivered on the main thread; the size messages
            // use the default delivery.
            _editorPixelModeChangedMessageToken = Messenger.SubscribeOnMainThread<EditorPixelModeChangedMessage>(OnEditorPixelModeChanged);

            _wallPixelSizeChangedMessageToken = Messenger.Subscribe<WallPixelSizeChangedMessage>(OnWallPixelSizeChanged);

            _wallPixelSizeChangingMessageToken = Messenger.Subscribe<WallPixelSizeChangingMessage>(OnWallPixelSizeChanging);
        }

        private void OnEditorPixelModeChanged(EditorPixelModeChangedMessage obj)
        {
            // raise prop all (editor distance unknown property)
            RaiseAllPropertiesChanged();
        }

        private void OnWallPixelSizeChanged(WallPixelSizeChangedMessage obj)
        {
            // raise prop x, y (editor distance unknown property)
            if (GuideLine?.ShouldUpdateWallPixelSize(obj) == true)
            {
                CurrentWallXPixelSize = obj.XPixelSize;
                CurrentWallYPixelSize = obj.YPixelSize;

                RaiseAllPropertiesChanged();
            }
        }

        /// <summary>
        /// Does nothing in the base class; subclasses use it to keep the guideline's micron
        /// position before the cached sizes are replaced.
        /// </summary>
        protected virtual void OnWallPixelSizeChanging(WallPixelSizeChangingMessage obj)
        {
        }

        public GuideLine GuideLine { get; private set; }
        public VideoWallViewModel CurrentVideoWall { get; private set; }

        public string PositionValueFormatString => $"0 {CurrentVideoWall.DisplayUnit}";

        private bool _isDropDownOpen;

        public bool IsDropDownOpen
        {
            get => _isDropDownOpen;
            set => SetProperty(ref _isDropDownOpen, value);
        }

        /// <summary>
        /// Example: in Physical mode with a wall X pixel size of 3 the thickness is 1 * 3 = 3; in
        /// any other mode it stays 1.
        /// </summary>
        public double GuideLineThickness
        {
            get
            {
                // If pixel mode, return minimum pixel width
                // Otherwise, the thickness will either scale with zoom / dpi or not change based on the dpi
                var result = MinGuideLineThickness;

                // If wall pixel zoom then multiple by the wall pixel size
                if (CurrentVideoWall.EditorPixelMode == PixelMode.Physical)
                    result *= CurrentVideoWall.WallXPixelSize;

                return result;
            }
        }

        private double MinGuideLineThickness => 1;
        public double MaxGuideLineThickness => 30;

        private double _horizontalChange;

        public double HorizontalChange
        {
            get => _horizontalChange;
            set
            {
                // SetHorizontalChange runs on every assignment, even an equal one, so a repeated
                // delta moves the line again.
                SetProperty(ref _horizontalChange, value);
                SetHorizontalChange(value);
            }
        }

        private double _verticalChange;

        public double VerticalChange
        {
            get => _verticalChange;
            set
            {
                // As with HorizontalChange, the vertical setter forwards every assigned delta,
                // equal or not.
                SetProperty(ref _verticalChange, value);
                SetVerticalChange(value);
            }
        }

        public bool IsLocked
        {
            // State lives on the model, so LockTooltip must be re-raised alongside it.
            get => GuideLine.IsLocked;
            set
            {
                GuideLine.IsLocked = value;
                RaisePropertyChanged();
                RaisePropertyChanged(nameof(LockTooltip));
            }
        }

        public string LockTooltip => IsLocked ? _lockedTooltip : _lockTooltip;

        /// <summary>
        /// Converts the model's line length using the wall's live X pixel size, not the cached one.
        /// </summary>
        public double EditorDistance => Application.CanvasPointsToWallPixels(GuideLine.LineLength, CurrentVideoWall.WallXPixelSize);
        public LineOrientation LineOrientation => GuideLine.LineOrientation;

        public virtual int StartPositionX { get; set; }
        public virtual int StartPositionY { get; set; }

        [WCCommand]
        public void ShowOptions()
        {
            IsDropDownOpen = !IsDropDownOpen;
        }

        [WCCommand]
        public void RemoveGuideLine()
        {
            // Only publishes the request; the actual removal is left to whichever subscriber
            // handles GuideLineRemovedMessage.
            Messenger?.Publish(new GuideLineRemovedMessage(this, GuideLine));
        }

        public virtual void SetHorizontalChange(double change)
        {
        }

        public virtual void SetVerticalChange(double change)
        {
        }

        protected override void OnDisposeManaged()
        {
            base.OnDisposeManaged();

            // Each message type subscribed in Create is released here.
            Messenger?.UnsubscribeGuarded(ref _editorPixelModeChangedMessageToken);
            Messenger?.UnsubscribeGuarded(ref _wallPixelSizeChangedMessageToken);
            Messenger?.UnsubscribeGuarded(ref _wallPixelSizeChangingMessageToken);
        }
    }
}
