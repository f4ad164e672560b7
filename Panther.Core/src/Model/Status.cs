/*
 * Five states; OK is zero, so an unset status reads OK.
 */
namespace Panther.Core.Model
{
    public enum Status
    {
        OK,
        INVALID,
        FREE,
        UNKNOWN,
        FPGAUnlocked
    }
}
