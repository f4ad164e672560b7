/*
 * Runs the dialog for connecting to a device. The host comes from device discovery messages, while
 * username, password and the secure-connection choice are prefilled from application settings.
 * Login and UpdateFirmware both go through ConnectToDeviceAsync, which drops any current
 * connection, connects, and on success saves host, username and security choice to settings. Start
 * subscribes to discovery messages and creates a DeviceDiscoveryViewModel, and OnNavigatingFrom
 * undoes both. A failure in either command is logged and shown in ErrorMessage, and the dialog
 * stays open.
 */
using MvvmCross.Plugin.Messenger;
using Panther.Core.DeviceDiscovery;
using Panther.Core.Devices.Controllers;
using Panther.Core.Model;
using Panther.Core.MVVM;
using Panther.Core.Providers;
using Panther.Core.Services;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Panther.Core.ViewModels.Dialogs
{
    public class LoginToDeviceDialogViewModel : MessageDialogViewModel
    {
        [MvvmCross.IoC.MvxInject]
        public IFirmwareUpdateManagerService FirmwareUpdateManagerService { get; set; }

        string _host;
        public string Host
        {
            get
            {
                return _host;
            }
            set
            {
                // CanIsSecureConnection, CanLogin and CanUpdateFirmware all read Host, so every
                // host change re-notifies them.
                _host = value;
                RaisePropertyChanged("Host");
                RaisePropertyChanged("CanIsSecureConnection");
                RaisePropertyChanged("CanLogin");
                RaisePropertyChanged("CanUpdateFirmware");
            }
        }
        public string Username { get; set; }
        public string Password { get; set; }

        public string _errorMessage;
        public string ErrorMessage
        {
            get
            {
                return _errorMessage;
            }
            set
            {
                _errorMessage = value;
                RaisePropertyChanged("ErrorMessage");
            }
        }

        /// <summary>
        /// Holds the modifier keys that came with the last Login command.
        /// </summary>
        public ModifierKeys ModifierKeys { get; set; }

        bool _isSecureConnection;
        public bool IsSecureConnection
        {
            get
            {
                return _isSecureConnection;
            }
            set
            {
                _isSecureConnection = value;
                RaisePropertyChanged("IsSecureConnection");
            }
        }

        /// <summary>
        /// False for serial-style hosts such as "COM3" or "com3" (case-insensitive prefix), and
        /// whenever the vendor disallows unsecure connections; a null Host counts as not starting
        /// with COM.
        /// </summary>
        public bool CanIsSecureConnection => !(Host?.StartsWith("COM", StringComparison.InvariantCultureIgnoreCase) ?? false) && VendorService.Vendor.AllowUnsecureConnections;

        MvxSubscriptionToken _deviceDiscoverySelectedDeviceChangedMessageToken;

        public DeviceDiscoveryViewModel DeviceDiscoveryViewModel { get; set; }


        public LoginToDeviceDialogViewModel()
        {
            Title = "Connect to your device";
            ButtonOptions = MessageDialogOptions.Negative;
        }

        public override void Start()
        {
            base.Start();

            // Delivered on the main thread, so the handler can set bound properties directly; the
            // token is kept so OnNavigatingFrom can unsubscribe.
            _deviceDiscoverySelectedDeviceChangedMessageToken = Messenger.SubscribeOnMainThread<DeviceDiscoverySelectedDeviceChangedMessage>(OnDeviceDiscoverySelectedDeviceChanged);

            Username = Application.ConnectToDeviceLastUsername;
            Password = Application.ConnectToDevicePassword;
            // When the vendor disallows unsecure connections this is forced to true regardless of
            // the saved setting; the discovery handler applies the same rule.
            IsSecureConnection = Application.ApplicationSettings.IsSecureConnection || !VendorService.Vendor.AllowUnsecureConnections;

            DeviceDiscoveryViewModel = ObjectCreator.CreateAndStart<DeviceDiscoveryViewModel>();
        }

        void OnDeviceDiscoverySelectedDeviceChanged(DeviceDiscoverySelectedDeviceChangedMessage message)
        {
            Host = message.DeviceID;
            IsSecureConnection = message.IsSecureConnection || !VendorService.Vendor.AllowUnsecureConnections;
        }

        /// <summary>
        /// CanLogin and CanUpdateFirmware use the same test: a host is entered and the device state
        /// allows a connect.
        /// </summary>
        public bool CanLogin => !string.IsNullOrEmpty(Host) && DeviceManagerService.DeviceContext.State.CanConnectAsync;
        [WCCommand("Login", "CanLogin")]
        public async Task LoginAsync(object parameter)
        {
            UsageReporting.ReportUsage("LoginToDeviceDialog_Login", Host + " " + Username);

            try
            {
                bool checkCompatibility = true;
                // Holding Control while logging in skips the compatibility check; any other
                // parameter, or none, keeps the check on.
                if (parameter is ModifierKeys)
                {
                    var m = (ModifierKeys)parameter;
                    ModifierKeys = m;
                    checkCompatibility = !ModifierKeys.HasFlag(ModifierKeys.Control);
                }

                await ConnectToDeviceAsync(IsSecureConnection, checkCompatibility);

                // Reached only if the connect did not throw, so the dialog closes only after a
                // successful connection.
                Completed(MessageDialogButtons.Affirmative);
            }
            catch (Exception ex)
            {
                CrashLogger?.LogError(ex);
                ErrorMessage = ex.Message;
            }
        }

        public bool CanUpdateFirmware => !string.IsNullOrEmpty(Host) && DeviceManagerService.DeviceContext.State.CanConnectAsync;
        [WCCommand("UpdateFirmware", "CanUpdateFirmware")]
        public async Task UpdateFirmware(object parameter)
        {
            UsageReporting.ReportUsage("LoginToDeviceDialog_UpdateFirmware", Host + " " + Username);

            try
            {
                ErrorMessage = "";
                // A firmware update connects without the compatibility check and with the
                // firmware-update flag set.
                await ConnectToDeviceAsync(IsSecureConnection, false, true);

                SystemInfo systemInfo = await DeviceManagerService.DeviceContext.Device.Controllers.Get<IIdentifyProductController>().GetSystemInfoAsync();
                DeviceInfo deviceInfo = new DeviceInfo { Host = DeviceManagerService.DeviceContext.Device.Connection.Name, SerialNumber = systemInfo.SerialNumber, ModelName = systemInfo.ModelName, ModelNumber = systemInfo.ModelNumber, FirmwareVersion = systemInfo.SoftwareVersion };
                // The firmware dialog receives the credentials and a device identity built from
                // the connected device's system info.
                FirmwareUpdateDialogViewModel fwdvm = ObjectCreator.CreateAndStart<FirmwareUpdateDialogViewModel>(new { Username, Password, UpdateDeviceInfo = deviceInfo });
                await InteractionService.ShowContentDialogAsync(fwdvm);

                // Disconnect from the device and force actual disconnect
                if (FirmwareUpdateManagerService?.IsInProgress == false)
                {
                    // Reached only when the service reports no update in progress. If the service
                    // was not injected, the comparison is null == false, which is false, so the
                    // connection is kept.
                    await DeviceManagerService.DeviceContext.State.DisconnectAsync(false, true);
                }
            }
            catch (Exception ex)
            {
                CrashLogger?.LogError(ex);
                ErrorMessage = ex.Message;
            }
            finally
            {
                // Raised in every case, because the device state behind both checks can change
                // through the connect and disconnect.
                RaisePropertyChanged("CanUpdateFirmware");
                RaisePropertyChanged("CanLogin");
            }
        }

        async Task ConnectToDeviceAsync(bool isSecureConnection, bool checkCompatibility = true, bool isFirmwareUpdate = false)
        {
            // The using block disposes the progress dialog both on success and when the connect
            // throws.
            using (ProgressDialogViewModel progress = ObjectCreator.CreateAndStart<ProgressDialogViewModel>())
            {
                progress.Title = "Connecting...";
                progress.Message = $"Please wait while we connect\nto your device\n\nHost: {Host}\nUsername: {Username}";
                progress.Status = "Connecting...";
                InteractionService.ShowProgressDialog(progress);

                // Disconnect from the device and force actual disconnect
                await DeviceManagerService.DeviceContext.State.DisconnectAsync(false, true);

                // Assigned before connecting, so the connection uses the current configuration.
                DeviceManagerService.DeviceContext.Device.Configuration = ConfigurationService.Configuration;

                await DeviceManagerService.ConnectAsync(Host, Username, Password, isSecureConnection, checkCompatibility, isFirmwareUpdate);
                // Settings are written only after ConnectAsync returns, so a connect that throws
                // leaves the saved host and username unchanged.
                Application.ApplicationSettings.DeviceLastConnectTo = Host;
                Application.ApplicationSettings.ConnectToDeviceLastUsername = Username;
                Application.ApplicationSettings.IsSecureConnection = IsSecureConnection;
            }
        }

        protected override void OnNavigatingFrom()
        {
            base.OnNavigatingFrom();

            // Unsubscribing here stops discovery messages from changing Host once the dialog has
            // been left.
            Messenger?.UnsubscribeGuarded(ref _deviceDiscoverySelectedDeviceChangedMessageToken);

            DeviceDiscoveryViewModel?.Dispose();
            DeviceDiscoveryViewModel = null;
        }

        protected override Task OnNegativeAsync()
        {
            UsageReporting.ReportUsage("LoginToDeviceDialog_Cancel");
            return base.OnNegativeAsync();
        }
    }
}
