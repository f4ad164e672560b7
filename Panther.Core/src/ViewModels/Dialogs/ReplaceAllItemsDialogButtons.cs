/*
 * Replace-all confirmation results: accepted or cancel, accepted being zero.
 */
namespace Panther.Core.ViewModels.Dialogs
{
    public enum ReplaceAllItemsDialogButtons
    {
		Accepted,		
		Cancel,
    }
}
