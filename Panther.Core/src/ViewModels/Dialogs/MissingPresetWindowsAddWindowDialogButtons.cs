/*
 * Missing preset windows notice after adding a window; only Dismiss.
 */
namespace Panther.Core.ViewModels.Dialogs
{
    public enum MissingPresetWindowsAddWindowDialogButtons
    {
		Dismiss,
    }
}
