/*
 * Save queue as playlist results: save or cancel, save first.
 */
namespace Panther.Core.ViewModels.Dialogs
{
    public enum SaveQueueAsPlaylistDialogButtons
    {
		Save,		
		Cancel,
    }
}
