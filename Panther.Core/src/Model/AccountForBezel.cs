/*
 * Yes/no choice for bezel handling; No is zero, the default.
 */
namespace Panther.Core.Model
{
    public enum AccountForBezel
    {
        No,

        Yes,
    }
}
