/*
 * A provider view model with a fixed display name. Its parameterless Create does nothing, and the
 * inherited Create(provider) still sets Provider.
 */
using Panther.Core.Devices.Playlists.ContentProviders;

namespace Panther.Core.ViewModels.Dialogs.Mediabrowser.MediaProviderViewModels
{
    public class NetworkStorageMediaProviderViewModel : MediaProviderViewModelBase<ContentProviderBase>
    {
        public string ProviderName
        {
            get { return "Network Storage"; }
        }
        public void Create()
        {
        }
    }
}
