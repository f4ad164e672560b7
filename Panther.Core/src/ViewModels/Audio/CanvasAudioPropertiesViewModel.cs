/*
 * Drives a canvas's audio panel: the list of selectable audio inputs, the chosen one, and a label
 * naming where the audio goes. Start fills the list from the audio provider, picks the entry whose
 * Selected matches the canvas, and subscribes on the main thread to property-change messages.
 * Depending on the sender and property, those messages refresh the label, rebuild the list, or
 * only re-pick the selection. A user choice goes through SelectedItem, which applies the entry.
 * Refreshes from the canvas set the field directly, so they never send a request.
 */
using Panther.Core.Configurations;
using Panther.Core.Model;
using Panther.Core.ViewModels;
using Panther.Core.MVVM;
using System.Collections.Generic;
using System.Linq;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Services;

namespace Panther.Core.ViewModels.Audio
{
    public class CanvasAudioPropertiesViewModel : BaseViewModel
    {
        [MvvmCross.IoC.MvxInject] public IAudioProvider AudioProvider { get; set; }

        public Canvas Canvas { get; set; }
        public ObservableNotifiableCollection<AudioInputViewModel> AudioInputViewModels { get; set; } = new ObservableNotifiableCollection<AudioInputViewModel>();

        private AudioInputViewModel _selectedItem;
        private MvxSubscriptionToken _propertyChangedMessageToken;

        public AudioInputViewModel SelectedItem
        {
            get => _selectedItem;
            set
            {
                // Rejects null, entries built for another canvas, and the item already chosen, so
                // Apply runs only for a real change on this canvas.
                if (value == null)
                    return;

                if (value.Canvas != Canvas)
                    return;

                if (_selectedItem == value)
                    return;

                _selectedItem = value;
                value?.Apply();
                RaisePropertyChanged(nameof(SelectedItem));
            }
        }

        public bool SupportsAudio => ConfigurationService.Configuration.SystemSettings.SupportsAudio;
        public bool SupportsAudioBar => ConfigurationService.Configuration.SystemSettings.SupportsAudioBar;
        public string InputLabel => "";

        public string OutputsLabel
        {
            get
            {
                // Example: with an audio-enabled video output on this canvas and enabled audio
                // outputs aliased A and B, the label is "Outputs, A,B". Without the video output
                // it is "A,B", and with neither it is empty.
                bool hasVideoOutputs = Canvas.Configuration.AllVideoOutputs.Any(o => o.Layout.Canvas == Canvas && o.AudioEnable == AudioEnable.On);
                var outputs = Canvas.Configuration.AllAudioOutputs.Where(o => o.Layout == Canvas.Number && o.AudioEnable == AudioEnable.On).Select(o => o.Alias);
                return (hasVideoOutputs? "Outputs": "") + ((hasVideoOutputs && outputs.Any())? ", ":"")+string.Join(",",outputs);
            }
        }

        public override void Start()
        {
            PopulateSources();
            _propertyChangedMessageToken = Messenger.SubscribeOnMainThread<PropertyChangedMessage>(DoPropertyChangedMessage);
        }

        private void PopulateSources()
        {
            AudioInputViewModels.Clear();
            AudioInputViewModels.AddRange(AudioProvider?.GetAudioInputViewModelSourcesFor(Canvas));
            UpdateSelectedItem();
        }

        private void UpdateSelectedItem()
        {
            // Sets the field rather than the property, so Apply and its messenger request are
            // skipped. The selection is null when no entry matches.
            _selectedItem = AudioInputViewModels.FirstOrDefault(a => a.Selected());
            RaisePropertyChanged(nameof(SelectedItem));
        }

        private void DoPropertyChangedMessage(PropertyChangedMessage obj)
        {
            // Messages whose sender is not a device model of this canvas's configuration are
            // ignored.
            if ((obj.Sender as DeviceModel)?.Configuration != Canvas.Configuration)
                return;
            // While the configuration closes its collections are cleared and its cards drop their
            // connectors, so nothing is rebuilt from it.
            if (Canvas.IsClosing || Canvas.IsClosed)
                return;
            // Layout and output audio-enable changes only alter where audio goes, so only the
            // label is refreshed.
            if (obj.Sender is IViewport && obj.PropertyName=="Layout")
            {
                RaisePropertyChanged(nameof(OutputsLabel));
                return;
            }

            if(obj.Sender is IAudioOutputConnector && obj.PropertyName == "AudioEnable")
            {
                RaisePropertyChanged(nameof(OutputsLabel));
                return;
            }

            // An input being enabled or disabled, or a window moving between canvases, changes
            // which entries exist, so the list is rebuilt and the selection is re-picked.
            if(obj.Sender is IAudioInputConnector && obj.PropertyName =="AudioEnable")
            {
                PopulateSources();
                return;
            }

            if(obj.Sender is Window && obj.PropertyName == "Canvas")
            {
                PopulateSources();
                return;
            }

            if (obj.Sender == Canvas)
            {
                switch (obj.PropertyName)
                {
                    // Changes to the canvas's own audio settings keep the entries and only re-pick
                    // the selected one.
                    case "AudioSource":
                    case "AudioFollowWindow":
                    case "AudioMode":
                        {
                            UpdateSelectedItem();
                        }
                        break;
                }
                return;
            }
        }

        protected override void OnDisposeManaged()
        {
            // Unsubscribes first so that no message handler runs against the list after it is set
            // to null.
            Messenger?.UnsubscribeGuarded(ref _propertyChangedMessageToken);
            AudioInputViewModels.Clear();
            AudioInputViewModels = null;
            _selectedItem = null;
        }
    }
}
