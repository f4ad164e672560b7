/*
 * Results of the FindEncoder100 dialog: accepted or cancel, accepted being zero.
 */
namespace Panther.Core.ViewModels.Dialogs
{
    public enum FindEncoder100DialogButtons
    {
		Accepted,		
		Cancel,
    }
}
