/*
 * Synchronisation mode: off, genlock or framelock, with Off as the default.
 */
namespace Panther.Core.Model
{
    public enum LockMode
    {
        Off,
        Genlock,
        Framelock
    }
}
