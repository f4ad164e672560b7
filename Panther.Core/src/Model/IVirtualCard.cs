/*
 * Declares an empty interface with no members, usable only as a type marker.
 */
namespace Panther.Core.Model
{
    public interface IVirtualCard
    {
    }
}
