/*
 * Internal contract whose only member is a CleanUp call.
 */
namespace Panther.Core.Services
{
    internal interface IWindowParentPropertyProvider
    {
        void CleanUp();
    }
}
