/*
 * Runs the network-configuration flow for a discovered device. ConfigureDevice edits a copy, so
 * cancelling the dialog leaves the original untouched. On confirmation it disconnects the current
 * device and writes the dialog's three parsed addresses into the copy. It then marks the original
 * as ConfiguringNetwork and passes the copy to the discovery manager.
 */
using System.Threading.Tasks;
using MvvmCross.IoC;
using Panther.Core.DeviceDiscovery;
using Panther.Core.Networking;
using Panther.Core.Providers;
using Panther.Core.ViewModels.Dialogs;

namespace Panther.Core.Services
{
	public class DeviceDiscoveryService : IDeviceDiscoveryService
	{
		[MvxInject]
		public IInteractionService InteractionService { get; set; }

		[MvxInject]
		public IDeviceManagerService DeviceManagerService { get; set; }

		public DeviceDiscoveryService()
		{
			DeviceManager = ObjectCreator.Create<DeviceDiscoveryManager>();
		}

		public DeviceDiscoveryManager DeviceManager { get; private set; }

		public async Task ConfigureDevice(DeviceInfo devInfo)
		{
			// Host is set before UpdateFrom, which does not copy Host, so the copy keeps the
			// current address as its target.
			DeviceInfo updateDeviceInfo = new DeviceInfo
			{
				Host = devInfo.IPAddress.ToString()
			};
			updateDeviceInfo.UpdateFrom(devInfo);
			var cddwm = ObjectCreator.CreateAndStart<ConfigureDeviceDialogViewModel>(updateDeviceInfo);
			var result = await InteractionService.ShowContentDialogAsync(cddwm);
			if (result == MessageDialogButtons.Affirmative)
			{
				await DeviceManagerService.DeviceContext.State.DisconnectAsync();
				updateDeviceInfo.IPAddress = IPAddressHolder.Parse(cddwm.IPAddress);
				updateDeviceInfo.IPSubnetMask = IPAddressHolder.Parse(cddwm.IPSubnetMask);
				updateDeviceInfo.IPGateway = IPAddressHolder.Parse(cddwm.IPGateway);
				devInfo.ConnectionState = ConnectionStates.ConfiguringNetwork;
				DeviceManager?.ConfigureDevice(updateDeviceInfo);
			}

		}
	}
}
