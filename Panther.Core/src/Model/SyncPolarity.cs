/*
 * P is zero and N is one, the same order as SyncPolarityDisplay.
 */
namespace Panther.Core.Model
{
    public enum SyncPolarity
    {
        P,
        N
    }
}
