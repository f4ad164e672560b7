using MvvmCross.Plugin.Messenger;

namespace Panther.Core.Devices.Events
{
    /// <summary>
    /// The unit went into or came out of standby.
    /// </summary>
    public class DevicePowerModeChangedMessage : MvxMessage
    {
        public DevicePowerModeChangedMessage(object sender, DevicePowerModes devicePowerModes) : base(sender)
        {
            DevicePowerModes = devicePowerModes;
        }

        public DevicePowerModes DevicePowerModes { get; }
    }
}
