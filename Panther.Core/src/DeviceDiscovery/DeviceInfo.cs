/*
 * Holds one discovered device's identity, network settings and state as change-notifying
 * properties. Discovery replies fill it through JSON deserialization, and UpdateFrom refreshes it
 * in place. The setters of ConnectionType, ConnectionState, FirmwareUpdateState and PowerMode also
 * raise a change for the computed DeviceStatus text, and the IPAddress setter does so for
 * IsDeviceIPConfigured, so views bound to derived values refresh. UpdateFrom derives the
 * firmware-update state from the incoming connection state instead of copying it.
 */
using System;
using System.Text;
using System.Text.Json.Serialization;
using Panther.Core.DeviceDiscovery.Helpers;
using Panther.Core.MVVM;
using Panther.Core.Networking;

namespace Panther.Core.DeviceDiscovery
{

	public class DeviceInfo : MvxModel
	{
		private PowerMode _powerMode;
		private string _host = "";
		private string _firmwareVersion = "";
		private string _serialNumber = "";
		private string _deviceName = "";
		private string _modelName = "";
		private string _modelNumber = "";
		private bool _dhcpEnabled;
		private bool _isSecureConnection;
		private ConnectionTypes _connectionType;
		private int _comPort = 0;
		/// <summary>
		/// Each address starts as a holder built from 0 rather than null, and DeviceName treats the
		/// address text "0" as having no address.
		/// </summary>
		private IPAddressHolder _ipAddress = new IPAddressHolder(0);
		private IPAddressHolder _ipSubnetMask = new IPAddressHolder(0);
		private IPAddressHolder _ipGateway = new IPAddressHolder(0);
		private int _commandPort;
		private ConnectionStates _connectionStates = ConnectionStates.Online;
		private string _userLoggedIn = "";
		private FirmwareUpdateStatus _firmwareUpdateState = FirmwareUpdateStatus.NotUpdating;

		public DateTime LastSeenIdentifyResponse { get; set; } = DateTime.MinValue;
		/// <summary>
		/// Identify rounds in a row this device has not answered (the discovery manager's count).
		/// </summary>
		public uint UnansweredBroadcastsCount { get; set; }
		/// <summary>
		/// Neither credential is copied by UpdateFrom or included in ToString.
		/// </summary>
		public string AdminUserName { get; set; } = "";
		public string AdminPassword { get; set; } = "";

		public DeviceInfo()
		{
		}

		public string Host
		{
			get => _host;
			set => Set(ref _host, value);
		}

		[JsonPropertyName("SoftwareVersion")]
		public string FirmwareVersion
		{
			get => _firmwareVersion;
			set => Set(ref _firmwareVersion, value);
		}

		public string SerialNumber
		{
			get => _serialNumber;
			set => Set(ref _serialNumber, value);
		}

		[JsonPropertyName("UserFriendlyName")]
		public string DeviceName
		{
			// Example: with a blank or unset name, a TCPIP device whose address text is "0" shows
			// its serial number, an RS232 device always shows the fixed label, and any other
			// connection type shows the serial number.
			get
			{
				//check if deviceName set and use that
				if (!string.IsNullOrWhiteSpace(_deviceName)) return _deviceName;
				//IP if not above 
				if (_connectionType == ConnectionTypes.TCPIP)
				{
					if (!"0".Equals(_ipAddress.ToString())) return _ipAddress.ToString();
				}
				else if (_connectionType == ConnectionTypes.RS232)
				{
					return "Serial port device";
				}

				//serial number if not above
				return _serialNumber;
			}
			set => Set(ref _deviceName, value);
		}

		public string ModelName
		{
			get => _modelName;
			set => Set(ref _modelName, value);
		}

		public PowerMode PowerMode
		{
			get => _powerMode;
			set
			{
				if (Set(ref _powerMode, value))
				{
					RaisePropertyChanged(nameof(DeviceStatus));
				}
			}
		}

		public bool IsStandbyMode => PowerMode == PowerMode.Standby;

		public string ModelNumber
		{
			get => _modelNumber;
			set => Set(ref _modelNumber, value);
		}

		public bool DhcpEnabled
		{
			get => _dhcpEnabled;
			set => Set(ref _dhcpEnabled, value);
		}

		/// <summary>
		/// The wire value is an integer, and only 1 reads as true.
		/// </summary>
		[JsonConverter(typeof(BooleanAsIntJsonConverter))]
		[JsonPropertyName("IsSecure")]
		public bool IsSecureConnection
		{
			get => _isSecureConnection;
			set => Set(ref _isSecureConnection, value);
		}


		public ConnectionTypes ConnectionType
		{
			get => _connectionType;
			set
			{
				if (Set(ref _connectionType, value))
				{
					RaisePropertyChanged(nameof(DeviceStatus));
				}
			}
		}

		public int ComPort
		{
			get => _comPort;
			set => Set(ref _comPort, value);
		}

		public IPAddressHolder IPAddress
		{
			get => _ipAddress;
			set
			{
				// Notifies IsDeviceIPConfigured only when Set reports that the address actually
				// changed.
				if (Set(ref _ipAddress, value) == true)
				{
					RaisePropertyChanged(nameof(IsDeviceIPConfigured));
				}
			}
		}

		public IPAddressHolder IPSubnetMask
		{
			get => _ipSubnetMask;
			set => Set(ref _ipSubnetMask, value);
		}

		public IPAddressHolder IPGateway
		{
			get => _ipGateway;
			set => Set(ref _ipGateway, value);
		}

		//used to determine if this device has valid ip configuration
		public bool IsDeviceIPConfigured => IPAddress.IsValid() && !IPAddress.IsLinkLocal();

		public int CommandPort
		{
			get => _commandPort;
			set => Set(ref _commandPort, value);
		}

		public ConnectionStates ConnectionState
		{
			get => _connectionStates;
			set
			{
				if (Set(ref _connectionStates, value))
				{
					RaisePropertyChanged(nameof(DeviceStatus));
				}
			}
		}

		public string UserLoggedIn
		{
			get => _userLoggedIn;
			set => Set(ref _userLoggedIn, value);
		}

		public FirmwareUpdateStatus FirmwareUpdateState
		{
			get => _firmwareUpdateState;
			set
			{
				if (Set(ref _firmwareUpdateState, value))
				{
					RaisePropertyChanged(nameof(DeviceStatus));
				}
			}
		}

		/// <summary>
		/// The text is built in two passes. The connection-type switch gives the TCPIP Offline or
		/// Configuring Network text, or the RS232 COM label. The firmware switch then overwrites it
		/// while an update is unpacking or applying; otherwise it replaces it with In_Use when a
		/// user is logged in, the device isn't Offline and the model name lacks "matrix". Example:
		/// RS232 on COM 3 yields "[ COM3 ] ", but with a logged-in user it becomes " [ In_Use ]",
		/// and an Online TCPIP device with no user yields empty text.
		/// </summary>
		public string DeviceStatus
		{
			get
			{
				string status = string.Empty;
				switch (ConnectionType)
				{
					case ConnectionTypes.TCPIP:
						switch (ConnectionState)
						{
							case ConnectionStates.Offline:
								status = "[ Offline ]";
								break;
							case ConnectionStates.ConfiguringNetwork:
								status = " [ Configuring Network ]";
								break;
						}

						break;

					case ConnectionTypes.RS232:
						//Serial network does not make sense, so it should show COM port info instead of IP
						status = ComPort == 0 ? "" : $"[ COM{ComPort} ] ";
						break;
				}

				switch (FirmwareUpdateState)
				{
					case FirmwareUpdateStatus.AwaitingLossOfPresence:
						status = " [ Unpacking Update ]";
						break;

					case FirmwareUpdateStatus.AwaitingReturnOfPresence:
						status = " [ Applying Update ]";
						break;

					default:
						// Contains is ordinal and case-sensitive here, so only a lowercase
						// "matrix" in the model name suppresses In_Use.
						if (!string.IsNullOrEmpty(UserLoggedIn) && ConnectionState != ConnectionStates.Offline && !ModelName.Contains("matrix")) status = " [ In_Use ]"; // Matrix does not use this information
						break;
				}

				return status;
			}
		}

		/// <summary>
		/// Copies through the property setters, so only values that differ raise notifications;
		/// Host, the admin credentials and UnansweredBroadcastsCount keep this instance's values.
		/// DeviceName reads the source's getter, so a source without a name passes its fallback
		/// (address, label or serial number), which then becomes this device's explicit name.
		/// </summary>
		public void UpdateFrom(DeviceInfo other)
		{
			FirmwareVersion = other.FirmwareVersion;
			SerialNumber = other.SerialNumber;
			DeviceName = other.DeviceName;
			ModelName = other.ModelName;
			ModelNumber = other.ModelNumber;
			PowerMode = other.PowerMode;
			DhcpEnabled = other.DhcpEnabled;
			ConnectionType = other.ConnectionType;
			ComPort = other.ComPort;
			IPAddress = other.IPAddress;
			IPSubnetMask = other.IPSubnetMask;
			IPGateway = other.IPGateway;
			CommandPort = other.CommandPort;
			ConnectionState = other.ConnectionState;
			LastSeenIdentifyResponse = other.LastSeenIdentifyResponse;
			UserLoggedIn = other.UserLoggedIn;
			IsSecureConnection = other.IsSecureConnection;
			FirmwareUpdateState = CoerceFirmwareUpdateStatus(other);
			// ComPort, UserLoggedIn and ModelName feed DeviceStatus but their setters don't raise
			// it, so this final notification refreshes the text once every field is copied.
			RaisePropertyChanged(nameof(DeviceStatus));
		}

		/// <summary>
		/// Moves an update through two presence checks using the source's connection state.
		/// Example: a device in AwaitingLossOfPresence whose source arrives Offline becomes
		/// AwaitingReturnOfPresence, and the next reply that isn't Offline turns it into
		/// NotUpdating. Every other combination, NotUpdating included, returns the current state
		/// unchanged, so this never starts an update.
		/// </summary>
		private FirmwareUpdateStatus CoerceFirmwareUpdateStatus(DeviceInfo other)
		{
			bool deviceDisappeared = other.ConnectionState == ConnectionStates.Offline;

			FirmwareUpdateStatus newUpdateState = FirmwareUpdateState;
			switch (FirmwareUpdateState)
			{
				case FirmwareUpdateStatus.AwaitingLossOfPresence:
					if (deviceDisappeared)
					{
						//Coerce Unpacking Update back to Applying Update (do not forward to Update Complete)
						newUpdateState = FirmwareUpdateStatus.AwaitingReturnOfPresence;
					}
					break;
				case FirmwareUpdateStatus.AwaitingReturnOfPresence:
					if (!deviceDisappeared)
					{
						//Coerce Applying Update back to idle ("Not Updating")
						newUpdateState = FirmwareUpdateStatus.NotUpdating;
					}
					break;
			}
			return newUpdateState;
		}

		/// <summary>
		/// Builds a one-line debug summary. An empty name, model, model number or user prints as
		/// two quote marks, and DeviceName prints its fallback rather than the stored value.
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();

			sb.Append("fw: ");
			sb.Append(FirmwareVersion);
			sb.Append(" sn: ");
			sb.Append(SerialNumber);
			sb.Append(" dn: ");
			sb.Append(string.IsNullOrEmpty(DeviceName) ? "\"\"" : DeviceName);
			sb.Append(" mn: ");
			sb.Append(string.IsNullOrEmpty(ModelName) ? "\"\"" : ModelName);
			sb.Append(" mno: ");
			sb.Append(string.IsNullOrEmpty(ModelNumber) ? "\"\"" : ModelNumber);
			sb.Append(" power: ");
			sb.Append(PowerMode);
			sb.Append(" DHCP: ");
			sb.Append(DhcpEnabled);
			sb.Append(" ct: ");
			sb.Append(ConnectionType);
			sb.Append(" cp: ");
			sb.Append(ComPort);
			sb.Append(" IPa: ");
			sb.Append(IPAddress);
			sb.Append(" IPsm: ");
			sb.Append(IPSubnetMask);
			sb.Append(" IPg: ");
			sb.Append(IPGateway);
			sb.Append(" Port: ");
			sb.Append(CommandPort);
			sb.Append(" cs: ");
			sb.Append(ConnectionState);
			sb.Append(" last: ");
			sb.Append(LastSeenIdentifyResponse);
			sb.Append(" UserLoggedIn: ");
			sb.Append(string.IsNullOrEmpty(UserLoggedIn) ? "\"\"" : UserLoggedIn);
			sb.Append(" fus: ");
			sb.Append(_firmwareUpdateState);

			return sb.ToString();
		}
	}
}
