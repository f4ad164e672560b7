/*
 * Converts lengths between display units, canvas points and wall values for two pixel modes. In
 * Physical mode, display units are scaled by microns per inch or per millimetre, and canvas points
 * are scaled by the pixel size passed to each call. In Canvas mode, the unit divisor is 1 and a
 * canvas point equals a micron. Conversions that end in canvas points first produce microns and
 * then finish in MicronsToCanvasPoints. All unit scaling comes from GetUnitDivisor, so an
 * unsupported mode or unit throws NotImplementedException.
 */
using System;
using System.Globalization;
using Panther.Core.Services;
using Panther.Core.ViewModels;

namespace Panther.Core.Providers
{
    public class DisplayUnitsProvider : IDisplayUnitsProvider
    {
        private const int MICRONS_PER_INCH = 25400;
        private const int MICRONS_PER_MM = 1000;
        /// <summary>
        /// Magnitude below which WallPixelsToDisplayUnits reports zero in Physical mode; for
        /// example, 99 gives 0, while 100 in millimetres gives 0.1.
        /// </summary>
        private const int MIN_MICRONS = 100;

        public double WallPixelsToDisplayUnits(double value, PixelMode pixelMode, DisplayUnits displayUnits)
        {
            // Canvas mode returns before the near-zero cut, so small values keep their exact value
            // there.
            if (pixelMode == PixelMode.Canvas)
                return value;

            if (value > -MIN_MICRONS && value < MIN_MICRONS)
                return 0;

            // The value is divided by microns per unit, so it is taken as microns here; for
            // example, 12700 in inches gives 0.5.
            return value / GetUnitDivisor(pixelMode, displayUnits);
        }
        
        public double DisplayUnitsToWallPixels(double displayValue, PixelMode pixelMode, DisplayUnits displayUnits, CultureInfo culture)
        {
            // Inverse of the division in WallPixelsToDisplayUnits, but without the near-zero cut;
            // for example, 0.5 inches gives 12700.
            return displayValue * GetUnitDivisor(pixelMode, displayUnits);
        }

        public int DisplayUnitsToCanvasPoints(double displayValue, double pixelSize, PixelMode pixelMode, DisplayUnits displayUnits)
        {
            var microns = displayValue * GetUnitDivisor(pixelMode, displayUnits);
            // The cast truncates toward zero before any rounding: 0.001 inches is 25.4 microns,
            // which becomes 25, and with pixelSize 10 that gives 2.5, which rounds to 2.
            return MicronsToCanvasPoints((int) microns, pixelSize, pixelMode);
        }

        public double CanvasPointsToMicrons(int canvasPointValue, double pixelSize, PixelMode pixelMode)
        {
            double microns;
            switch (pixelMode)
            {
                case PixelMode.Physical:
                    // In Physical mode one canvas point spans pixelSize microns; for example, 40
                    // points at pixel size 2.5 give 100 microns.
                    microns = canvasPointValue * pixelSize  ;
                    break;
                case PixelMode.Canvas:
                    microns = canvasPointValue;
                    break;
                default:
                    throw new NotImplementedException();
            }

            return microns;
        }

        public double CanvasPointsToWallPixels(int canvasPointValue, double pixelSize, PixelMode pixelMode)
        {
            var microns = CanvasPointsToMicrons(canvasPointValue, pixelSize, pixelMode);
            return WallPixelHelper.MicronsToWallPixels(microns);
        }
        
        public int MicronsToCanvasPoints(double value, double pixelSize, PixelMode pixelMode)
        {
            double result;
            switch (pixelMode)
            {
                case PixelMode.Physical:
                    result = value / pixelSize;
                    break;
                case PixelMode.Canvas:
                    result = value;
                    break;

                default:
                    throw new NotImplementedException();
            }

            // Math.Round with no mode rounds halves to the even neighbour, so 2.5 becomes 2 and
            // 3.5 becomes 4; the cast to int comes after rounding.
            return (int) Math.Round(result, 0);
        }

        public int WallPixelsToCanvasPoints(double value, double pixelSize, PixelMode pixelMode)
        {
            // The wall value is turned into microns by WallPixelHelper and then gets the same
            // pixel-size division and rounding as any other micron value.
            var microns = WallPixelHelper.WallPixelsToMicrons(value, pixelMode);
            return MicronsToCanvasPoints(microns, pixelSize, pixelMode);
        }

        /// <summary>
        /// Returns microns per display unit in Physical mode and 1 in Canvas mode; any other mode,
        /// or any unit other than inches or millimetres, throws NotImplementedException.
        /// </summary>
        private static int GetUnitDivisor(PixelMode pixelMode, DisplayUnits displayUnits)
        {
            int divisor;

            switch (pixelMode)
            {
                case PixelMode.Physical:
                    switch (displayUnits)
                    {
                        case DisplayUnits.Inches:
                            divisor = MICRONS_PER_INCH;
                            break;
                        case DisplayUnits.Millimeters:
                            divisor = MICRONS_PER_MM;
                            break;
                        default:
                            throw new NotImplementedException();
                    }
                    break;
                case PixelMode.Canvas:
                    divisor = 1;
                    break;

                default:
                    throw new NotImplementedException();
            }

            return divisor;
        }
    }
}
