/*
 * Same order as SyncPolarity, so a numeric cast maps P to Positive and N to Negative.
 */
namespace Panther.Core.Model
{
    public enum SyncPolarityDisplay
    {
        Positive,
        Negative
    }
}
