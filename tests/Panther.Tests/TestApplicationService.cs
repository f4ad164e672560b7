/*
 * Implements the application service in memory for tests, with settings, devices and opened help
 * paths held only for the service's lifetime. Each unit conversion goes through one display-units
 * provider, using the pixel mode and display units read from the application settings at the time
 * of the call, unless the caller passes a pixel mode. The application settings are made on first
 * read, so the first conversion or last-used lookup creates them. Saving, window state and the
 * desktop resolution check do nothing, and a close request is granted.
 */
using System.Collections.ObjectModel;
using System.Globalization;
using Panther.Core.DeviceDiscovery;
using Panther.Core.Licence;
using Panther.Core.Model;
using Panther.Core.Providers;
using Panther.Core.Services;

namespace Panther.Tests
{
    /// <summary>
    /// The application service with its settings and lists kept in memory (Panther.WPF's own keeps them on disk);
    /// units converted as the editor's settings say.
    /// </summary>
    public sealed class TestApplicationService : IApplicationService
    {
        /// <summary>
        /// The one provider that every conversion below calls; the DisplayUnitsProvider property's
        /// setter discards what it is given, so this instance stays in use.
        /// </summary>
        private readonly IDisplayUnitsProvider _units = new DisplayUnitsProvider();

        public Version ApplicationVersion { get; } = new Version(1, 0);
        public IDisplayUnitsProvider DisplayUnitsProvider { get => _units; set { } }
        public IDictionary<string, string> AppSettings { get; set; } = new Dictionary<string, string>();
        private IApplicationSettings _settings;

        // Made on first use, in the program's container (the settings take its messenger).
        public IApplicationSettings ApplicationSettings { get => _settings ??= new ApplicationSettings(); set => _settings = value; }
        public ObservableCollection<DeviceInfo> Devices { get; } = new ObservableCollection<DeviceInfo>();
        public LicenseInfo LicenseInfo { get; set; }
        /// <summary>
        /// Settings that hold null come back as empty strings, and the password is empty in every
        /// case, so callers get no null here.
        /// </summary>
        public string ConnectToDeviceLastUsername => ApplicationSettings.ConnectToDeviceLastUsername ?? "";
        public string ConnectToDevicePassword => "";
        public string ConnectToLastDevice => ApplicationSettings.DeviceLastConnectTo ?? "";

        /// <summary>
        /// Read afresh on each conversion, so a settings change applies to the next call.
        /// </summary>
        private PixelMode Mode => ApplicationSettings.EditorPixelMode;
        private DisplayUnits Units => ApplicationSettings.EditorDisplayUnits;

        public double WallPixelsToDisplayUnits(double wallPixels) => _units.WallPixelsToDisplayUnits(wallPixels, Mode, Units);
        /// <summary>
        /// An explicit pixel mode replaces only the mode; the display units still come from the
        /// settings.
        /// </summary>
        public double WallPixelsToDisplayUnits(double wallPixels, PixelMode pixelMode) => _units.WallPixelsToDisplayUnits(wallPixels, pixelMode, Units);
        public double DisplayUnitsToWallPixels(double displayUnits, CultureInfo culture) => _units.DisplayUnitsToWallPixels(displayUnits, Mode, Units, culture);
        public double DisplayUnitsToWallPixels(double displayUnits, PixelMode pixelMode, CultureInfo culture) => _units.DisplayUnitsToWallPixels(displayUnits, pixelMode, Units, culture);
        public int DisplayUnitsToCanvasPoints(double displayUnits, double pixelSize) => _units.DisplayUnitsToCanvasPoints(displayUnits, pixelSize, Mode, Units);
        /// <summary>
        /// These conversions take no display units and use only the pixel mode and the pixel size.
        /// </summary>
        public double CanvasPointsToWallPixels(int canvasPointValue, double pixelSize) => _units.CanvasPointsToWallPixels(canvasPointValue, pixelSize, Mode);
        public double CanvasPointsToMicrons(int canvasPointValue, double pixelSize) => _units.CanvasPointsToMicrons(canvasPointValue, pixelSize, Mode);
        public double CanvasPointsToMicrons(int canvasPointValue, double pixelSize, PixelMode pixelMode) => _units.CanvasPointsToMicrons(canvasPointValue, pixelSize, pixelMode);
        public int MicronsToCanvasPoints(double microns, double pixelSize) => _units.MicronsToCanvasPoints(microns, pixelSize, Mode);
        public int MicronsToCanvasPoints(double microns, double pixelSize, PixelMode pixelMode) => _units.MicronsToCanvasPoints(microns, pixelSize, pixelMode);
        public int WallPixelsToCanvasPoints(double wallPixels, double pixelSize) => _units.WallPixelsToCanvasPoints(wallPixels, pixelSize, Mode);
        /// <summary>What the program opened (help pages).</summary>
        public List<string> Opened { get; } = new List<string>();

        /// <summary>
        /// Records the path so a test can check what was opened, and returns the same string
        /// unchanged.
        /// </summary>
        public string Open(string pathToHelpFile)
        {
            Opened.Add(pathToHelpFile);
            return pathToHelpFile;
        }
        public void Save() { }
        public Task CheckDesktopResolutionAsync() => Task.CompletedTask;
        /// <summary>
        /// Every close request is granted, so nothing is ever asked before closing.
        /// </summary>
        public Task<bool> RequestCloseAsync() => Task.FromResult(true);
        public void SaveWindowState() { }
        public void LoadWindowState() { }
    }
}
