/*
 * Four value sources; OriginalValue is zero, so an unset operation reads OriginalValue.
 */
namespace Panther.Core.Model
{
    public enum Operation
    {
        OriginalValue,
        DefaultValue,
        BaseValue,
        AnimationValue
    }
}
