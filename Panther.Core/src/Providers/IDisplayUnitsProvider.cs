/*
 * Converts lengths between wall pixels, display units (inches or millimetres), canvas points and
 * microns, each conversion taking the PixelMode in force. Only DisplayUnitsToWallPixels takes a
 * CultureInfo. Conversions to canvas points return ints; the others return doubles.
 */
using Panther.Core.Services;
using System.Globalization;

namespace Panther.Core.Providers
{
    public interface IDisplayUnitsProvider
    {
        double WallPixelsToDisplayUnits(double wallPixels, PixelMode pixelMode, DisplayUnits displayUnits);

        double DisplayUnitsToWallPixels(double displayValue, PixelMode pixelMode, DisplayUnits displayUnits, CultureInfo culture);

        int DisplayUnitsToCanvasPoints(double displayValue, double pixelSize, PixelMode pixelMode, DisplayUnits displayUnits);

        double CanvasPointsToMicrons(int canvasPointValue, double pixelSize, PixelMode pixelMode);

        double CanvasPointsToWallPixels(int canvasPointValue, double pixelSize, PixelMode pixelMode);

        int MicronsToCanvasPoints(double microns, double pixelSize, PixelMode pixelMode);

        int WallPixelsToCanvasPoints(double microns, double pixelSize, PixelMode pixelMode);
    }
}
