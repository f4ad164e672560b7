namespace Panther.Core.Devices.Controllers
{
    /// <summary>
    /// Interface for a slot monitoring controller
    /// </summary>
    public interface IMonitoringSlotController : IController
    {
        /// <summary>
        /// Called when the connection is lost, separate from Stop.
        /// </summary>
        void Disconnected();

        /// <summary>
        /// Pause and Resume suspend monitoring without tearing it down as Stop does.
        /// </summary>
        void Pause();
        void Resume();
        void Start();
        void Stop();
    }
}
