/*
 * Declares start, stop, pause, resume and disconnect operations on top of IController.
 */
namespace Panther.Core.Devices.Controllers
{
    public interface IMonitoringChannelController : IController
    {
        void Disconnected();

        void Pause();

        void Resume();

        void Start();

        void Stop();
    }
}
