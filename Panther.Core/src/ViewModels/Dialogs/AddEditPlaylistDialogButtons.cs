/*
 * Result buttons of the playlist add/edit dialog; Accepted is zero.
 */
namespace Panther.Core.ViewModels.Dialogs
{
    public enum AddEditPlaylistDialogButtons
    {
		Accepted,		
		Cancel,
    }
}
