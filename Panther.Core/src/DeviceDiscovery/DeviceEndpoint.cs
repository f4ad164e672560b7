/*
 * Filters discovery replies: an I_AM_HERE whose model name starts, ignoring case, with the
 * LocalStrings.Vendor_DeviceDiscoveryID prefix and whose model number the vendor service accepts
 * is marked Online and queued in the manager. It goes both to the per-window comparison and to the
 * device list update; any other message, or a missing vendor service, is ignored.
 */
using MvvmCross;
using Panther.Core.Resources;
using Panther.Core.Services;
using System;
using System.Net;

namespace Panther.Core.DeviceDiscovery
{
    public class DeviceEndpoint : DeviceEndpointBase
    {
        private readonly DeviceDiscoveryManager _manager;

        /// <summary>
        /// Port 0 lets the operating system pick a free local port for each socket.
        /// </summary>
        public DeviceEndpoint(DeviceDiscoveryManager manager)
            : base(0)
        {
            _manager = manager;
        }

        protected override void ProcessMessage(UdpDiscoveryMessage msgReceived, IPEndPoint senderIPEndPoint)
        {      
            if (msgReceived.Command == UdpDiscoveryMessage.CommandCode.I_AM_HERE)
            {
                var cdi = msgReceived.DeviceInfo;
                
                if (cdi.ModelName.StartsWith(LocalStrings.Vendor_DeviceDiscoveryID, StringComparison.InvariantCultureIgnoreCase))
                {
                    var vendor = Mvx.IoCProvider.Resolve<IVendorService>()?.Vendor;
                    if(vendor != null && vendor.ValidateSupportedModelNumber(cdi.ModelNumber))
                    {
                        cdi.ConnectionState = ConnectionStates.Online;
                        _manager.AddDeviceDiscovery(cdi);
                        _manager.AddPolledDevices(cdi);
                    }
                }
            }
        }
    }
}
