/*
 * Application exit dialog results: close the application or cancel.
 */
namespace Panther.Core.ViewModels.Dialogs
{
    public enum ApplicationExitDialogButtons
    {
		Close,		
		Cancel,
    }
}
