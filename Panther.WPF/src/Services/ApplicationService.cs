/*
 * Holds the program's settings and desktop state behind IApplicationService. The first read of
 * ApplicationSettings creates the settings object through LoadSettings and fills it from the JSON
 * file if one exists. From then on, each ApplicationSettingsChanged rewrites the whole file
 * through Save. The unit conversions pass the pixel mode and display units from those settings to
 * the IDisplayUnitsProvider, and the overloads that take a PixelMode use it in place of the
 * setting. The window's place goes to a separate small text file, written by SaveWindowState and
 * read back by LoadWindowState, and both files sit in a Settings folder under the user's
 * documents.
 */
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows;
using MvvmCross;
using MvvmCross.IoC;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Panther.Core.DeviceDiscovery;
using Panther.Core.Licence;
using Panther.Core.Model;
using Panther.Core.Providers;
using Panther.Core.Services;
using Panther.Core.Stores.IO;
using Panther.Core.ViewModels.Dialogs;

namespace Panther.WPF.Services
{
    /// <summary>
    /// The program's own state: the application settings (kept as JSON in the documents folder, saved on every
    /// change and on close), the units conversions in the editor's pixel mode and display units, the units found,
    /// the help, the desktop-size check, the close request and the main window's place.
    /// </summary>
    public class ApplicationService : IApplicationService
    {
        private const string SettingsDirectory = "Settings";
        private const string SettingsFileName = "ApplicationSettings.json";
        private const string WindowStateFileName = "WindowState.txt";

        // The layout the program is drawn for; a smaller desktop is offered UI scaling.
        private const double MinimumDesktopWidth = 1280;
        private const double MinimumDesktopHeight = 800;

        /// <summary>
        /// Replace makes a list or object read from the file take the place of its default in the
        /// new ApplicationSettings; with Json.NET's default reuse, a list would be appended to its
        /// defaults.
        /// </summary>
        private static readonly JsonSerializerSettings SettingsJson = new JsonSerializerSettings
        {
            ContractResolver = new InterfaceContractResolver(typeof(IApplicationSettings)),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            Formatting = Formatting.Indented
        };

        /// <summary>
        /// Null until ApplicationSettings is first read. Save checks this field, not the property,
        /// so saving never triggers a load.
        /// </summary>
        private IApplicationSettings _applicationSettings;
        private IDisplayUnitsProvider _displayUnitsProvider;

        public ApplicationService()
        {
        }

        [MvxInject]
        public IInteractionService InteractionService { get; set; }

        public Version ApplicationVersion => (Assembly.GetEntryAssembly() ?? typeof(ApplicationService).Assembly).GetName().Version;

        public IDisplayUnitsProvider DisplayUnitsProvider
        {
            // Resolved from the IoC container on first use unless a provider has been set.
            get => _displayUnitsProvider ??= Mvx.IoCProvider.Resolve<IDisplayUnitsProvider>();
            set => _displayUnitsProvider = value;
        }

        public IDictionary<string, string> AppSettings { get; set; } = new Dictionary<string, string>();

        public IApplicationSettings ApplicationSettings
        {
            // Reading this property is what loads the settings, and Save writes nothing until it
            // has been read once.
            get => _applicationSettings ??= LoadSettings();
            set => _applicationSettings = value;
        }

        public ObservableCollection<DeviceInfo> Devices { get; } = new ObservableCollection<DeviceInfo>();

        public LicenseInfo LicenseInfo { get; set; }

        /// <summary>
        /// A null stored value reads as empty, so callers never get null.
        /// </summary>
        public virtual string ConnectToDeviceLastUsername => ApplicationSettings.ConnectToDeviceLastUsername ?? "";

        /// <summary>
        /// Passwords are not stored: the login dialog starts empty.
        /// </summary>
        public virtual string ConnectToDevicePassword => "";

        public virtual string ConnectToLastDevice => ApplicationSettings.DeviceLastConnectTo ?? "";

        private PixelMode PixelMode => ApplicationSettings.EditorPixelMode;

        private DisplayUnits DisplayUnits => ApplicationSettings.EditorDisplayUnits;

        /// <summary>
        /// Overloads without a PixelMode use the editor's setting. Those that convert to or from
        /// display units always take the units from the settings, whichever overload is used.
        /// </summary>
        public double WallPixelsToDisplayUnits(double wallPixels) => WallPixelsToDisplayUnits(wallPixels, PixelMode);

        public double WallPixelsToDisplayUnits(double wallPixels, PixelMode pixelMode) =>
            DisplayUnitsProvider.WallPixelsToDisplayUnits(wallPixels, pixelMode, DisplayUnits);

        public double DisplayUnitsToWallPixels(double displayUnits, CultureInfo culture) =>
            DisplayUnitsToWallPixels(displayUnits, PixelMode, culture);

        public double DisplayUnitsToWallPixels(double displayUnits, PixelMode pixelMode, CultureInfo culture) =>
            DisplayUnitsProvider.DisplayUnitsToWallPixels(displayUnits, pixelMode, DisplayUnits, culture);

        public int DisplayUnitsToCanvasPoints(double displayUnits, double pixelSize) =>
            DisplayUnitsProvider.DisplayUnitsToCanvasPoints(displayUnits, pixelSize, PixelMode, DisplayUnits);

        public double CanvasPointsToWallPixels(int canvasPointValue, double pixelSize) =>
            DisplayUnitsProvider.CanvasPointsToWallPixels(canvasPointValue, pixelSize, PixelMode);

        public double CanvasPointsToMicrons(int canvasPointValue, double pixelSize) =>
            CanvasPointsToMicrons(canvasPointValue, pixelSize, PixelMode);

        public double CanvasPointsToMicrons(int canvasPointValue, double pixelSize, PixelMode pixelMode) =>
            DisplayUnitsProvider.CanvasPointsToMicrons(canvasPointValue, pixelSize, pixelMode);

        public int MicronsToCanvasPoints(double microns, double pixelSize) => MicronsToCanvasPoints(microns, pixelSize, PixelMode);

        public int MicronsToCanvasPoints(double microns, double pixelSize, PixelMode pixelMode) =>
            DisplayUnitsProvider.MicronsToCanvasPoints(microns, pixelSize, pixelMode);

        public int WallPixelsToCanvasPoints(double wallPixels, double pixelSize) =>
            DisplayUnitsProvider.WallPixelsToCanvasPoints(wallPixels, pixelSize, PixelMode);

        /// <summary>
        /// Opens a help page or file with the shell; {APPVERSION2} and {APPVERSION4} in it become the program's
        /// version. Returns what was opened, for the usage report.
        /// </summary>
        public virtual string Open(string pathToHelpFile)
        {
            var url = pathToHelpFile.Replace("{APPVERSION2}", ApplicationVersion.ToString(2))
                .Replace("{APPVERSION4}", ApplicationVersion.ToString(4));
            Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
            return url;
        }

        public void Save()
        {
            if (_applicationSettings == null)
            {
                return;
            }
            // The whole file is rewritten on each call and holds only the properties
            // IApplicationSettings declares.
            File.WriteAllText(SettingsFilePath(SettingsFileName), JsonConvert.SerializeObject(_applicationSettings, SettingsJson));
        }

        /// <summary>
        /// On a desktop smaller than the program's layout, offers UI scaling unless the user asked not to be asked
        /// again or scaling is on already.
        /// </summary>
        public async Task CheckDesktopResolutionAsync()
        {
            var settings = ApplicationSettings;
            var workArea = SystemParameters.WorkArea;
            // Example: a work area of 1366 by 728 is wide enough but not tall enough, so the
            // dialog is shown; both sides must reach the minimum to skip it.
            if (!settings.ShowLowDesktopResolutionDialog || settings.IsUIScaling
                || (workArea.Width >= MinimumDesktopWidth && workArea.Height >= MinimumDesktopHeight))
            {
                return;
            }

            var dialog = ObjectCreator.CreateAndStart<LowDesktopResoluionDialogViewModel>(null);
            dialog.Create();
            await InteractionService.ShowContentDialogAsync(dialog);
            // Only a ticked box changes the setting; closing the dialog without it means the
            // dialog can appear again at the next check.
            if ((dialog.ButtonBarContent as DontShowAgainButtonBarContent)?.IsChecked == true)
            {
                settings.ShowLowDesktopResolutionDialog = false;
            }
        }

        /// <summary>
        /// Closing is asked about only when the open configuration has unsaved changes (the blank one has nothing to save).
        /// </summary>
        public virtual async Task<bool> RequestCloseAsync()
        {
            // Resolved on each call, so the configuration open at the moment of closing is the one
            // checked.
            var configuration = Mvx.IoCProvider.Resolve<IConfigurationService>().Configuration;
            if (configuration == null || configuration.IsBlank || !configuration.HasChanges())
            {
                return true;
            }

            var button = await InteractionService.ShowContentDialogAsync("Unsaved changes",
                "The configuration has changes that are not saved. Close the program anyway?",
                MessageDialogOptions.DestructiveAffirmativeAndNegative,
                new DialogSettings { AffirmativeButtonText = "Close", NegativeButtonText = "Cancel" });
            // Any other button keeps the program open.
            return button == MessageDialogButtons.Affirmative;
        }

        public virtual void SaveWindowState()
        {
            var window = Application.Current?.MainWindow;
            // With no main window, nothing is written and the file keeps its last contents.
            if (window == null)
            {
                return;
            }
            // RestoreBounds is the normal-state rectangle, so a maximized window saves the size it
            // returns to; the state follows it, as in 100,50,1280,800,Maximized.
            var bounds = window.RestoreBounds;
            var state = string.Join(",", new[] { bounds.Left, bounds.Top, bounds.Width, bounds.Height }
                .Select(v => v.ToString(CultureInfo.InvariantCulture))) + "," + window.WindowState;
            File.WriteAllText(SettingsFilePath(WindowStateFileName), state);
        }

        /// <summary>
        /// Puts the main window back where it was, if that place is still on the desktop.
        /// </summary>
        public virtual void LoadWindowState()
        {
            var window = Application.Current?.MainWindow;
            var path = SettingsFilePath(WindowStateFileName);
            if (window == null || !File.Exists(path))
            {
                return;
            }

            var parts = File.ReadAllText(path).Split(',');
            var numbers = parts.Take(4).Select(p => double.TryParse(p, NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : double.NaN).ToArray();
            // Any of these makes the file ignored, and the window keeps its defaults: a part count
            // other than five, a number that did not parse (NaN from the line above), or a width
            // or height that is not positive.
            if (parts.Length != 5 || numbers.Any(double.IsNaN) || numbers[2] <= 0 || numbers[3] <= 0)
            {
                return;
            }

            var bounds = new Rect(numbers[0], numbers[1], numbers[2], numbers[3]);
            var desktop = new Rect(SystemParameters.VirtualScreenLeft, SystemParameters.VirtualScreenTop,
                SystemParameters.VirtualScreenWidth, SystemParameters.VirtualScreenHeight);
            // Any overlap with the virtual screen is enough, so a window that lay mostly on a
            // monitor that is now gone can come back partly off screen.
            if (desktop.IntersectsWith(bounds))
            {
                window.WindowStartupLocation = WindowStartupLocation.Manual;
                window.Left = bounds.Left;
                window.Top = bounds.Top;
                window.Width = bounds.Width;
                window.Height = bounds.Height;
            }
            // Only Maximized is restored; a window closed while minimized or normal opens in the
            // normal state at the saved bounds.
            if (Enum.TryParse(parts[4], out WindowState windowState) && windowState == WindowState.Maximized)
            {
                window.WindowState = WindowState.Maximized;
            }
        }

        private ApplicationSettings LoadSettings()
        {
            var settings = new ApplicationSettings();
            // The service's before it is filled: the pixel mode's setter publishes to services that read the settings.
            _applicationSettings = settings;
            var path = SettingsFilePath(SettingsFileName);
            if (File.Exists(path))
            {
                try
                {
                    // A read of ApplicationSettings during this call gets settings through the
                    // field set above, instead of finding the field null and starting a second
                    // LoadSettings.
                    JsonConvert.PopulateObject(File.ReadAllText(path), settings, SettingsJson);
                }
                catch (JsonException ex)
                {
                    // A damaged file starts the settings afresh; it is overwritten on the next save.
                    MvvmCross.MvxOldLog.TaggedError(nameof(ApplicationService), "Application settings could not be read", ex);
                }
            }
            // Save is attached only after filling and Completed, so changes raised while loading
            // do not write the file back.
            settings.Completed();
            settings.ApplicationSettingsChanged += (s, e) => Save();
            return settings;
        }

        private static string SettingsFilePath(string fileName)
        {
            // The file store is resolved on each call; no path is cached.
            var directory = Mvx.IoCProvider.Resolve<IFileStore>().GetOrCreateDirectoryInMyDocuments(SettingsDirectory);
            return Path.Combine(directory, fileName);
        }

        /// <summary>
        /// Writes and reads only the properties an interface declares.
        /// </summary>
        private class InterfaceContractResolver : DefaultContractResolver
        {
            private readonly Type _interfaceType;
            private readonly HashSet<string> _names;

            public InterfaceContractResolver(Type interfaceType)
            {
                _interfaceType = interfaceType;
                // Type.GetProperties on an interface does not include the properties of the
                // interfaces it extends, so only the properties declared on the given interface
                // itself are kept.
                _names = interfaceType.GetProperties().Select(p => p.Name).ToHashSet();
            }

            protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
            {
                var properties = base.CreateProperties(type, memberSerialization);
                // Other types keep all their properties.
                return _interfaceType.IsAssignableFrom(type)
                    ? properties.Where(p => _names.Contains(p.PropertyName)).ToList()
                    : properties;
            }
        }
    }
}
