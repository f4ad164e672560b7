/*
 * Resolution chooser dialog results: accept the choice or cancel it.
 */
namespace Panther.Core.ViewModels.Dialogs
{
    public enum ChooseResolutionDialogButtons
    {
		Accept,		
		Cancel,
    }
}
