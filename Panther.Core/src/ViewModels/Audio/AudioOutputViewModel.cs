/*
 * Wraps one audio output connector so it can be listed and selected in the audio properties view.
 */
using Panther.Core.Configurations;
using Panther.Core.Model;
using Panther.Core.ViewModels;
using Panther.Core.MVVM;

namespace Panther.Core.ViewModels.Audio
{
    public class AudioOutputViewModel : BaseViewModel
    {
        public AudioOutputConnector Channel { get; set; }
    }
}
