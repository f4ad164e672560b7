/*
 * Converts between microns and editor wall pixels according to the EditorPixelMode in application
 * settings. Physical mode uses 100 microns per wall pixel, Canvas mode passes values through
 * unchanged, and any other mode returns 0. The single-argument overloads read the mode from
 * settings on each call, while the two-argument overloads take it directly.
 */
using Panther.Core.Services;
using MvvmCross;

namespace Panther.Core.ViewModels
{
	public class WallPixelHelper
	{
		static readonly double MICRONS_PER_WALL_PIXEL = 100;

		public static double MicronsToWallPixels(double microns)
		{
			var _shared = Mvx.IoCProvider.Resolve<IApplicationService>().ApplicationSettings;
			switch (_shared.EditorPixelMode)
			{
				case PixelMode.Physical:
					// Physical mode example: 2500 microns gives 25 wall pixels.
					return microns / MICRONS_PER_WALL_PIXEL;
				case PixelMode.Canvas:
					return microns;
				default:
					return 0.0;
			}
		}

		public static int WallPixelsToMicrons(double wallPixels)
		{
			var _shared = Mvx.IoCProvider.Resolve<IApplicationService>().ApplicationSettings;
			return WallPixelsToMicrons(wallPixels, _shared.EditorPixelMode);
		}

		public static double WallPixelsToMicronsDouble(double wallPixels)
		{
			var _shared = Mvx.IoCProvider.Resolve<IApplicationService>().ApplicationSettings;
			return WallPixelsToMicronsDouble(wallPixels, _shared.EditorPixelMode);
		}
		public static double WallPixelsToMicronsDouble(double wallPixels, PixelMode pixelMode)
		{
			switch (pixelMode)
			{
				case PixelMode.Physical:
					return wallPixels * MICRONS_PER_WALL_PIXEL;
				case PixelMode.Canvas:
					return wallPixels;
				default:
					return 0;
			}
		}
		public static int WallPixelsToMicrons(double wallPixels, PixelMode pixelMode)
		{
			switch (pixelMode)
			{
				case PixelMode.Physical:
					// The cast truncates toward zero, so 12.345 pixels gives 1234.5, which becomes
					// 1234.
					return (int)(wallPixels * MICRONS_PER_WALL_PIXEL);
				case PixelMode.Canvas:
					return (int)wallPixels;
				default:
					return 0;
			}
		}

	}
}
