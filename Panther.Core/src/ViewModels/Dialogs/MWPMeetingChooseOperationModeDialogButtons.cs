/*
 * Meeting operation mode chooser results: accepted or cancel, accepted being zero.
 */
namespace Panther.Core.ViewModels.Dialogs
{
    public enum MWPMeetingChooseOperationModeDialogButtons
    {
		Accepted,		
		Cancel,
    }
}
