/*
 * Declares an empty interface with no members, usable only as a type marker.
 */
namespace Panther.Core.Model
{
    public interface IVWP1S6SupportCard
    {
    }
}
