/*
 * The resolution editor dialog has a single result, Close.
 */
namespace Panther.Core.ViewModels.Dialogs
{
    public enum ResolutionEditorDialogButtons
    {
		Close,
    }
}
