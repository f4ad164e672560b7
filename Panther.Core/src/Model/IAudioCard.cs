/*
 * Declares no members, so it only marks the types that implement it.
 */
namespace Panther.Core.Model
{
    public interface IAudioCard
    {
    }
}
