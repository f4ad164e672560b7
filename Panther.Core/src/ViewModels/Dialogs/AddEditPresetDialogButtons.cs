/*
 * Preset add/edit dialog results, with a choose-windows button besides accept and cancel.
 */
namespace Panther.Core.ViewModels.Dialogs
{
    public enum AddEditPresetDialogButtons
    {
        Accept,
        ChooseWindows,
        Cancel,
    }
}
