namespace Panther.Core.Model
{
    using MvvmCross.Plugin.Messenger;
    using Panther.Core.MVVM;
    using Panther.Core.Services;
    using System;
    using System.Text;

    /// <summary>
    /// The Application settings as stored in the applications settings XML file.
    /// </summary>
    public class ApplicationSettings : MvxModel, IApplicationSettings
    {
        public event EventHandler? ApplicationSettingsChanged;

        /// <summary>
        /// The default log limit is 1000000 messages; the undo depth defaults to 100 steps.
        /// </summary>
        private uint _maxLogMessages = 1000000;
        private IMvxMessenger? _messenger;
        private string _deviceLastConnectTo = "";
        private bool _shouldTrackUsage;
        private string _defaultLanguage = null!;
        private string _connectToDeviceLastUsername = null!;
        private string _connectToSerialDeviceLastPortName = null!;
        private string _eztvServerIpAddress = "192.168.0.2";
        /// <summary>
        /// The password is kept Base64 encoded; the property encodes and decodes it, so this field
        /// must hold valid Base64.
        /// </summary>
        private string _eztvServerPassword = "Y2hhbmdlbWU=";
        private DisplayUnits _editorDisplayUnits;
        private PixelMode _editorPixelMode;
        private DisplayUnits _previousDisplayUnits;
        private bool _showLowDesktopResolutionDialog = true;
        private DashboardExecutionMode _dashboardExecutionMode;
        private int _maxUndoSteps = 100;
        private bool _isSecureConnection;
        private bool _isUIScaling;

        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationSettings"/> class.
        /// </summary>
        public ApplicationSettings() : base()
        {
            _messenger = MvvmCross.Mvx.IoCProvider!.Resolve<IMvxMessenger>();

            RecentFiles = new();
            RecentDevices = new();
        }

        protected override void OnClosing()
        {
        }

        protected override void OnClosed()
        {
        }

        /// <summary>
        /// The change event is wired here and not in the constructor, so changes made while the
        /// settings load do not raise it. Calling this more than once adds duplicate handlers.
        /// </summary>
        public void Completed()
        {
            this.PropertyChanged += (s, p) => ApplicationSettingsChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// If true collects usage statistics on the card
        /// </summary>
        public bool ShouldTrackUsage
        {
            get => _shouldTrackUsage;
            set => Set(ref _shouldTrackUsage, value);
        }

        /// <summary>
        /// Gets or sets the logging limit.
        /// </summary>
        /// <value>
        /// The logging limit.
        /// </value>
        public uint MaxLogMessages
        {
            get => _maxLogMessages;
            set => Set(ref _maxLogMessages, value);
        }

        /// <summary>
        /// Gets or sets the default language to use when a device starts up.
        /// </summary>
        /// <value>
        /// The language.
        /// </value>
        public string DefaultLanguage
        {
            get => _defaultLanguage;
            set => Set(ref _defaultLanguage, value);
        }

        /// <summary>
        /// Last IP_Address used to connect to a device.
        /// </summary>
        /// <value>
        /// The address.
        /// </value>
        public string DeviceLastConnectTo
        {
            get => _deviceLastConnectTo;
            set => Set(ref _deviceLastConnectTo, value);
        }

        /// <summary>
        /// Username used to connect to last device.
        /// </summary>
        public string ConnectToDeviceLastUsername
        {
            get => _connectToDeviceLastUsername;
            set => Set(ref _connectToDeviceLastUsername, value);
        }

        /// <summary>
        /// Last COM port name used to connect to a device.
        /// </summary>
        /// <value>
        /// The port name.
        /// </value>
        public string ConnectToSerialDeviceLastPortName
        {
            get => _connectToSerialDeviceLastPortName;
            set => Set(ref _connectToSerialDeviceLastPortName, value);
        }

        /// <summary>
        /// Gets or sets the IP address of the default EZTV server.
        /// </summary>
        public string EztvServerIpAddress
        {
            get => _eztvServerIpAddress;
            set => Set(ref _eztvServerIpAddress, value);
        }

        /// <summary>
        /// Gets or sets the password for the EZTV server.
        /// </summary>
        public string EztvServerPassword
        {
            // Base64 is only an encoding, not encryption; anyone who can read the settings file
            // can recover the password.
            get => Encoding.UTF8.GetString(Convert.FromBase64String(_eztvServerPassword));
            set => Set(ref _eztvServerPassword, Convert.ToBase64String(Encoding.UTF8.GetBytes(value)));
        }

        /// <summary>
        /// Gets or sets the most recent filenames.
        /// </summary>
        /// <value>
        /// The most recent filenames.
        /// </value>
        public RecentFilesCollection RecentFiles { get; set; }

        /// <summary>
        /// Gets or sets the most recent devices.
        /// </summary>
        /// <value>
        /// The most recent devices.
        /// </value>
        public RecentDevicesCollection RecentDevices { get; set; }

        /// <summary>
        /// Gets or sets the editor display units.
        /// </summary>
        /// <value>
        /// The editor display units.
        /// </value>
        public DisplayUnits EditorDisplayUnits
        {
            get => _editorDisplayUnits;
            set 
            {
                Set(ref _editorDisplayUnits, value); 

                // The last chosen units are remembered so they can be restored when leaving canvas
                // pixel mode.
                _previousDisplayUnits = _editorDisplayUnits;
            }
        }

        /// <summary>
        /// Gets or sets the editor pixel mode.
        /// </summary>
        /// <value>
        /// The editor pixel mode.
        /// </value>
        public PixelMode EditorPixelMode
        {
            get => _editorPixelMode;
            set 
            { 
                Set(ref _editorPixelMode, value);

                // Entering canvas mode saves the current units; leaving it restores them through
                // the setter, which stores them again.
                if (_editorPixelMode == PixelMode.Canvas)
                {
                    _previousDisplayUnits = EditorDisplayUnits;
                }
                else
                {
                    EditorDisplayUnits = _previousDisplayUnits;
                }

                // The changing message is published before the changed message, and both are sent
                // even when the mode did not change.
                _messenger?.Publish(new ViewModels.EditorPixelModeChangingMessage(this));

                _messenger?.Publish(new ViewModels.EditorPixelModeChangedMessage(this));
            }
        }

        /// <summary>
        /// Gets or sets how the dashboard content is executed.
        /// </summary>
        public DashboardExecutionMode DashboardExecutionMode
        {
            get => _dashboardExecutionMode;
            set => Set(ref _dashboardExecutionMode, value);
        }

        /// <summary>
        /// Whether a TLS connection is used for device communication.
        /// </summary>
        public bool IsSecureConnection
        {
            get => _isSecureConnection;
            set => Set(ref _isSecureConnection, value);
        }

        /// <summary>
        /// Whether UI scaling is used.
        /// </summary>
        public bool IsUIScaling
        {
            get => _isUIScaling;
            set => Set(ref _isUIScaling, value);
        }

        public bool ShowLowDesktopResolutionDialog
        {
            get => _showLowDesktopResolutionDialog;
            set => Set(ref _showLowDesktopResolutionDialog, value);
        }

        /// <summary>
        /// Gets or sets the multi-value maximum undo steps. 
        /// </summary>
        public int MaxUndoSteps
        {
            get => _maxUndoSteps;
            set => Set(ref _maxUndoSteps, value);
        }
    }
}
