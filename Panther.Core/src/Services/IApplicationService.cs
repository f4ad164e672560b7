using Panther.Core.DeviceDiscovery;
using Panther.Core.Licence;
using Panther.Core.Model;
using Panther.Core.Providers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Threading.Tasks;

namespace Panther.Core.Services
{
    /// <summary>
    /// Application-wide settings, device list, saved connection details and unit conversions.
    /// </summary>
    public interface IApplicationService
    {
        Version ApplicationVersion { get; }
        IDisplayUnitsProvider DisplayUnitsProvider { get; set; }
        IDictionary<string, string> AppSettings { get; set; }
        IApplicationSettings ApplicationSettings { get; set; }
        /// <summary>
        /// Overloads without a PixelMode leave the mode to the implementation.
        /// </summary>
        double WallPixelsToDisplayUnits(double wallPixels);
        double WallPixelsToDisplayUnits(double wallPixels, PixelMode pixelMode);
        double DisplayUnitsToWallPixels(double displayUnits, CultureInfo culture);
        double DisplayUnitsToWallPixels(double displayUnits, PixelMode pixelMode, CultureInfo culture);
        int DisplayUnitsToCanvasPoints(double displayUnits, double pixelSize);
        /// <summary>
        /// pixelSize throughout is the wall pixel size in microns, as the doc comments below state.
        /// </summary>
        double CanvasPointsToWallPixels(int canvasPointValue, double pixelSize);
        /// <summary>
        /// Convert from units to Microns.
        /// </summary>
        /// <param name="canvasPointValue">canvasPointValue</param>
        /// <param name="pixelSize">Wall pixel size in microns</param>
        double CanvasPointsToMicrons(int canvasPointValue, double pixelSize);
        /// <summary>
        /// Convert from units to Microns.
        /// </summary>
        /// <param name="canvasPointValue">canvasPointValue</param>
        /// <param name="pixelSize">Wall pixel size in microns</param>
        /// <param name="pixelMode">PixelMode (CanvasPoints or WallPixels)</param>
        double CanvasPointsToMicrons(int canvasPointValue, double pixelSize, PixelMode pixelMode);
        /// <summary>
        /// Convert from Microns to Canvas Pixels.
        /// </summary>
        /// <param name="microns">microns</param>
        /// <param name="pixelSize">Wall pixel size in microns</param>
        int MicronsToCanvasPoints(double microns, double pixelSize);
        /// <param name="microns">microns</param>
        /// <param name="pixelSize">Resolved wall pixel size in microns. When canvas is mixed use resolved wall pixel size value for size calculations</param>
        /// <param name="pixelMode">Canvas Points or WallPixels</param>
        int MicronsToCanvasPoints(double microns, double pixelSize, PixelMode pixelMode);
        /// <summary>
        /// Converts wall pixels to canvas points for the given wall pixel size.
        /// </summary>
        int WallPixelsToCanvasPoints(double wallPixels, double pixelSize);
        ObservableCollection<DeviceInfo> Devices { get; }
        string Open(string pathToHelpFile);
        void Save();
        Task CheckDesktopResolutionAsync();
        Task<bool> RequestCloseAsync();
        /// <summary>
        /// Details of the last connection, read-only here.
        /// </summary>
        string ConnectToDeviceLastUsername { get; }
        string ConnectToDevicePassword { get; }
        string ConnectToLastDevice { get; }
        LicenseInfo LicenseInfo { get; set; }
        /// <summary>
        /// Window state is saved and loaded as a pair.
        /// </summary>
        void SaveWindowState();
        void LoadWindowState();
    }
}
