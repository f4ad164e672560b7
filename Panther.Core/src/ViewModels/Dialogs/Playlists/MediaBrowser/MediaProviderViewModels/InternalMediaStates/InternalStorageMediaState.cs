/*
 * Internal storage media loading state: idle, loading or loaded.
 */
namespace Panther.Core.ViewModels.Dialogs.Playlists.MediaBrowser.MediaProviderViewModels.InternalMediaStates
{
    public enum InternalStorageMediaState
    {
        Idle,
        Loading,
        Loaded
    }
}
