/*
 * Queue item edit dialog results: update the item or cancel.
 */
namespace Panther.Core.ViewModels.Dialogs
{
    public enum EditQueueItemDialogButtons
    {
        Update,
        Cancel,
    }
}
