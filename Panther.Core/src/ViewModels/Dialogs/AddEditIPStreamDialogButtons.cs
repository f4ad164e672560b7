/*
 * Result buttons of the IP stream add/edit dialog; Accepted is zero.
 */
namespace Panther.Core.ViewModels.Dialogs
{
    public enum AddEditIPStreamDialogButtons
    {
		Accepted,		
		Cancel,
    }
}
