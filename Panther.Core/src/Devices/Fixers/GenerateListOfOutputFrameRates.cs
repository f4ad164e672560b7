using Panther.Core.Model;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Panther.Core.Devices.Fixers
{
    /// <summary>
    /// Rebuilds the configuration's list of output frame rates from the resolutions its video
    /// outputs report.
    /// </summary>
    public class GenerateListOfOutputFrameRates
    {
        private DeviceConfiguration _c;
        private const double Epsilon = 0.0000001;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="configuration">Device configuration (the resolutions of its video outputs
        /// will be examined).</param>
        public GenerateListOfOutputFrameRates(DeviceConfiguration configuration)
        {
            _c = configuration;
        }

        /// <summary>
        /// Logic that is to be applied when the condition is first detected.
        /// </summary>
        public void Apply()
        {
            // Filter out cvt resolutions (which do not specify pixel clock or V freq)
            // then get a list of all distinct frame rates
            // Order by frame rate which defaults to frequency
            // Then if frequencies are equal compare scantype with progressive last
            var orderedFrameRates = _c
                .AllVideoOutputs.SelectMany(c => c.Resolutions).Where(r => r.PixelClock != 0)
                .Distinct()
                .Select(r => new FrameRate { VFrequency = r.VFrequency, ScanType = r.ScanType })
                .Distinct()
                .OrderBy(f => f.VFrequency)
                .ThenByDescending(f => f.ScanType)
                .Where(f => IsSupportedByFPGAFilter(f));

            // Here we're filtering out the frame rates not supported in the FPGA firmware

            _c.SupportedOutputFrameRates.Clear();
            // The null frame rate is always the first entry, ahead of the sorted rates.
            _c.SupportedOutputFrameRates.Add(FrameRate.NullFrameRate);
            _c.SupportedOutputFrameRates.AddRange(orderedFrameRates);
        }


        /// <summary>
        /// True when vf is within Epsilon of its truncated integer, e.g. 50.0 and 60.0000000001
        /// pass, 59.94 does not.
        /// </summary>
        private bool IsWholeNumber(double vf)
        {
            return Math.Abs(vf - (int)vf) < Epsilon;
        }

        /// <summary>
        /// Matches the 1000/1001 rates: 59.94 gives (59 + 1) / 1.001 = 59.94, and 23.976 gives 24 /
        /// 1.001 = 23.98, which equals 23.976 rounded to two places. Both sides are rounded to two
        /// places so float noise does not break the match.
        /// </summary>
        private bool IsVideoOptimised(double vf)
        {
            return Math.Round(((int)vf + 1) / 1.001, 2) == Math.Round(vf, 2);
        }

        /// <summary>
        /// Only whole-number and 1000/1001 rates are kept; 48.5, for example, fails both tests and
        /// is dropped.
        /// </summary>
        private bool IsSupportedByFPGAFilter(FrameRate fr)
        {
            return IsWholeNumber(fr.VFrequency) || IsVideoOptimised(fr.VFrequency);
        }
    }
}
