using MvvmCross.Platform;
using Panther.Core.Resources;
using Panther.Core.Services;
using System;
using System.Net;

namespace Panther.WPF.DeviceDiscovery
{
    public class DeviceEndpoint : DeviceEndpointBase
    {
        /// <summary>
        /// Port 0 makes each socket bind to an ephemeral port; replies come back to that port.
        /// </summary>
        public DeviceEndpoint()
            : base(0)
        {
        }

        protected override void ProcessMessage(UdpDiscoveryMessage msgReceived, IPEndPoint senderIPEndPoint)
        {      
            if (msgReceived.Command == UdpDiscoveryMessage.CommandCode.I_AM_HERE)
            {
                var cdi = msgReceived.DeviceInfo;
                
                // Only replies whose model name starts with the vendor ID and whose model number
                // the vendor validates are accepted; the rest are dropped.
                if (cdi.ModelName.StartsWith(LocalStrings.Vendor_DeviceDiscoveryID, StringComparison.InvariantCultureIgnoreCase))
                {
                    var vendor = Mvx.Resolve<IVendorService>()?.Vendor;
                    if(vendor != null && vendor.ValidateSupportedModelNumber(cdi.ModelNumber))
                    {
                        cdi.ConnectionState = Core.DeviceDiscovery.DeviceInfo.ConnectionStates.Online;
                        // The same object goes to both queues: one for the offline check, one to
                        // update the UI list.
                        DeviceDiscoveryManager.Instance.AddDeviceDiscovery(cdi);
                        DeviceDiscoveryManager.Instance.AddPolledDevices(cdi);
                    }
                }
            }
        }
    }
}
