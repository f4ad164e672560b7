/*
 * The playlist manager dialog has a single result, Close.
 */
namespace Panther.Core.ViewModels.Dialogs
{
    public enum ManagePlaylistDialogButtons
    {
		Close,		
    }
}
