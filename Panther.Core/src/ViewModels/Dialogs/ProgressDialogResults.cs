/*
 * The progress dialog has a single result, Closed.
 */
namespace Panther.Core.ViewModels.Dialogs
{
    public enum ProgressDialogResults
    {
		Closed
    }
}
