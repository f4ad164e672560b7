/*
 * Contract for starting and stopping device management, requesting scans and signalling when
 * discovery ends.
 */
using System;

namespace Panther.Core.DeviceDiscovery
{
    public interface IDeviceDiscoveryManager
	{
		bool DeviceScanInProgress { get; }
		void BeginDeviceManagement();
		void StopDeviceManagement();
		void RequestDeviceScan();
		event EventHandler DeviceDiscoveryEnded;
	}
}
