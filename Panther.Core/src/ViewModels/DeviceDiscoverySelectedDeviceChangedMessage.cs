/*
 * Messenger message carrying the device picked in discovery: its ID, whether the connection is
 * secure, and optional DeviceInfo.
 */
using MvvmCross.Plugin.Messenger;
using Panther.Core.DeviceDiscovery;

namespace Panther.Core.ViewModels
{
    public class DeviceDiscoverySelectedDeviceChangedMessage : MvxMessage
    {
        /// <summary>
        /// Only sender and deviceID are required; omitted arguments give a non-secure connection
        /// and a null DeviceInfo.
        /// </summary>
        public DeviceDiscoverySelectedDeviceChangedMessage(object sender, string deviceID, bool isSecureConnection = false, DeviceInfo deviceInfo = null)
            : base(sender)
        {
            this.DeviceID = deviceID;
            this.IsSecureConnection = isSecureConnection;
            this.DeviceInfo = deviceInfo;
        }

        public DeviceInfo DeviceInfo { get; set; }
        public string DeviceID { get; set; }
        public bool IsSecureConnection { get; set; }
    }
}
