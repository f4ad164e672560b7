/*
 * Ethernet settings dialog for one device. Create stores the DeviceInfo, Start copies its IP
 * address, subnet mask and gateway into editable strings, and the DHCP choice is read from and
 * written to that DeviceInfo directly. The read-only properties show firmware, model and host from
 * the same object. Apply and Cancel each record a usage event and then defer to the base
 * message-dialog handling.
 */
using MvvmCross;
using Panther.Core.DeviceDiscovery;
using Panther.Core.Model;
using Panther.Core.Services;
using System.Net;
using System.Threading.Tasks;

namespace Panther.Core.ViewModels.Dialogs
{
    public class ConfigureDeviceDialogViewModel : MessageDialogViewModel
    {
        public void Create(DeviceInfo updateDeviceInfo)
        {
            UpdateDeviceInfo = updateDeviceInfo;
        }

        /// <summary>
        /// Start dereferences UpdateDeviceInfo and its three addresses, so Create must run first
        /// with a DeviceInfo whose addresses are set.
        /// </summary>
        public override void Start()
        {
            base.Start();
            Title = "Configure ethernet settings";
            ButtonOptions = MessageDialogOptions.AffirmativeAndNegative;
            IPAddress = UpdateDeviceInfo.IPAddress.ToString();
            IPSubnetMask = UpdateDeviceInfo.IPSubnetMask.ToString();
            IPGateway = UpdateDeviceInfo.IPGateway.ToString();
        }

        public DeviceInfo UpdateDeviceInfo { get; set; }

        public string _errorMessage = "";

        /// <summary>
        /// Declared with new, so it hides the base ErrorMessage with its own backing field; code
        /// typed as the base class reads the other member.
        /// </summary>
        public new string ErrorMessage
        {
            get => _errorMessage;
            set
            {
                _errorMessage = value;
                RaisePropertyChanged(nameof(ErrorMessage));
            }
        }

        /// <summary>
        /// Derived from SelectedNetworkConfiguration, so that setter raises a change for this
        /// property as well.
        /// </summary>
        public bool IsDhcpEnabled => SelectedNetworkConfiguration == NetworkConfiguration.DHCP;

        /// <summary>
        /// Has no backing field: the getter maps DhcpEnabled to DHCP or Static, and the setter
        /// writes DhcpEnabled at once, before Apply or Cancel is pressed.
        /// </summary>
        public NetworkConfiguration SelectedNetworkConfiguration
        {
            get => UpdateDeviceInfo.DhcpEnabled ? NetworkConfiguration.DHCP : NetworkConfiguration.Static;
            set
            {
                UpdateDeviceInfo.DhcpEnabled = value == NetworkConfiguration.DHCP;
                RaisePropertyChanged(nameof(SelectedNetworkConfiguration));
                RaisePropertyChanged(nameof(IsDhcpEnabled));
            }
        }

        /// <summary>
        /// Holds the edited text only; the string is not parsed or validated here.
        /// </summary>
        public string _iPAddress = "0.0.0.0";
        public string IPAddress
        {
            get => _iPAddress;
            set
            {
                _iPAddress = value;
                RaisePropertyChanged(nameof(IPAddress));
            }
        }

        public string _iPSubnetMask = "0.0.0.0";
        public string IPSubnetMask
        {
            get => _iPSubnetMask;
            set
            {
                _iPSubnetMask = value;
                RaisePropertyChanged(nameof(IPSubnetMask));
            }
        }

        public string _gateway = "0.0.0.0";
        public string IPGateway
        {
            get => _gateway;
            set
            {
                _gateway = value;
                RaisePropertyChanged(nameof(IPGateway));
            }
        }

        public string DeviceFirmwareVersion => UpdateDeviceInfo.FirmwareVersion;
        /// <summary>
        /// Example: ModelName "Unit" and ModelNumber "100" give "Unit (100)".
        /// </summary>
        public string DeviceModel => UpdateDeviceInfo.ModelName + " (" + UpdateDeviceInfo.ModelNumber + ")";
        public string Host => UpdateDeviceInfo.Host;

        public override string AffirmativeButtonText => "Apply";

        protected override Task OnAffirmativeAsync()
        {
            UsageReporting.ReportUsage(UsageReportingStrings.ConfigureDeviceDialogViewModel_Accept, "");
            return base.OnAffirmativeAsync();
        }

        protected override Task OnNegativeAsync()
        {
            UsageReporting.ReportUsage(UsageReportingStrings.ConfigureDeviceDialogViewModel_Cancel, "");
            return base.OnNegativeAsync();
        }

        protected override void OnDisposeManaged()
        {
            base.OnDisposeManaged();
        }
    }
}
