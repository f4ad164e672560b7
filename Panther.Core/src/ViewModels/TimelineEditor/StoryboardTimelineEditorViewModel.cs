/*
 * Lets the user pick a storyboard and, while recording is on, turns edits to window properties
 * into keyframes. The editor mirrors the configuration's storyboard list as started
 * StoryboardViewModel instances and listens on the main thread for property-change messages. Each
 * change that passes its checks becomes a keyframe at the selected storyboard's current clock
 * time. StoryboardViewModel plays its storyboard through the preset manager and removes the
 * selected keyframe from the selected animation.
 */
using MvvmCross.Commands;
using MvvmCross.IoC;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Messaging;
using Panther.Core.MVVM;
using Panther.Core.Model;
using Panther.Core.Providers;
using Panther.Core.Services;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Panther.Core.ViewModels.TimelineEditor
{
    public class StoryboardTimelineEditorViewModel : BaseViewModel
    {
        ObservableViewModelCollection<StoryboardViewModel, Storyboard> _storyboardViewModels;
        StoryboardViewModel _selectedItem;
        Canvas _canvas;

        MvxSubscriptionToken _propertyChangedMessageToken;

        public ObservableViewModelCollection<StoryboardViewModel, Storyboard> StoryboardViewModels { get { return _storyboardViewModels; } set { _storyboardViewModels = value; RaisePropertyChanged(nameof(StoryboardViewModels)); } }

        /// <summary>
        /// Selecting a storyboard sets the configuration's operation to BaseValue, then to
        /// AnimationValue, and then evaluates the storyboard. The operation therefore ends as
        /// AnimationValue, which DoPropertyChangedMessage requires before it records anything.
        /// </summary>
        public StoryboardViewModel SelectedItem { get { return _selectedItem; } set { _selectedItem = value; if (SelectedItem != null) { ConfigurationService.Configuration.Operation = Model.Operation.BaseValue; ConfigurationService.Configuration.Operation = Model.Operation.AnimationValue; SelectedItem.Storyboard.Evaluate(); } ; RaisePropertyChanged(nameof(SelectedItem)); } }

        public Canvas Canvas { get { return _canvas; } set { _canvas = value; RaisePropertyChanged(nameof(Canvas)); } }

        public override void Start()
        {
            // The factory reads Canvas when it runs, so each storyboard is given whatever Canvas
            // this editor holds at that moment.
            StoryboardViewModels = new ObservableViewModelCollection<StoryboardViewModel, Storyboard>(ConfigurationService.Configuration.Storyboards, s => { s.Canvas = Canvas; return ObjectCreator.CreateAndStart<StoryboardViewModel>(new { Storyboard = s }); });

            _propertyChangedMessageToken = Messenger?.SubscribeOnMainThread<PropertyChangedMessage>(DoPropertyChangedMessage);
        }

        protected override void OnDisposeManaged()
        {
            Messenger?.UnsubscribeGuarded(ref _propertyChangedMessageToken);

            StoryboardViewModels.Dispose();
            StoryboardViewModels = null;
        }

        void DoPropertyChangedMessage(PropertyChangedMessage obj)
        {
            // A keyframe is added only when a storyboard is selected, the change does not come
            // from animation, recording is on, the sender is a Window and the operation is
            // AnimationValue. Every other message is ignored.
            if (SelectedItem == null)
                return;
            if (obj.IsAnimating)
                return;

            if (ConfigurationService.Configuration.IsRecording == false)
                return;

            if ((obj.Sender is Window) == false)
                return;

            // create keyframe command
            var storyboard = SelectedItem.Storyboard;

            if (ConfigurationService.Configuration.Operation == Operation.AnimationValue)
            {
                var keyframe = new Keyframe();
                keyframe.TargetObject = obj.Sender;
                keyframe.TargetProperty = obj.PropertyName;
                // The property's KeyFrameType attribute sets the interpolation type, and
                // properties without the attribute fall back to Linear.
                var attribute = Helpers.Reflected.PropertyAttribute<KeyFrameTypeAttribute>(keyframe.TargetObject, obj.PropertyName);
                if (attribute != null)
                {
                    keyframe.KeyFrameType = attribute.KeyFrameType;
                }
                else
                    keyframe.KeyFrameType = KeyFrameType.Linear;
                // The value is stored as text, so a Width change to 640 is kept as "640", and it
                // is keyed at the storyboard clock's current time.
                keyframe.Value = obj.NewValue.ToString();
                keyframe.KeyTime = storyboard.Clock.CurrentTime;
                storyboard.Animations.Add(keyframe);
            }
        }
    }

    public class StoryboardViewModel : BaseViewModel
    {
        [MvxInject]
        public IPresetManagerProvider PresetManagerService { get; set; }

        public Model.Storyboard Storyboard { get; set; }

        public override void Start()
        {
        }

        [WCCommand("Play")]
        public async Task Play()
        {
            // IsBusy is cleared even if TakeStoryboardAsync throws.
            Messenger?.Publish(new IsBusyChangedMesssage(this, true));
            try
            {
                await PresetManagerService.TakeStoryboardAsync(Storyboard);
            }
            finally
            {
                Messenger?.Publish(new IsBusyChangedMesssage(this, false));
            }
        }

        [WCCommand("RemoveKeyFrame")]
        public void RemoveKeyFrame()
        {
            // Does nothing unless both a keyframe animation and a keyframe are selected.
            if (Storyboard.SelectedKeyframeAnimation != null && Storyboard.SelectedKeyFrame != null)
                Storyboard.SelectedKeyframeAnimation.Keyframes.Remove(Storyboard.SelectedKeyFrame);
        }
    }
}
