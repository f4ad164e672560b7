/*
 * Provider exposing only a CleanUp method.
 */
namespace Panther.Core.Services
{
    public interface ICanvasCutToBlackProvider
    {
        void CleanUp();
    }
}
