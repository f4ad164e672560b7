/*
 * View model for the device discovery screen. Start begins device management and marks discovery
 * as running. Collection changes and the discovery-ended event are marshalled to the main thread
 * before they update the "discovering" and "no devices" flags. The user picks either a discovered
 * network device or a serial port, which opens a login dialog and, on login, a connect dialog.
 * Both handlers are unsubscribed on dispose.
 */
using MvvmCross.Commands;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Panther.Core.DeviceDiscovery;
using Panther.Core.Networking;
using Panther.Core.Providers;
using Panther.Core.ViewModels.Dialogs;

namespace Panther.Core.ViewModels.DeviceDiscovery
{
    public class DeviceDiscoveryViewModel : BaseViewModel
    {
		string _selectedSerialPort;
		DeviceInfo _selectedDevice;
		bool _isNoDevicesFound;
		bool _isDiscoveringDevices;

		//--------------------------------------------------------
		public override void Start()
		{
			DeviceCollection.CollectionChanged += DeviceCollection_CollectionChanged;
			DeviceDiscoveryService.Manager.BeginDeviceManagement();
			// The flag is set here so the screen shows a scan while management starts; the
			// discovery-ended handler clears it.
			IsDiscoveringDevices = true;
			DeviceDiscoveryService.Manager.DeviceDiscoveryEnded += DeviceManager_DeviceDiscoveryEnded;
		}

		//--------------------------------------------------------
		private void DeviceManager_DeviceDiscoveryEnded(object sender, EventArgs e)
		{
			ExecuteOnUIThread(() =>
			{
				IsDiscoveringDevices = false;
				// Once discovery ends, an empty collection means no devices were found.
				IsNoDevicesFound = DeviceCollection.Count == 0;
			});
		}

		//--------------------------------------------------------
		private void DeviceCollection_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			// While a scan is still in progress, an empty list is not reported as "no devices";
			// the discovery-ended handler settles it afterwards.
			ExecuteOnUIThread(() => IsNoDevicesFound = DeviceCollection.Count == 0 && !DeviceDiscoveryService.Manager.DeviceScanInProgress);
		}

        /// <summary>
        /// This reads the shared Application.Devices collection, so devices added elsewhere show up
        /// here.
        /// </summary>
        public ObservableCollection<DeviceInfo> DeviceCollection => Application.Devices;

		//--------------------------------------------------------
		public List<string> SerialPorts => MvvmCross.Platform.Mvx.Resolve<ISerialConnection>().GetPortNames().ToList();

		//--------------------------------------------------------
		public string SelectedSerialPort
		{
			get => _selectedSerialPort;
            set
            {
                _selectedSerialPort = value;

                // Choosing a port clears the device selection, making the two mutually exclusive.
                // Setting null does not clear the other side, which stops the two setters from
                // calling each other endlessly.
                if (_selectedSerialPort != null)
                {
                    SelectedDevice = null;
                    RaisePropertyChanged(nameof(SelectedDevice));
                }
            }
		}

		//--------------------------------------------------------
		public DeviceInfo SelectedDevice
        {
			get => _selectedDevice;
            set
            {
                _selectedDevice = value;
                // This mirrors SelectedSerialPort: a non-null device clears the port selection.
                if (_selectedDevice != null)
                {
                    SelectedSerialPort = null;
                    RaisePropertyChanged(nameof(SelectedSerialPort));
                }
            }
        }

		//--------------------------------------------------------
		public bool IsNoDevicesFound
		{
			get => _isNoDevicesFound;
            set
            {
                // Notifying only on a real change avoids redundant events from the handlers, which
                // recompute this flag often.
                if (_isNoDevicesFound != value)
                {
                    _isNoDevicesFound = value;
                    RaisePropertyChanged(nameof(IsNoDevicesFound));
                }
            }
		}

		//--------------------------------------------------------
		public bool IsDiscoveringDevices
		{
			get => _isDiscoveringDevices;
            set
            {
                if (_isDiscoveringDevices != value)
                {
                    _isDiscoveringDevices = value;
                    RaisePropertyChanged(nameof(IsDiscoveringDevices));
                }
            }
		}

		//--------------------------------------------------------
		protected override void OnDisposeManaged()
		{
			DeviceCollection.CollectionChanged -= DeviceCollection_CollectionChanged;
			DeviceDiscoveryService.Manager.DeviceDiscoveryEnded -= DeviceManager_DeviceDiscoveryEnded;
			base.OnDisposeManaged();
		}

		//--------------------------------------------------------
		[MvxCommand]
		public void RefreshDeviceList()
		{
			// The flags are reset before the scan is requested, so the view shows a scan in
			// progress rather than a stale empty result.
			IsDiscoveringDevices = true;
			IsNoDevicesFound = false;
			DeviceDiscoveryService.Manager.RequestDeviceScan();
			RaisePropertyChanged(nameof(SerialPorts));
		}

		//--------------------------------------------------------
		[MvxCommand]
		public async Task EthernetItemSelectedChanged(object item)
		{
			try
			{
				var deviceInfo = item as DeviceInfo;
				// The login host is the device's IP address as a string, while the
				// secure-connection flag is taken from SelectedDevice.
				var loginDialog = ObjectCreator.CreateAndStart<LoginToDeviceDialogViewModel>(new { Host = deviceInfo.IPAddress.ToString() });
                loginDialog.IsSecureConnection = SelectedDevice.IsSecureConnection;
				await InteractionService.ShowDialogAsync(loginDialog);
				// The connect dialog opens only when Login was chosen, and it reuses the host and
				// username held by the login dialog.
				if (loginDialog.Result == LoginToDeviceDialogButtons.Login)
				{
					var connectToDeviceDialog = ObjectCreator.CreateAndStart<ConnectToDeviceDialogViewModel>(new { loginDialog.Host, loginDialog.Username });
					await InteractionService.ShowDialogAsync(connectToDeviceDialog);
				}
            }
			catch
			{
				;
			}
        }

        //--------------------------------------------------------
        [MvxCommand]
		public async Task SerialItemSelectedChanged(object item)
		{
			try
			{
				// Here the item is the port name string, which is used directly as the login host.
				var deviceName = (string)item;
				var loginDialog = ObjectCreator.CreateAndStart<LoginToDeviceDialogViewModel>(new { Host = deviceName });
				await InteractionService.ShowDialogAsync(loginDialog);
				if (loginDialog.Result == LoginToDeviceDialogButtons.Login)
				{
					var connectToDeviceDialog = ObjectCreator.CreateAndStart<ConnectToDeviceDialogViewModel>(new { loginDialog.Host, loginDialog.Username });
					await InteractionService.ShowDialogAsync(connectToDeviceDialog);
				}
            }
			catch
			{
				;
			}
        }

        //--------------------------------------------------------
        protected void ExecuteOnUIThread(Action action)
		{
			// Handlers route their flag updates through here so the changes run on the main
			// thread.
			InvokeOnMainThread(action);
		}
	}
}
