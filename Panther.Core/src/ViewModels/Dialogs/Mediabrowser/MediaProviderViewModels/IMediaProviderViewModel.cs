/*
 * Page view model that exposes a content provider and must be disposed.
 */
using System;

using Panther.Core.Devices.Playlists.ContentProviders;

namespace Panther.Core.ViewModels.Dialogs.Mediabrowser.MediaProviderViewModels
{
    public interface IMediaProviderViewModel : IMvxPageViewModel, IDisposable
    {
        ContentProviderBase Provider { get; }
    }
}
