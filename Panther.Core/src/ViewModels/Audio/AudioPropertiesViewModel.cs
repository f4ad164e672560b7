/*
 * Lists the system's S/PDIF audio outputs and exposes a cut-to-black switch for the one that is
 * selected. Start wraps each S/PDIF connector from the configuration in a started view model and
 * selects the first. IsCutToBlack then reads and writes that connector's AudioMute, mapping true
 * to On and false to Off. The two support flags are read directly from the configuration's system
 * settings.
 */
using Panther.Core.Configurations;
using Panther.Core.Model;
using Panther.Core.Providers;
using Panther.Core.ViewModels;
using Panther.Core.MVVM;
using System.Linq;

namespace Panther.Core.ViewModels.Audio
{
    public class AudioPropertiesViewModel : BaseViewModel
    {
        private ObservableNotifiableCollection<AudioOutputViewModel> _audioOutputViewModels = new ObservableNotifiableCollection<AudioOutputViewModel>();
        public ObservableNotifiableCollection<AudioOutputViewModel> AudioOutputViewModels 
        {
            get => _audioOutputViewModels;
            set
            {
                _audioOutputViewModels = value;
                RaisePropertyChanged(nameof(AudioOutputViewModels));
            }
        }

        AudioOutputViewModel _selectedItem;
        public AudioOutputViewModel SelectedItem
        {
            get => _selectedItem;
            set
            {
                _selectedItem = value;
                RaisePropertyChanged(nameof(SelectedItem));
            }
        }

        public bool SupportsAudioTab => ConfigurationService.Configuration.SystemSettings.SupportsAudioTab;
        public bool SupportsAudio => ConfigurationService.Configuration.SystemSettings.SupportsAudio;

        public override void Start()
        {
            // OfType keeps only S/PDIF connectors, so other kinds of audio output are skipped.
            foreach (SPDIFOutputConnector spdifOutputConnector in ConfigurationService.Configuration.AllAudioOutputs.OfType<SPDIFOutputConnector>())
            {
                var audioOutputViewModel = ObjectCreator.CreateAndStart<AudioOutputViewModel>(new { Channel = spdifOutputConnector });
                AudioOutputViewModels.Add(audioOutputViewModel);
            }

            // This is null when there are no S/PDIF outputs, and IsCutToBlack then reads as false.
            SelectedItem = AudioOutputViewModels.FirstOrDefault();
        }

        protected override void OnDisposeManaged()
        {
            // The list is emptied before it is dropped, so anything bound to the collection sees
            // it cleared.
            AudioOutputViewModels.Clear();
            AudioOutputViewModels = null;
        }


        public bool IsCutToBlack
        {
            get => SelectedItem?.Channel.AudioMute == AudioMute.On;
            // With nothing selected, setting this has no effect.
            set { if (SelectedItem != null) SelectedItem.Channel.AudioMute = value ? AudioMute.On : AudioMute.Off; }
        }
    }
}
