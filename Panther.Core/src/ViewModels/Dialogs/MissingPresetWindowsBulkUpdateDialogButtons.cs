/*
 * Missing preset windows bulk update dialog results: apply or cancel.
 */
namespace Panther.Core.ViewModels.Dialogs
{
    public enum MissingPresetWindowsBulkUpdateDialogButtons
    {
		Apply,
		Cancel,
    }
}
