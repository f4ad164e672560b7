using System;
using MvvmCross;

namespace Panther.Core.Devices.Scoping
{
    /// <summary>
    /// Scope that forces event queuing on construction and releases the queue on dispose; wrap it
    /// in a using block so events are always released.
    /// </summary>
    public class PauseEventManager : IDisposable
    {
        public DeviceController Device { get; private set; }

        /// <summary>
        /// Stops DeviceController from changing state of the <see cref="EventManager.IsQueuing"/> property.
        /// This ensures events will be queued for event action processing no matter the registration status.
        /// </summary>
        public PauseEventManager(DeviceController device)
        {
            Device = device;
            MvxOldLog.TaggedTrace("emh", $"PauseEventManager QUEUE was {Device.EventManager.IsQueuing}");
            Device.EventManager.QueueEvents();
        }

        /// <summary>
        /// Releases queued events whatever IsQueuing held before construction; nesting two scopes
        /// releases on the inner dispose.
        /// </summary>
        public void Dispose()
        {
            MvxOldLog.TaggedTrace("emh",$"PauseEventManager RELEASED was {Device.EventManager.IsQueuing}");
            Device.EventManager.ReleaseEvents();
        }
    }
}
