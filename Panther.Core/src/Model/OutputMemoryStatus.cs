/*
 * Memory levels; OK is zero, so an unset status reads OK.
 */
namespace Panther.Core.Model
{
    public enum OutputMemoryStatus
    {
        OK,
        LOW,
        FULL
    }
}
