/*
 * Device login dialog results: log in or cancel the login.
 */
namespace Panther.Core.ViewModels.Dialogs
{
    public enum LoginToDeviceDialogButtons
    {
		Login,
		Cancel,
    }
}
