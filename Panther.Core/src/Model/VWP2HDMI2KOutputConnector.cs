using Panther.Core.Resources;

namespace Panther.Core.Model
{
    public class VWP2HDMI2KOutputConnector : HDMI2KOutputConnector
    {
        /// <summary>
        /// A new array is returned on each call; only HoldOn and KeepOff are offered.
        /// </summary>
        public override HDCP_Downstream[] SupportedHDCP_Downstream { get { return new HDCP_Downstream[] { HDCP_Downstream.HoldOn, HDCP_Downstream.KeepOff }; } }

        /// <summary>
        /// Called with the other output of the pair. It may overwrite that output's resolution
        /// before comparing, so the order of the two steps matters.
        /// </summary>
        public override void ApplyPixelClockRules(VideoOutputConnector linkedOutput)
        {
            // If the resolution is not being driven then we take on the resolution from
            // the other output in the pair
            if (linkedOutput.Layout == Layout.NoLayout)
            {
                linkedOutput.Resolution = Resolution;
            }

            // HDMI 2K connectors must always have the same resolution as this is determined by
            // the FPGA and we cannot mix resolutions across the chip
            if (linkedOutput.Resolution != Resolution.NullResolution && linkedOutput.Resolution.PixelClock != Resolution.PixelClock)
            {
                // Only pixel clock is compared, and a linked output with no resolution never
                // counts as a mismatch.
                HasPixelClockMismatch = true;
                AddError(string.Format(LocalStrings.Output_PixelClockMismatch, Alias, FullName, linkedOutput.Alias, linkedOutput.FullName), nameof(HasPixelClockMismatch));
            }
            else
            {
                HasPixelClockMismatch = false;
                RemoveError(nameof(HasPixelClockMismatch));
            }
        }

        /// <summary>
        /// The setter skips undo tracking, so HDCP state changes cannot be undone.
        /// </summary>
        public override HDCP_Active HDCPActive
        {
            get { return (HDCP_Active)GetValue(); }
            set { SetValueNoTrackUndo(value); }
        }
    }
}
