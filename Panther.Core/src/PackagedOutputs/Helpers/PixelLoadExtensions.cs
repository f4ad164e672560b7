using System;

using Panther.Core.Model;

namespace Panther.Core.PackagedOutputs.Helpers
{
	/// <summary>
	/// Pixel count and Mb/s calculations
	/// </summary>
	public static class PixelLoadExtensions
	{
		/// <summary>
		/// Returns the percentage of the specified resolution's size of the supplied pixelCount and 
		/// the bits/s of this frame count with the supplied resolution
		/// </summary>
		/// <param name="pixelCount"></param>
		/// <param name="colourSampling"></param>
		/// <param name="resolution"></param>
		/// <returns></returns>
		public static (double Percent, double BitsPerSecond, string FriendlyName) GetPixelLoadInfo(this int pixelCount, ColourSampling colourSampling, Resolution resolution)
		{
			// Negative counts are clamped to zero so neither the percentage nor the bit rate comes
			// out negative.
			if (pixelCount < 0) pixelCount = 0;

			var x = PixelCountToBitsPerSecond(pixelCount, colourSampling, resolution);

			// The bit rate is computed once and reused for the label, so the number and its text
			// always agree.
			return (PercentageOfResolution(pixelCount, resolution), x, BitsPerSecondToFriendlyName(x));
		}

		/// <summary>
		/// Returns the percentage of the specified resolution's size of the supplied pixelCount
		/// </summary>
		/// <param name="pixelCount"></param>
		/// <param name="resolution"></param>
		/// <returns></returns>
		public static double PercentageOfResolution(this int pixelCount, Resolution resolution)
		{
			var resolutionSize = resolution.HActive * resolution.VActive;
			// A zero-area resolution yields 0 rather than dividing by zero.
			if (resolutionSize != 0)
			{
				// For example, 1,036,800 pixels of 1920x1080 (2,073,600) gives 50.00.
				return Math.Round(((float)pixelCount / (float)resolutionSize) * 100, 2);
			}
			return 0;
		}

		/// <summary>
		/// Returns the bits/s of this frame count  with the supplied resolution
		/// </summary>
		/// <param name="pixelCount"></param>
		/// <param name="colourSampling"></param>
		/// <param name="resolution"></param>
		/// <returns></returns>
		public static double PixelCountToBitsPerSecond(this int pixelCount, ColourSampling colourSampling, Resolution resolution)
		{
			// For example, 1000 pixels at s444_8 (24 bits) and 60 gives 1,440,000, or "1.44 Mbps".
			// An unlisted sampling maps to 0 bits, so the rate is 0.
			return pixelCount * colourSampling.ColourSamplingToBits() * resolution.VFrequency;
		}
		public static int ColourSamplingToBits(this ColourSampling sample)
		{
			return sample switch
			{
				ColourSampling.s444_8 => 24,
				ColourSampling.s422_10 => 20,
				ColourSampling.s420_8 => 12,
				_ => 0,
			};
		}

		/// <summary>
		/// Converts the supplied bits/s to a friendly human readable string i.e: 1234567890bits/s => "1.23 Gbps"
		/// </summary>
		/// <param name="bitsPerSecond"></param>
		/// <returns></returns>
		public static string BitsPerSecondToFriendlyName(this double bitsPerSecond)
		{
			// Thresholds are checked largest first; reordering them would pick a smaller unit.
			return bitsPerSecond switch
			{
				>= 1e+12 => $"{(bitsPerSecond / 1e+12):F2} Tbps",
				>= 1e+9 => $"{(bitsPerSecond / 1e+9):F2} Gbps",
				>= 1e+6 => $"{(bitsPerSecond / 1e+6):F2} Mbps",
				>= 1000 => $"{(bitsPerSecond / 1000):F2} Kbps",
				_ => $"{bitsPerSecond:F2} bps"
			};
		}
	}
}
