/*
 * Delete-all confirmation dialog results: accepted or cancel, accepted being zero.
 */
namespace Panther.Core.ViewModels.Dialogs
{
	public enum DeleteAllItemsDialogButtons
    {
		Accepted,		
		Cancel,
    }
}
