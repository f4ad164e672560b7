using MvvmCross.Plugin.Messenger;

namespace Panther.Core.Devices.Controllers
{
    /// <summary>
    /// Interfce for controllers
    /// </summary>
    public interface IController
    {
        /// <summary>
        /// Messenger used to publish and subscribe to application messages.
        /// </summary>
        IMvxMessenger Messenger { get; set; }

        /// <summary>
        /// Called when the controller has been registered with the device controller.
        /// </summary>
        /// <param name="device"></param>
        void Registered(DeviceController device);

        /// <summary>
        /// Called when the controller has been unregistered from the device controller.
        /// </summary>
        void Unregistered();

        /// <summary>
        /// The device controller this controller is registered with.
        /// </summary>
        DeviceController Device { get; set; }
    }
}
