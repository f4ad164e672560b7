/*
 * System alert choices: dismiss, disconnect, or restart the device.
 */
namespace Panther.Core.ViewModels.Dialogs
{
    public enum SystemAlertsDialogButtons
    {
		Dismiss,
        Disconnect,
        RestartDevice
    }
}
