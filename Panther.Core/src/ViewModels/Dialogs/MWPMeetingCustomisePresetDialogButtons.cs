/*
 * Meeting preset customisation dialog results: accepted or cancel, accepted first.
 */
namespace Panther.Core.ViewModels.Dialogs
{
    public enum MWPMeetingCustomisePresetDialogButtons
    {
		Accepted,		
		Cancel,
    }
}
