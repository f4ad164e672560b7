/*
 * Source linking clean-up dialog results: apply or cancel the changes.
 */
namespace Panther.Core.ViewModels.Dialogs
{
    public enum SourceLinkingCleanUpDialogButtons
    {
		Apply,
		Cancel,
    }
}
