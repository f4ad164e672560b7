/*
 * Region provider contract exposing only initialise and cleanup calls.
 */
namespace Panther.Core.Providers
{
    public interface IMWPRegionProvider 
    {
        void Cleanup();
        void Initialise();
    }
}
