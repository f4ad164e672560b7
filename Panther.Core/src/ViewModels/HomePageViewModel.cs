/*
 * Runs the home page: it lists recent configuration files and recent devices, and offers commands
 * to connect, disconnect, open a configuration file, create a new one or reopen a recent entry.
 * Start builds item view models over the recent lists stored in the application settings, listens
 * to the device context and subscribes to removal messages. OnNavigatingFrom undoes all three and
 * clears both selections. Every path that opens a file goes through LoadConfiguration, which reads
 * the file, applies it to the device state and then leaves this page for the landing page of the
 * configuration's user role.
 */
using Panther.Core.Devices.Events;
using Panther.Core.MVVM;
using Panther.Core.Stores.IO;
using Panther.Core.ViewModels.ConfigurationEditor;
using Panther.Core.ViewModels.Dialogs;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using Panther.Core.Services;
using MvvmCross;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Extensions;
using Panther.Core.Model;
using Panther.Core.Providers;

namespace Panther.Core.ViewModels
{
    #region Home

    public class HomePageViewModel : BasePageWithOptionsViewModel<HomePageOptions>
    {
        /// <summary>
        /// Held from Start until OnNavigatingFrom, where UnsubscribeGuarded releases it through the
        /// ref parameter.
        /// </summary>
        private MvxSubscriptionToken _recentFileRemovedToken;
        private MvxSubscriptionToken _recentDeviceRemovedToken;

        #region Constructors

        public HomePageViewModel()
        {
        }

        #endregion

        /// <summary>
        /// Read straight from the application settings on each access, so removals made here change
        /// the stored list itself.
        /// </summary>
        public RecentFilesCollection RecentFiles => Application.ApplicationSettings.RecentFiles;

        public RecentDevicesCollection RecentDevices => Application.ApplicationSettings.RecentDevices;


        public ObservableViewModelCollection<RecentDeviceItemViewModel, RecentDevice> RecentDeviceViewModels { get; private set; }
        public ObservableViewModelCollection<RecentConfigurationItemViewModel, RecentConfiguration> RecentFileViewModels
        {
            get; private set;
        }


        public HomePageOptions Options { get; set; }
        public override void Prepare(HomePageOptions options)
        {
            Options = options;
        }

        public override void Start()
        {
            DeviceManagerService.DeviceContext.PropertyChanged += DeviceContext_PropertyChanged;

            // The factory passes each recent entry under the name recentItem when creating its
            // item view model.
            RecentDeviceViewModels = new ObservableViewModelCollection<RecentDeviceItemViewModel, RecentDevice>(RecentDevices,
                rd => ObjectCreator.Create<RecentDeviceItemViewModel>(new { recentItem = rd }));


            RecentFileViewModels = new ObservableViewModelCollection<RecentConfigurationItemViewModel, RecentConfiguration>(RecentFiles,
                rf => ObjectCreator.Create<RecentConfigurationItemViewModel>(new { recentItem = rf }));

            // The item view models only announce a removal; the lists they show are kept here.
            _recentFileRemovedToken = Messenger.Subscribe<RecentConfigurationRemovedMessage>(m => RemoveRecent(RecentFiles, (RecentConfiguration)m.RecentConfiguration));
            _recentDeviceRemovedToken = Messenger.Subscribe<RecentDeviceRemovedMessage>(m => RemoveRecent(RecentDevices, (RecentDevice)m.RecentDevice));
        }

        /// <summary>
        /// Shared by both removal subscriptions; T is RecentConfiguration or RecentDevice, and
        /// Application.Save runs after the removal so the shortened list is persisted.
        /// </summary>
        private void RemoveRecent<T>(ICollection<T> recentItems, T item)
        {
            recentItems.Remove(item);
            Application.Save();
        }
        /// <summary>
        /// This is async void, so the empty catch is the only thing that handles a failed load at
        /// startup. For Args {"a", "b"} only "a" is loaded.
        /// </summary>
        protected override async void OnNavigatingTo()
        {
            base.OnNavigatingTo();

            // Args may be null or empty; the null-conditionals make the comparison false in both
            // cases, so only a first argument is treated as a file to open.
            if (Options?.Args?.Length > 0)
            {
                try { await LoadConfiguration(Options.Args[0]); } catch { }
            }
        }
        /// <summary>
        /// Reverses the subscriptions made in Start, so the device context no longer raises changes
        /// on a page that is no longer shown.
        /// </summary>
        protected override void OnNavigatingFrom()
        {
            DeviceManagerService.DeviceContext.PropertyChanged -= DeviceContext_PropertyChanged;
            Messenger.UnsubscribeGuarded(ref _recentFileRemovedToken);
            Messenger.UnsubscribeGuarded(ref _recentDeviceRemovedToken);

            SelectedRecentFile = null;
            SelectedRecentDevice = null;
        }

        /// <summary>
        /// Any device context change re-raises every property, so the CanExecute and Can
        /// properties, which read the device state, are read again.
        /// </summary>
        void DeviceContext_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseAllPropertiesChanged();
        }

        #region SelectedRecentFile

        private RecentConfigurationItemViewModel _selectedRecentFile = null;

        public RecentConfigurationItemViewModel SelectedRecentFile
        {
            get => _selectedRecentFile;

            set
            {
                base.SetProperty(ref _selectedRecentFile, value, "SelectedRecentFile");
            }
        }

        #endregion
        #region SelectedRecentDevice

        private RecentDeviceItemViewModel _selectedRecentDevice = null;

        public RecentDeviceItemViewModel SelectedRecentDevice
        {
            get => _selectedRecentDevice;

            set
            {
                base.SetProperty(ref _selectedRecentDevice, value, "SelectedRecentDevice");
            }
        }

        #endregion


        /// <summary>
        /// The second argument matches the CanExecuteConnect property below, which reads the device
        /// state.
        /// </summary>
        [WCCommand("Connect", "CanExecuteConnect")]
        public async Task Connect()
        {
            UsageReporting.ReportUsage("Home_Connect", "");

            try
            {
                // Reconnects to the last device (in kiosk mode the kiosk file's host); a failed login is swallowed and
                // leaves the page unchanged.
                await DeviceManagerService.LoginAsync(Application.ConnectToLastDevice);
            }
            catch { }
        }
        public bool CanExecuteConnect
        {
            get { return DeviceManagerService.DeviceContext.State.CanConnectAsync; }
        }



        [WCCommand("Disconnect", "CanExecuteDisconnect")]
        public async Task Disconnect()
        {
            // This runs before the try block and reads the connection name and logged-in user
            // directly from the device context.
            UsageReporting.ReportUsage("Home_DisconnectFromDevice", DeviceManagerService.DeviceContext.Device.Connection.Name);

            try
            {
                // The progress dialog is disposed by the using block once DisconnectAsync finishes
                // or throws; the outer catch then swallows the exception.
                using (var progress = ObjectCreator.CreateAndStart<ProgressDialogViewModel>())
                {
                    progress.Title = "Disconnecting from your device";
                    progress.Message = "Please wait while we disconnect" +
                        "\nfrom your device" +
                        "\n\nHost: " + DeviceManagerService.DeviceContext.Device.Connection.Name +
                        "\nUsername: " + DeviceManagerService.DeviceContext.Device.LoggedInUser;

                    InteractionService.ShowProgressDialog(progress);

                    progress.Status = "Disconnecting...";

                    await DeviceManagerService.DeviceContext.State.DisconnectAsync(true, true);
                }
            }
            catch { }
        }

        public bool CanExecuteDisconnect
        {
            get { return DeviceManagerService.DeviceContext.State.CanDisconnectAsync; }
        }


        [WCCommand("ConfigurationLoad", "CanConfigurationLoad")]
        public async Task ConfigurationLoad()
        {
            UsageReporting.ReportUsage("Home_ConfigurationLoad", "");

            try
            {
                // Starts empty and is passed by ref; it is only used when TrySelectSingleFileLoad
                // returns true.
                var filename = "";
                if (InteractionService.TrySelectSingleFileLoad(ref filename, "", "Select configuration file to load.", Resources.LocalStrings.Vendor_Supported_FileExtensions))
                {
                    await LoadConfiguration(filename);

                    // Reached only after a load that did not throw, so a failed load records only
                    // the first usage event.
                    UsageReporting.ReportUsage("Home_ConfigurationLoad_Loaded", filename);
                }
            }
            catch { }
        }

        public bool CanConfigurationLoad
        {
            get { return DeviceManagerService.DeviceContext.State.CanConfigurationLoadAsync; }
        }


        /// <summary>
        /// Shares CanConfigurationLoad with ConfigurationLoad, so a recent file can be opened only
        /// in the states where a browsed file can.
        /// </summary>
        [WCCommand("LoadRecentFile", "CanConfigurationLoad")]
        public async Task LoadRecentFile()
        {
            try
            {
                // The pattern match skips everything when nothing is selected or the selected item
                // holds some other type.
                if (SelectedRecentFile?.RecentItem is RecentConfiguration recentLocalFile)
                {
                    UsageReporting.ReportUsage("Home_RecentFileLoad", recentLocalFile.FilePath);

                    if (Mvx.IoCProvider.Resolve<IFileStore>().FileExists(recentLocalFile.FilePath))
                    {
                        await LoadConfiguration(recentLocalFile.FilePath);

                        UsageReporting.ReportUsage("Home_RecentFileLoad_Loaded", recentLocalFile.FilePath);
                    }
                    else
                    {
                        UsageReporting.ReportUsage("Home_RecentFileLoad_Removed", recentLocalFile.FilePath);
                        // A missing file is removed from the recent list rather than opened. The
                        // notifications that follow refresh the bound list and the selection.
                        RecentFiles.Remove(recentLocalFile);

                        RaisePropertyChanged("RecentFiles");
                        RaisePropertyChanged("SelectedRecentFile");
                    }
                }
            }
            catch { }
        }

        [WCCommand("LoadRecentDevice", "CanConfigurationLoad")]
        public async Task LoadRecentDevice()
        {
            try
            {
                if (SelectedRecentDevice?.RecentItem is RecentDevice recentDevice)
                {
                    UsageReporting.ReportUsage("Home_RecentDeviceLoad", recentDevice.Host);

                    // Logs in by host alone. Unlike Connect, this path shows no progress dialog of
                    // its own.
                    await DeviceManagerService.LoginAsync(recentDevice.Host);
                }
            }
            catch { }
            finally
            {
                // Runs after success, after a swallowed failure and when nothing was selected, so
                // the device list never stays selected.
                SelectedRecentDevice = null;
            }
        }

        #region Load Configuration

        /// <summary>
        /// Exceptions propagate to the caller; each caller wraps this in try/catch. The steps must
        /// run in this order: the configuration service holds the loaded configuration only after
        /// LoadAsync, and the role used to choose the landing page is read from that configuration.
        /// </summary>
        async Task LoadConfiguration(string filename)
        {
            using (var progress = ObjectCreator.CreateAndStart<ProgressDialogViewModel>())
            {
                progress.Title = "Loading Configuration";
                progress.Message = "Please wait while we read\nyour configuration from the file.";
                InteractionService.ShowProgressDialog(progress);

                // Progress<T> calls the handler on the context captured when it is built, so
                // status text from LoadAsync reaches the dialog that way.
                var progressCallback = new Progress<string>((s) => { progress.Status = s; });
                await ConfigurationService.LoadAsync(filename, progressCallback);

                await DeviceManagerService.DeviceContext.State.LoadConfigurationAsync(ConfigurationService.Configuration);

                await NavigationService.Navigate(ProductService.GetLandingPageForUserRole(ConfigurationService.Configuration.Security.CurrentUserRole));
            }
        }


        /// <summary>
        /// Opens the configuration editor directly, with no file or device step.
        /// </summary>
        [WCCommand("ConfigurationNew", "CanConfigurationNew")]
        public Task ConfigurationNew()
        {
            UsageReporting.ReportUsage("Home_ShowConfigurationEditor", "");

            return NavigationService.Navigate<ConfigurationEditorPageViewModel>();
        }

        public bool CanConfigurationNew
        {
            get { return DeviceManagerService.DeviceContext.State.CanConfigurationNewAsync; }
        }
        #endregion

        /// <summary>
        /// No command in this class refers to this property; it exposes the device state's flag for
        /// binding.
        /// </summary>
        public bool CanViewUpdateProgress
        {
            get
            {
                return DeviceManagerService.DeviceContext.State.CanViewUpdateProgressAsync;
            }
        }

        /// <summary>
        /// The null second argument means no can-execute property is paired with this command.
        /// </summary>
        [WCCommand("StartLearning", null)]
        public void StartLearning()
        {
            UsageReporting.ReportUsage("Home_ShowStartLearning", "");

            Mvx.IoCProvider.Resolve<IApplicationService>().Open(Resources.LocalStrings.Home_VisitHelp_StartLearning);
        }
    }

    /// <summary>
    /// Carries the start-up arguments passed to Prepare; OnNavigatingTo reads only the first
    /// element of Args.
    /// </summary>
    public class HomePageOptions
    {
        #region Constructors

        public HomePageOptions()
        {
        }

        #endregion

        public string[] Args { get; set; }
    }

    #endregion
}
