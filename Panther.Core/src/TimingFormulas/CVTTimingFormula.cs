/*
 * Computes one display timing from a requested width, height, refresh rate and flags. It uses a
 * chain of computed properties that recompute from the constructor's inputs on every read, with
 * nothing cached. Two branches sit side by side: a standard-blanking branch (the U-prefixed
 * values) derives blanking from an estimated line period and a duty cycle, while a
 * reduced-blanking branch (the Y-prefixed values) uses fixed horizontal blanking and a minimum
 * vertical blanking time. _isReducedBlanking picks between them in unprefixed selectors such as
 * H_PERIOD_EST and TOTAL_PIXELS. ToModeline reads the final values, doubles the vertical ones for
 * interlaced scan and packs them into a Resolution.
 */
using Panther.Core.Helpers;
using Panther.Core.Model;

using System;
using Panther.Core.MVVM;
using Panther.Core.ViewModels;

namespace Panther.Core.TimingFormulas
{
    public class CVTTimingFormula : MvxModel, ITimingFormula
    {
        private double H_PIXELS        { get; set; }
        private double IP_FREQ_RQD     { get; set; }
        private double V_LINES         { get; set; }

        private bool _hasMargins { get; }
        private bool _isInterlaced { get; }
        private bool _isReducedBlanking { get; }
        private bool _isReducedBlankingVersion2 { get; }
        private bool _isFactored { get; }

        private ScanType _scanType { get; }

        private string _aspect;

        /// <summary>
        /// Width and height are truncated to whole numbers before any rounding to the cell
        /// granularity. The Name built in ToModeline uses these truncated values, while HActive
        /// uses the rounded width. Interlace comes from the scan type alone, and the aspect name is
        /// fixed here from the truncated size.
        /// </summary>
        public CVTTimingFormula(double horizontalPixels, double veritcalLines, double refreshRate, bool hasMargins, bool isReducedBlanking, bool isReducedBlankingVersion2, bool isFactored, ScanType scanType)
        {
            H_PIXELS = (int)horizontalPixels;
            V_LINES = (int)veritcalLines;
            IP_FREQ_RQD = refreshRate;
            _scanType = scanType;
            _isInterlaced = _scanType == ScanType.i;
            _hasMargins = hasMargins;
            _isReducedBlanking = isReducedBlanking;
            _isReducedBlankingVersion2 = isReducedBlankingVersion2;
            _isFactored = isFactored;

            _aspect = AspectHelper.FindNearestAspect(H_PIXELS, V_LINES).Name;
        }

        private double K97 = 1.8;
        private double K102 = 8;
        private double K103 = 1;
        /// <summary>
        /// Horizontal sizes are rounded down to multiples of this granularity: 8 pixels, or 1 when
        /// the version-2 flag is set.
        /// </summary>
        private double CELL_GRAN => !_isReducedBlankingVersion2 ? K102 : K103;
        private double K110 = 8;
        private double K116 = 550;

#nullable enable

        private double MIN_V_BPORCH = 6;
        private double MIN_V_PORCH = 3;
        private double M_PRIME = 300;
        private double C_PRIME = 30;
        private double K137 = 160;
        private double K138 = 80;
        private double K139 = 32;
        private double K141 = 460;

        private double K143 = 3;
        private double K144 = 1;
        private double K147 = 6;
        private double K148 = 6;
        private double K151 = 0.25;
        private double K152 = 0.001;

#nullable disable

        /// <summary>
        /// Picks the vertical sync width from the aspect. The frame height is scaled by 4/3, 16/9,
        /// 16/10, 5/4 or 15/9, rounded down to the granularity and compared with the rounded width,
        /// giving 4, 5, 6, 7 or 7 lines, else 10; version 2 skips the tests and gives 8. For
        /// 1920x1080 progressive, 1080*4/3 = 1440 does not match, but 1080*16/9 = 1920 does, so the
        /// width is 5.
        /// </summary>
        private double V_SYNC => ((!_isReducedBlankingVersion2 && CELL_GRAN_RND * (int)(F44 * 4.0 / 3.0 / CELL_GRAN_RND) == F43) ? 4.0 :
                                 ((!_isReducedBlankingVersion2 && CELL_GRAN_RND * (int)(F44 * 16.0 / 9.0 / CELL_GRAN_RND) == F43) ? 5.0 :
                                 ((!_isReducedBlankingVersion2 && CELL_GRAN_RND * (int)(F44 * 16.0 / 10.0 / CELL_GRAN_RND) == F43) ? 6.0 :
                                 ((!_isReducedBlankingVersion2 && CELL_GRAN_RND * (int)(F44 * 5.0 / 4.0 / CELL_GRAN_RND) == F43) ? 7.0 :
                                 ((!_isReducedBlankingVersion2 && CELL_GRAN_RND * (int)(F44 * 15.0 / 9.0 / CELL_GRAN_RND) == F43) ? 7.0 :
                                 (_isReducedBlankingVersion2 ? 8.0 : 10.0))))));
        private double F43 => H_PIXELS_RND;
        /// <summary>
        /// Interlaced input was halved into V_LINES_RND, so it is doubled back here: 1080i gives
        /// 540, then 1080.
        /// </summary>
        private double F44 => (!_isInterlaced ? V_LINES_RND : 2 * V_LINES_RND);
        private double K136 => (_isReducedBlanking && _isReducedBlankingVersion2 ? K138 : K137);
        private double RB_V_FPORCH => (_isReducedBlanking && _isReducedBlankingVersion2 ? K144 : K143);
        private double RB_MIN_V_BPORCH => (_isReducedBlanking && _isReducedBlankingVersion2 ? K148 : K147);
        private double CLOCK_STEP => (_isReducedBlanking && _isReducedBlankingVersion2 ? K152 : K151);

        private double CELL_GRAN_RND => Math.Floor(CELL_GRAN);
        private double MARGIN_PER => K97;
        private double MIN_V_PORCH_RND => Math.Floor(MIN_V_PORCH);
        private double V_FIELD_RATE_RQD => (!_isInterlaced ? IP_FREQ_RQD : IP_FREQ_RQD * 2.0);
        /// <summary>
        /// Rounds the width down to the granularity: with granularity 8, 1366 becomes 170*8 = 1360.
        /// </summary>
        private double H_PIXELS_RND => Math.Floor(H_PIXELS / CELL_GRAN_RND) * CELL_GRAN_RND;
        /// <summary>
        /// Each side margin takes MARGIN_PER percent of the rounded width, floored to the
        /// granularity: 1920 gives 34.56, which is 4 whole cells, so 32 pixels.
        /// </summary>
        private double LEFT_MARGIN => (_hasMargins ? Math.Floor(H_PIXELS_RND * MARGIN_PER / 100.0 / CELL_GRAN_RND) * CELL_GRAN_RND : 0);
        private double RIGHT_MARGIN => (_hasMargins ? Math.Floor(H_PIXELS_RND * MARGIN_PER / 100.0 / CELL_GRAN_RND) * CELL_GRAN_RND : 0);
        private double TOTAL_ACTIVE_PIXELS => H_PIXELS_RND + LEFT_MARGIN + RIGHT_MARGIN;
        private double V_LINES_RND => (_isInterlaced ? Math.Floor(V_LINES / 2) : Math.Floor(V_LINES));
        private double TOP_MARGIN => (_hasMargins ? Math.Floor(MARGIN_PER / 100 * (V_LINES_RND)) : 0);
        private double BOT_MARGIN => (_hasMargins ? Math.Floor(MARGIN_PER / 100 * (V_LINES_RND)) : 0);
        private double INTERLACE => (_isInterlaced ? 0.5 : 0.0);
        private double MIN_VSYNC_BP => K116;
        private double H_SYNC_PER => K110;

        /// <summary>
        /// Estimates the line period in microseconds for standard blanking. The field time, less
        /// MIN_VSYNC_BP microseconds, is spread over the active lines, twice the top margin and the
        /// minimum front porch. For 1920x1080 at 60 Hz without margins: (1/60 - 0.00055) / 1083 *
        /// 1000000 ≈ 14.88.
        /// </summary>
        private double U25 => ((1 / V_FIELD_RATE_RQD - MIN_VSYNC_BP / 1000000) / (V_LINES_RND + 2 * TOP_MARGIN + MIN_V_PORCH_RND + INTERLACE) * 1000000);
        private double U28 => (Math.Floor(MIN_VSYNC_BP / H_PERIOD_EST) + 1);
        private double U29 => (MIN_VSYNC_BP / H_PERIOD_EST);
        /// <summary>
        /// Sync plus back porch takes MIN_VSYNC_BP over the line period, floored, plus one line,
        /// but never less than the sync width plus MIN_V_BPORCH. At 14.88 µs this is 36 + 1 = 37,
        /// above 5 + 6.
        /// </summary>
        private double V_SYNC_BP => (U28 < (V_SYNC + MIN_V_BPORCH) ? (V_SYNC + MIN_V_BPORCH) : U28);
        private double U33 => (V_SYNC_BP - V_SYNC_RND);
        private double U36 => (V_LINES_RND + TOP_MARGIN + BOT_MARGIN + V_SYNC_BP + INTERLACE + MIN_V_PORCH_RND);
        private double IDEAL_DUTY_CYCLE => (C_PRIME - (M_PRIME * H_PERIOD_EST / 1000));
        /// <summary>
        /// The duty-cycle percentage falls as the line period grows and is clamped at 20; blanking
        /// is then floored to twice the granularity. For a 14.88 µs line: 30 - 300*14.88/1000 ≈
        /// 25.54, so 1920*25.54/74.46 ≈ 658, floored to 656, for 2576 total pixels.
        /// </summary>
        private double U42 => (IDEAL_DUTY_CYCLE < 20 ? Math.Floor(TOTAL_ACTIVE_PIXELS * 20 / (100 - 20) / (2 * CELL_GRAN_RND)) * (2 * CELL_GRAN_RND) :
                                                       Math.Floor(TOTAL_ACTIVE_PIXELS * IDEAL_DUTY_CYCLE / (100 - IDEAL_DUTY_CYCLE) / (2 * CELL_GRAN_RND)) * (2 * CELL_GRAN_RND));
        private double U45 => (TOTAL_ACTIVE_PIXELS + H_BLANK);
        /// <summary>
        /// Pixels over microseconds gives MHz, which is floored to CLOCK_STEP: 2576/14.88 ≈ 173.1
        /// becomes 173.0 at a step of 0.25.
        /// </summary>
        private double U48 => CLOCK_STEP * Math.Floor((TOTAL_PIXELS / H_PERIOD_EST) / CLOCK_STEP);
        private double nonrounded_ACT_PIXEL_FREQ => (TOTAL_PIXELS / H_PERIOD_EST);
        private double U52 => (1000 * ACT_PIXEL_FREQ / TOTAL_PIXELS);
        private double U55 => (1000 * ACT_H_FREQ / TOTAL_V_LINES);
        private double U58 => (!_isInterlaced ? ACT_FIELD_RATE : ACT_FIELD_RATE / 2);
        private double RB_MIN_V_BLANK => K141;
        private double RB_H_SYNC => K139;
        private double RB_H_BLANK => K136;
        /// <summary>
        /// Reduced-blanking line period: the field time in microseconds minus RB_MIN_V_BLANK,
        /// spread over the active lines and margins. At 1080 lines and 60 Hz this is (16666.7 -
        /// 460)/1080 ≈ 15.01. VBI_LINES then becomes 30 + 1 = 31, and ACT_VBI_LINES keeps that
        /// unless RB_MIN_VBI is larger.
        /// </summary>
        private double Y25 => (((1000000 / V_FIELD_RATE_RQD) - RB_MIN_V_BLANK) / (V_LINES_RND + TOP_MARGIN + BOT_MARGIN));
        private double VBI_LINES => (Math.Floor(RB_MIN_V_BLANK / H_PERIOD_EST) + 1);
        private double Y29 => (RB_MIN_V_BLANK / H_PERIOD_EST);
        private double RB_MIN_VBI => (RB_V_FPORCH + V_SYNC_RND + MIN_V_BPORCH);
        private double ACT_VBI_LINES => (VBI_LINES < RB_MIN_VBI ? RB_MIN_VBI : VBI_LINES);
        private double Y36 => (ACT_VBI_LINES + V_LINES_RND + TOP_MARGIN + BOT_MARGIN + INTERLACE);
        private double Y39 => (RB_H_BLANK + TOTAL_ACTIVE_PIXELS);
        private double factor => ((_isReducedBlanking && _isReducedBlankingVersion2 && _isFactored) ? (1000.0 / 1001.0) : 1);
        /// <summary>
        /// The reduced-blanking clock is the required field rate times both totals, in MHz, floored
        /// to CLOCK_STEP. For factored version 2 it is then scaled by 1000/1001. For example,
        /// 60*1111*2080/1000000 ≈ 138.65 floors to 138.5.
        /// </summary>
        private double Y42 => (CLOCK_STEP * Math.Floor((V_FIELD_RATE_RQD * TOTAL_V_LINES * TOTAL_PIXELS / 1000 / 1000) / CLOCK_STEP)) * factor;
        private double Y43 => ((V_FIELD_RATE_RQD * TOTAL_V_LINES * TOTAL_PIXELS / 1000 / 1000) * factor);
        private double Y46 => (1000 * ACT_PIXEL_FREQ / TOTAL_PIXELS);
        private double Y49 => (1000 * ACT_H_FREQ / TOTAL_V_LINES);
        private double Y52 => (!_isInterlaced ? ACT_FIELD_RATE : ACT_FIELD_RATE / 2);
        private double Y21 => (RB_H_SYNC);
        private double Y22 => (RB_H_BLANK);
        private double H_PERIOD_EST => (!_isReducedBlanking ? U25 : Y25);
        private double ACT_H_FREQ => (!_isReducedBlanking ? U52 : Y46);
        private double ACT_FIELD_RATE => (!_isReducedBlanking ? U55 : Y49);
        private double ACT_FRAME_RATE => (!_isReducedBlanking ? U58 : Y52);
        private double ACT_PIXEL_FREQ => (!_isReducedBlanking ? U48 : Y42);
        private double TOTAL_PIXELS => (!_isReducedBlanking ? U45 : Y39);
        private double H_BLANK => (!_isReducedBlanking ? U42 : Y22);
        /// <summary>
        /// The back porch takes half the blanking, and the front porch gets what the sync and back
        /// porch leave: 656 blanking with a 200-pixel sync gives 328 and 128.
        /// </summary>
        private double H_FRONT_PORCH => (H_BLANK - H_BACK_PORCH - H_SYNC_RND);
        private double H_SYNC_RND => (!_isReducedBlanking ? Math.Floor(H_SYNC_PER / 100 * TOTAL_PIXELS / CELL_GRAN_RND) * CELL_GRAN_RND : Y21);
        private double H_BACK_PORCH => (H_BLANK / 2);
        private double TOTAL_V_LINES => (!_isReducedBlanking ? U36 : Y36);
        private double V_BLANK => (!_isReducedBlanking ? (V_SYNC_BP + MIN_V_PORCH_RND) : ACT_VBI_LINES);
        /// <summary>
        /// Standard blanking fixes the front porch and gives the rest after sync to the back porch:
        /// 40 blank lines with 5 of sync give 3 and 32. Version 2 fixes the back porch instead, and
        /// the front porch takes the remainder.
        /// </summary>
        private double V_FRONT_PORCH => (!_isReducedBlanking ? MIN_V_PORCH_RND : (!_isReducedBlankingVersion2 ? RB_V_FPORCH : (V_BLANK - V_BACK_PORCH - V_SYNC_RND)));
        private double V_SYNC_RND => Math.Floor(V_SYNC);
        private double V_BACK_PORCH => ((!_isReducedBlanking || !_isReducedBlankingVersion2) ? V_BLANK - V_FRONT_PORCH - V_SYNC_RND : RB_MIN_V_BPORCH);

        /// <summary>
        /// The frame rate is rounded to two places for the name and, for interlaced scan, shown
        /// doubled, so 1920x1080 at 60 Hz standard becomes 1920x1080p59.96cvt. Interlaced vertical
        /// porches and sync are doubled, with the front porch gaining one line for the half-line.
        /// PixelClock converts MHz to Hz and truncates, so 173.0 gives 173000000.
        /// </summary>
        public Resolution ToModeline()
        {
            var finalFrameRate = Math.Round(ACT_FRAME_RATE, 2);
            return new Resolution
            {
                Name = $"{H_PIXELS}x{V_LINES}{(_scanType == ScanType.i ? "i" : "p")}{(_isInterlaced ? finalFrameRate * 2 : finalFrameRate)}cvt{(_isReducedBlanking ? _isReducedBlankingVersion2 ? "-rb2" : "-rb" : "")}",
                ScanType = _scanType,
                IsInterlaced = _isInterlaced,
                CEAID = 0,
                HActive = (int)H_PIXELS_RND,
                VActive = (int)F44,
                HFrontPorch = (int)H_FRONT_PORCH,
                VFrontPorch = (int)(_isInterlaced ? (2 * (V_FRONT_PORCH + INTERLACE)) : V_FRONT_PORCH),
                HBackPorch = (int)H_BACK_PORCH,
                VBackPorch = (int)(_isInterlaced ? 2 * V_BACK_PORCH : V_BACK_PORCH),
                HSyncPulse = (int)H_SYNC_RND,
                VSyncPulse = (int)(_isInterlaced ? 2 * V_SYNC_RND : V_SYNC_RND),
                Aspect = _aspect,
                HSyncPolarity = _isReducedBlanking ? SyncPolarity.P : SyncPolarity.N,
                VSyncPolarity = _isReducedBlanking ? SyncPolarity.N : SyncPolarity.P,
                PixelClock = (int)(ACT_PIXEL_FREQ * 1000 * 1000),
                Factor = (_isReducedBlankingVersion2 && _isFactored ? 1001 : 1000),
            };
        }
    }
}
