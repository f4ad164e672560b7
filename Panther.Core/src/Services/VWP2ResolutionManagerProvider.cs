/*
 * Specialises the resolution rules for one device family with fixed frequency, pixel-clock and
 * height limits, enables custom output resolutions, and supplies its own LED timing view model and
 * formula. The CEA and DMT filters accept a resolution unless its name appears in the matching
 * unsupported list.
 */
using System;
using System.Linq;
using Panther.Core.DeviceDiscovery.ViewModels;
using Panther.Core.Model;
using Panther.Core.ResolutionEditor.ViewModels.Timing;
using Panther.Core.TimingFormulas;
using Panther.Core.ViewModels;

namespace Panther.Core.Services
{
	public class VWP2ResolutionManagerProvider : ResolutionManagerProvider
	{
		/// <summary>
		/// This array is created once and shared by every read, unlike the pixel-clock properties
		/// below, which build a new array on each access.
		/// </summary>
		public override double[] SupportedVerticalFrequencies { get; } = new double[] { 60, 59.94, 50 };

		public VWP2ResolutionManagerProvider(MvvmCross.Plugin.Messenger.IMvxMessenger messenger) : base(messenger) { }

		/// <summary>
		/// The 2K clocks are the first two entries of the 4K list, and both vertical limits are
		/// 2528.
		/// </summary>
		public override int[] Supported2KOutputPixelClocks => new int[] { 148351648, 148500000 };

		public override int[] Supported4KOutputPixelClocks => new int[] { 148351648, 148500000, 296703296, 297000000, 593406593, 594000000 };

		public override int Max2KOutputActiveVertical => 2528;

		public override int Max4KOutputActiveVertical => 2528;

		public override bool SupportsCustomOutputResolutions => true;

		public override LEDTimingViewModel CreateLEDOutputTimingViewModel(Resolution resolution)
		{
			return new VWP2LEDTimingViewModel(resolution);
		}

		public override LEDOutputTimingFormula CreateLEDOutputTimingFormula(int horizontalPixels, int verticalLines, double verticalFrequency, ScanType scanType, bool supportOutputRotation, string origin, bool support4KOutput)
		{
			return new VWP2LEDOutputTimingFormula(horizontalPixels, verticalLines, verticalFrequency, scanType, supportOutputRotation, origin, support4KOutput);
		}

		public override bool IsSupportedCEAResolutionFilter(Resolution r)
		{
			return !VWP2CEASupportedResolutionsMetaData.UnsupportedResolutions.Contains(r.Name);
		}

		public override bool IsSupportedDMTResolutionFilter(Resolution r)
		{
			return !VWP2DMTSupportedResolutionsMetaData.UnsupportedResolutions.Contains(r.Name);
		}
	}
}
