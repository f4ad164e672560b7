/*
 * Edge blend change events: move started, move completed, or reset.
 */
namespace Panther.Core.ViewModels
{
    public enum EdgeBlendChangedStatus
    {
        MoveStarted,
        MoveCompleted,
        Reset,
    }
}
