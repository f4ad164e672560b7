/*
 * Provides the resolution limits for the first-generation video wall product. These are its
 * vertical frequencies, output pixel clocks and maximum active vertical sizes for 2K and 4K
 * output, with custom resolutions allowed. It also creates the matching LED timing view model and
 * timing formula.
 */
using MvvmCross.Plugin.Messenger;
using Panther.Core.Messaging;
using Panther.Core.Model;
using Panther.Core.TimingFormulas;
using Panther.Core.ViewModels;


namespace Panther.Core.Services
{
    public class VWP1ResolutionManagerProvider : ResolutionManagerProvider
    {
        /// <summary>
        /// Listed from highest to lowest, each whole rate followed by its fractional counterpart
        /// where one is listed.
        /// </summary>
        public override double[] SupportedVerticalFrequencies { get; } = { 60d, 59.94, 50d, 30d, 29.97, 25d, 24d, 23.976 };

        public VWP1ResolutionManagerProvider(IMvxMessenger messenger) : base(messenger)
        {
        }

        /// <summary>
        /// 148351648 is 148500000 / 1.001 with the fraction dropped.
        /// </summary>
        public override int[] Supported2KOutputPixelClocks => new[] { 148351648, 148500000 };

        /// <summary>
        /// Adds doubled clocks to the 2K set: 296703296 = 2 × 148351648 and 297000000 = 2 ×
        /// 148500000.
        /// </summary>
        public override int[] Supported4KOutputPixelClocks => new[] { 148351648, 148500000, 296703296, 297000000 };

        public override int Max2KOutputActiveVertical => 2016;

        public override int Max4KOutputActiveVertical => 2528;

        public override bool SupportsCustomOutputResolutions => true;

        public override LEDTimingViewModel CreateLEDOutputTimingViewModel(Resolution resolution)
        {
            return new VWP1LEDTimingViewModel(resolution);
        }

        public override LEDOutputTimingFormula CreateLEDOutputTimingFormula(int horizontalPixels, int verticalLines, double verticalFrequency,
                                                                                 ScanType scanType, bool supportOutputRotation, string origin, bool support4KOutput)
        {
            // All arguments are passed through unchanged to the version 1 formula.
            return new VWP1LEDOutputTimingFormula(horizontalPixels, verticalLines, verticalFrequency, scanType, supportOutputRotation, origin, support4KOutput);
        }
    }
}
