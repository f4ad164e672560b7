/*
 * Returns audio input view models for a given canvas, and has a CleanUp call.
 */
using Panther.Core.Model;
using Panther.Core.ViewModels.Audio;
using System.Collections.Generic;

namespace Panther.Core.Services
{
    public interface IAudioProvider
    {
        void CleanUp();
        IEnumerable<AudioInputViewModel> GetAudioInputViewModelSourcesFor(Canvas canvas);
    }
}
