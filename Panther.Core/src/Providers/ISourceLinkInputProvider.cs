/*
 * Provider exposing only a CleanUp method.
 */
namespace Panther.Core.Providers
{
    public interface ISourceLinkInputProvider
    {
        void CleanUp();
    }
}
