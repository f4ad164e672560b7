/*
 * The module health alert has a single result, Dismiss.
 */
namespace Panther.Core.ViewModels.Dialogs
{
    public enum ModuleHealthAlertDialogButtons
    {
		Dismiss,
    }
}
