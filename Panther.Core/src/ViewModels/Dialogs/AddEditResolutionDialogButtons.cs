/*
 * Resolution edit dialog results: update or cancel, with update being zero.
 */
namespace Panther.Core.ViewModels.Dialogs
{
    public enum AddEditResolutionDialogButtons
    {
        Update,
        Cancel,
    }
}
