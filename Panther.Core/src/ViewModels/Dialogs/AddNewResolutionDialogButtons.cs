/*
 * New resolution dialog results: add, assign or cancel the resolution.
 */
namespace Panther.Core.ViewModels.Dialogs
{
    public enum AddNewResolutionDialogButtons
    {
        Add,
        Assign,
        Cancel,
    }
}
