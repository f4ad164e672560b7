/*
 * Two outcomes; Success is zero, so an unset result reads Success.
 */
namespace Panther.Core.Model
{
    public enum ResultValue
    {
        Success,
        Failed
    }
}
