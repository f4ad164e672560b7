/*
 * EDID install dialog results: close or cancel, close being zero.
 */
namespace Panther.Core.ViewModels.Dialogs
{
	public enum InstallEdidDialogButtons
    {
		Close,
        Cancel,
	}
}
