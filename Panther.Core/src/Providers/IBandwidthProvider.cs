/*
 * Provider with a single CleanUp method and no other members.
 */
namespace Panther.Core.Providers
{
    public interface IBandwidthProvider
    {
        void CleanUp();
    }
}
