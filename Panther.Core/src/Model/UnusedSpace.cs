/*
 * Black equals False (0) and CrossHatch equals True (1), so each value has two names and ToString
 * may return either.
 */
namespace Panther.Core.Model
{
    public enum UnusedSpace
    {
        Black = 0,
        CrossHatch = 1,
        False = 0,
        True = 1
    }
}
