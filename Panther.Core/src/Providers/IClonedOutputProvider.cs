/*
 * Provider with Initialise and Cleanup calls; spelt Cleanup here but CleanUp on other providers.
 */
namespace Panther.Core.Providers
{
    public interface IClonedOutputProvider
    {
        void Cleanup();
        void Initialise();
    }
}
