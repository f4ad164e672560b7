/*
 * File system item dialog results: accepted or cancel, accepted being zero.
 */
namespace Panther.Core.ViewModels.Dialogs
{
    public enum FileSystenItemDialogButtons
    {
		Accepted,		
		Cancel,
    }
}
