/*
 * Lock state: off, locked or unlocked, with Off as the default.
 */
namespace Panther.Core.Model
{
    public enum LockStatus
    {
        Off,
        Locked,
        Unlocked
    }
}
