/*
 * Exposes a get-only MediaStorage for types that hold one.
 */
namespace Panther.Core.Model.Storage
{
    public interface IMediaStorage
    {
        MediaStorage Storage { get; }
    }
}
