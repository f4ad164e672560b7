using Panther.Core.DeviceDiscovery;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using Panther.Core.Providers;
using MvvmCross;
using Panther.Core.Networking;
using Panther.Core.MVVM;
using Panther.Core.DeviceDiscovery.ViewModels;

namespace Panther.Core.ViewModels
{
	public class DeviceDiscoveryViewModel : BaseViewModel
	{
		/// <summary>
		/// Gets the serial ports.
		/// </summary>
		/// <value>
		/// The serial ports.
		/// </value>
		public List<string> SerialPorts
		{
			get
			{
				// A new list is built from the port query on every read, so bindings see fresh
				// ports only when SerialPorts is raised, as Start does.
				return Mvx.IoCProvider.Resolve<ISerialConnection>().GetPortNames().ToList();
			}
		}

		/// <summary>
		/// Gets the ethernet devices.
		/// </summary>
		/// <value>
		/// The ethernet devices.
		/// </value>
		public ObservableViewModelCollection<DeviceInfoViewModel, DeviceInfo> EthernetDevices { get; private set; }

		/// <summary>
		/// Gets a value indicating whether this instance is no devices found.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance is no devices found; otherwise, <c>false</c>.
		/// </value>
		public bool IsNoDevicesFound
		{
			get
			{
				return EthernetDevices.Count == 0;
			}
		}

		/// <summary>
		/// Starts this instance.
		/// </summary>
		public override void Start()
		{
			// EthernetDevices is assigned only here, so IsNoDevicesFound and disposal rely on
			// Start having run first.
			EthernetDevices = new ObservableViewModelCollection<DeviceInfoViewModel, DeviceInfo>(Application.Devices, (d) => ObjectCreator.Create<DeviceInfoViewModel>(new { deviceInfo = d }));
			EthernetDevices.CollectionChanged += DeviceCollection_CollectionChanged;

			DeviceDiscoveryService.DeviceManager.BeginDeviceManagement();

			this.RaisePropertyChanged(() => SerialPorts);

			base.Start();
		}

		protected override void OnDisposeManaged()
		{
			EthernetDevices.CollectionChanged -= DeviceCollection_CollectionChanged;

			// Stops the discovery that Start began.
			DeviceDiscoveryService.DeviceManager.StopDeviceManagement();

			base.OnDisposeManaged();
		}

		private void DeviceCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// IsNoDevicesFound is computed from the count and has no setter, so every collection
			// change must raise it.
			this.RaisePropertyChanged(() => IsNoDevicesFound);
		}

		/// <summary>
		/// Selects the serial.
		/// </summary>
		/// <param name="device">The device.</param>
		[WCCommand("SelectSerial")]
		public async Task SelectSerial(string device)
		{
			UsageReporting.ReportUsage("DeviceDiscovery_SelectSerial", device);
			
			Messenger.Publish(new DeviceDiscoverySelectedDeviceChangedMessage(this, device, false, null), false);
		}
	}
}
