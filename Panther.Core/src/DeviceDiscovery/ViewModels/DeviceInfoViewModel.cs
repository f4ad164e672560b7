/*
 * Wraps one DeviceInfo for a discovery list entry, and Create must run first because both commands
 * dereference it. Selecting publishes the device's address, secure flag and object over the
 * messenger. Configuring hands the device to the discovery service and logs any exception instead
 * of rethrowing it.
 */
using System.Threading.Tasks;
using Panther.Core.ViewModels;
using Panther.Core.ViewModels.Dialogs;
using Panther.Core.MVVM;
using Panther.Core.Providers;


namespace Panther.Core.DeviceDiscovery.ViewModels
{
	public class DeviceInfoViewModel : BaseViewModel
	{
		public DeviceInfo DeviceInfo { get; private set; }

		public void Create(DeviceInfo deviceInfo)
		{
			DeviceInfo = deviceInfo;
		}

		[WCCommand("SelectEthernet")]
		public async Task SelectEthernet()
		{
			UsageReporting.ReportUsage("DeviceDiscovery_SelectEthernet", $"{DeviceInfo.IPAddress} {DeviceInfo.IsSecureConnection}");

			Messenger.Publish(new DeviceDiscoverySelectedDeviceChangedMessage(this, DeviceInfo.IPAddress.ToString(), DeviceInfo.IsSecureConnection, DeviceInfo));
		}

		[WCCommand("ConfigureDevice")]
		public async Task ConfigureDevice(object parameter)
		{
			UsageReporting.ReportUsage("LoginToDeviceDialog_ConfigureDevice", $"{DeviceInfo.IPAddress}");

			try
			{
				await DeviceDiscoveryService.ConfigureDevice(DeviceInfo);
			}
			catch (System.Exception e)
			{
				CrashLogger?.LogError(e);

			}
		}
	}
}
