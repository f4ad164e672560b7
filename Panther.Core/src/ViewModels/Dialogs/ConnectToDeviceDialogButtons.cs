/*
 * Device connection dialog results: read from it, send to it, or cancel.
 */
namespace Panther.Core.ViewModels.Dialogs
{
    public enum ConnectToDeviceDialogButtons
    {
		Read,
        Send,
		Cancel,
    }
}
