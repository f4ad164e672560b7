/*
 * State entered once a folder's items are fully listed; loading another folder or cancelling uses
 * the base behaviour.
 */
namespace Panther.Core.ViewModels.Dialogs.Playlists.MediaBrowser.MediaProviderViewModels.USBMediaStates
{
    public class USBMediaLoadedState : USBMediaStateBase
    {
        public override USBMediaState USBMediaState { get; } = USBMediaState.Loaded;

        public USBMediaLoadedState(USBMediaStateBase state) : base(state.USBMediaContext)
        {

        }
    }
}
