/*
 * Resolution replacement chooser results: replace or cancel the replacement.
 */
namespace Panther.Core.ViewModels
{
    public enum SelectResolutionToReplaceDialogButtons
    {
        Replace,
        Cancel
    }
}
