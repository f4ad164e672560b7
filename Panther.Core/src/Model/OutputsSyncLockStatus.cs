/*
 * Lock progress states; Off is zero, so an unset status reads Off.
 */
namespace Panther.Core.Model
{
    public enum OutputsSyncLockStatus
    {
        Off,
        Acquiring,
        Locked
    }
}
