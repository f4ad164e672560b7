/*
 * Internal controller that starts debug on an InputCard; StopDebug takes no card.
 */
using Panther.Core.Model;

namespace Panther.Core.Devices.Controllers
{
    internal interface ISourceLinkDebugController : IController
    {
        void StartDebug(InputCard card);
        void StopDebug();
    }
}
