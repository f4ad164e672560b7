/*
 * USB media loading state: idle, loading or loaded.
 */
namespace Panther.Core.ViewModels.Dialogs.Playlists.MediaBrowser.MediaProviderViewModels.USBMediaStates
{
    public enum USBMediaState
    {
        Idle,
        Loading,
        Loaded
    }
}
