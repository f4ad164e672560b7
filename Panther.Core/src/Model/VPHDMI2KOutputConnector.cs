/*
 * HDMI 2K output connector variant that narrows the supported HDCP downstream modes and colour
 * scales. It also checks a linked output's pixel clock against its own, recording any mismatch as
 * both a flag and an error keyed on HasPixelClockMismatch.
 */
using Panther.Core.Devices;

namespace Panther.Core.Model
{
    public class VPHDMI2KOutputConnector : HDMI2KOutputConnector, IVPHDMI2KOutputConnector
    {
        public override HDCP_Downstream[] SupportedHDCP_Downstream => [
            HDCP_Downstream.HoldOn,
            HDCP_Downstream.KeepOff
        ];

        public override ColourScale[] SupportedColourScales => [
            ColourScale.SDR_YCCL_709,
            ColourScale.SDR_RGBL_709,
            ColourScale.SDR_RGBF_709,
            ColourScale.HLG_YCCL_2020,
            ColourScale.HDR10_YCCL_2020
        ];

        public override void ApplyPixelClockRules(VideoOutputConnector linkedOutput)
        {
            // A linked output with no layout first takes this output's resolution. The clocks then
            // match, so the check below clears any mismatch.
            if (linkedOutput.Layout == Model.Layout.NoLayout)
            {
                linkedOutput.Resolution = this.Resolution;
            }

            // A linked output at NullResolution never counts as a mismatch. For example, 1080p60
            // against 720p60 differ in PixelClock and set the flag.
            if (linkedOutput.Resolution != Model.Resolution.NullResolution && linkedOutput.Resolution.PixelClock != this.Resolution.PixelClock)
            {
                HasPixelClockMismatch = true;

                // Format arguments are, in order: this output's alias and full name, then the
                // linked output's alias and full name.
                AddError(string.Format(Resources.LocalStrings.Output_PixelClockMismatch,
                        this.Alias, this.FullName, linkedOutput.Alias, linkedOutput.FullName),
                    nameof(HasPixelClockMismatch));
            }
            else
            {
                // The flag and the error are cleared together, so both stay in step with the last
                // check.
                HasPixelClockMismatch = false;
                RemoveError(nameof(HasPixelClockMismatch));
            }
        }

        public override HDCP_Active HDCPActive
        {
            get { return (HDCP_Active)GetValue(nameof(HDCPActive)); }
            set { SetValueNoTrackUndo(value, nameof(HDCPActive)); }
        }
    }
}
