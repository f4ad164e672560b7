/*
 * Canvas settings dialog results: apply the settings or cancel them.
 */
namespace Panther.Core.ViewModels.Dialogs
{
	public enum DeviceCanvasesSettingsDialogButtons
    {
		Apply,
        Cancel,
	}
}
