/*
 * Three reach modes; Auto is zero, so an unset mode reads Auto.
 */
namespace Panther.Core.Model
{
    public enum ReachMode
    {
        Auto,
        LongReach,
        Standard
    }
}
