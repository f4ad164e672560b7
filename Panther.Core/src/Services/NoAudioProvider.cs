/*
 * Implements IAudioProvider with no audio: CleanUp does nothing, and the audio input query yields
 * an empty sequence for any canvas, including null.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Panther.Core.MVVM;
using Panther.Core.ViewModels.Audio;

namespace Panther.Core.Services
{
    public class NoAudioProvider : ObservableObject, IAudioProvider
    {
        public void CleanUp()
        {
        }

        public IEnumerable<AudioInputViewModel> GetAudioInputViewModelSourcesFor(Model.Canvas canvas)
        {
            yield break;
        }
    }
}
