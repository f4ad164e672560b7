/*
 * Two sync phases; Started is zero, so an unset status reads Started.
 */
namespace Panther.Core.Model
{
    public enum MediaStorageSyncStatus
    {
        Started,
        Completed
    }
}
