/*
 * Finds an output timing by searching integer pairs of total width and height that fit a supported
 * pixel clock divided by the rounded refresh rate. A subclass lists the clocks and their limits.
 * BuildAllTotals turns each clock into candidate totals, and OnFilterTotal drops the pairs that
 * break those limits. GenerateResolution adds fixed sync and porch widths to the requested size,
 * picks the lowest clock and then the shortest total height that fits, and gives the leftover to
 * the front porches. ToModeline then applies the 1000/1001 rate factor and builds the Resolution.
 */
using Panther.Core.Extensions;
using Panther.Core.Helpers;
using Panther.Core.Model;
using Panther.Core.MVVM;
using Panther.Core.ViewModels;

using System.Collections.Generic;
using System.Linq;

namespace Panther.Core.TimingFormulas
{
    /// <summary>
    /// Get-only result of GenerateResolution: active and total sizes, porches, sync widths, clock
    /// in Hz and rate. The parameterless constructor leaves every value at zero.
    /// </summary>
    public class ResolutionInfo
    {
        public int Ha { get; }
        public int Va { get; }
        public int PixelClock { get; }
        public double RefreshRate { get; }
        public int Ht { get; }
        public int Vt { get; }
        
        public int Hfp { get; }
        public int Hsp { get; }
        public int Hbp { get; }
        public int Vfp { get; }
        public int Vsp { get; }
        public int Vbp { get; }
        public int CEAID { get; }

        public ResolutionInfo() { }

        public ResolutionInfo(int ha, int va, int pixelClock, double refreshRate, int ht, int vt, int hfp, int hsp, int hbp, int vfp, int vsp, int vbp, int ceaID)
        {
            Ha = ha;
            Va = va;
            PixelClock = pixelClock;
            RefreshRate = refreshRate;
            Ht = ht;
            Vt = vt;
            Hfp = hfp;
            Hsp = hsp;
            Hbp = hbp;
            Vfp = vfp;
            Vsp = vsp;
            Vbp = vbp;
            CEAID = ceaID;
        }
        
        /// <summary>
        /// Columns are tab-separated in an order that differs from the constructor's: the totals
        /// follow the active size, and CEAID, clock and rate come last.
        /// </summary>
        public override string ToString()
        {
            return $"{Ha}\t{Va}\t{Ht}\t{Vt}\t{Hfp}\t{Hsp}\t{Hbp}\t{Vfp}\t{Vsp}\t{Vbp}\t{CEAID}\t{PixelClock}\t{RefreshRate}";
        }

        /// <summary>
        /// All-zero result for when no timing can be made; ToModeline then builds a Resolution
        /// whose name starts with 0x0.
        /// </summary>
        public static ResolutionInfo Empty = new ResolutionInfo();
    }

    /// <summary>
    /// One candidate total at a rate, carrying the clock limits it was generated under, which
    /// GenerateResolution reads.
    /// </summary>
    public class ResolutionTotal
    {
        public int HTOTAL { get; }
        public int VTOTAL { get; }
        public double RefrashRate { get; }
        public ResolutionPixelClockInfo RPCI { get; }

        public ResolutionTotal(int hTOTAL, int vTOTAL, double refrashRate, ResolutionPixelClockInfo rpci)
        {
            HTOTAL = hTOTAL;
            VTOTAL = vTOTAL;
            RefrashRate = refrashRate;
            RPCI = rpci;
        }

        public override string ToString()
        {
            return $"({HTOTAL}x{VTOTAL} {RPCI.PixelClock} {RefrashRate})";
        }
    }

    /// <summary>
    /// Per-clock limits: HTOTAL must be a multiple of MultipleOf and below MaxHTotal, and VTOTAL
    /// must be below MaxVTotal. The active size must lie within MaxHActive and MaxVActive, and the
    /// active width must be a multiple of HActiveMultipleOf, which defaults to 1.
    /// </summary>
    public class ResolutionPixelClockInfo
    {
        public int PixelClock { get; }
        public int MultipleOf { get; }
        public int MaxHTotal { get; }
        public int MaxVTotal { get; }
        public int MaxHActive { get; }
        public int MaxVActive { get; }
        public int HActiveMultipleOf { get; }

        public ResolutionPixelClockInfo(int pixelClock, int multipleOf, int maxHTotal, int maxVTotal, int maxHActive, int maxVActive, int hActiveMultipleOf = 1)
        {
            PixelClock = pixelClock;
            MultipleOf = multipleOf;
            MaxHTotal = maxHTotal;
            MaxVTotal = maxVTotal;
            MaxHActive = maxHActive;
            MaxVActive = maxVActive;
            HActiveMultipleOf = hActiveMultipleOf;
        }

        public override string ToString()
        {
            return $"({PixelClock} {MultipleOf} {MaxHTotal} {MaxVTotal})";
        }
    }

    public class VWP1LEDOutputTimingFormula : LEDOutputTimingFormula
    {
        public VWP1LEDOutputTimingFormula(int horizontalPixels, int verticalLines, double verticalFrequency, Panther.Core.Model.ScanType scanType, bool supportOutputRotation, string origin, bool support4KOutput)
            : base(horizontalPixels, verticalLines, verticalFrequency, scanType, supportOutputRotation, origin, support4KOutput)
        { }

        /// <summary>
        /// Gives one 148.5 MHz clock with any total width and at most 1920 active pixels. With 4K
        /// output it adds a 297 MHz clock up to 3840 wide, which needs even total and active
        /// widths.
        /// </summary>
        protected override List<ResolutionPixelClockInfo> OnBuildSupportedPixelClocks()
        {
            var result = new List<ResolutionPixelClockInfo>()
            {
                new ResolutionPixelClockInfo(148_500_000, 1, 8192, 8192, 1920, 2528)
            };

            if (Support4KOutput)
            {
                result.Add(new ResolutionPixelClockInfo(297_000_000, 2, 8192, 8192, 3840, 2528, 2));
            }

            return result;
        }
    }

    public class VWP2LEDOutputTimingFormula : LEDOutputTimingFormula
    {
        public VWP2LEDOutputTimingFormula(int horizontalPixels, int verticalLines, double verticalFrequency, Panther.Core.Model.ScanType scanType, bool supportOutputRotation, string origin, bool support4KOutput)
            : base(horizontalPixels, verticalLines, verticalFrequency, scanType, supportOutputRotation, origin, support4KOutput)
        { }

        /// <summary>
        /// Uses stricter total-width multiples of 2, 4 and 8, and no active-width multiple. Under
        /// 4K output it also adds a 594 MHz clock; because candidates are sorted by clock, that
        /// clock is chosen only when no lower-clock total fits.
        /// </summary>
        protected override List<ResolutionPixelClockInfo> OnBuildSupportedPixelClocks()
        {
            var result = new List<ResolutionPixelClockInfo>()
            {
                new ResolutionPixelClockInfo(148_500_000, 2, 8192, 8192, 1920, 2528)
            };

            if (Support4KOutput)
            {
                result.Add(new ResolutionPixelClockInfo(297_000_000, 4, 8192, 8192, 3840, 2528));
                result.Add(new ResolutionPixelClockInfo(594_000_000, 8, 8192, 8192, 3840, 2528));
            }

            return result;
        }
    }

    public abstract class LEDOutputTimingFormula : MvxModel, ITimingFormula
    {
        public LEDOutputTimingFormula(int horizontalPixels, int verticalLines, double verticalFrequency, Panther.Core.Model.ScanType scanType, bool supportOutputRotation, string origin, bool support4KOutput)
        {
            HorizontalPixels = horizontalPixels;
            VerticalLines = verticalLines;
            VerticalFrequency = verticalFrequency;
            ScanType = scanType;
            SupportOutputRotation = supportOutputRotation;
            Origin = origin;
            Support4KOutput = support4KOutput;
        }

        public int HorizontalPixels { get; }
        public int VerticalLines { get; }
        public double VerticalFrequency { get; }
        public Panther.Core.Model.ScanType ScanType { get; }
        public bool SupportOutputRotation { get; }
        public bool Support4KOutput { get; }
        public string Origin { get; }

        /// <summary>
        /// Totals are searched at the rounded rate, so 59.94 uses the 60 Hz totals, and the 1001
        /// factor then lowers the clock so the real rate lands near 59.94. The name keeps the
        /// unrounded frequency.
        /// </summary>
        public Resolution ToModeline()
        {
            bool _div_1_001_ = this.CalculateFactorFromVerticalFrequency() == 1001;
            double roundedVertFreq = System.Math.Round(this.VerticalFrequency);

            var supportedPixelClocks = this.OnBuildSupportedPixelClocks();
            var totals = this.BuildAllTotals(supportedPixelClocks, roundedVertFreq);

            var resolution = this.GenerateResolution(totals, this.HorizontalPixels, this.VerticalLines, roundedVertFreq, this.SupportOutputRotation);
            
            // Both sync polarities are positive. With the factor applied, PixelClock is the clock
            // divided by 1.001 in decimal and truncated: 148500000 gives 148351648.
            return new Resolution
            {
                Name = $"{resolution.Ha}x{resolution.Va}{this.ScanType}{this.VerticalFrequency}hwb",
                ScanType = this.ScanType,
                CEAID = 0,
                IsDiv1001 = _div_1_001_,
                HActive = resolution.Ha,
                VActive = resolution.Va,
                HFrontPorch = resolution.Hfp,
                VFrontPorch = resolution.Vfp,
                HBackPorch = resolution.Hbp,
                VBackPorch = resolution.Vbp,
                HSyncPulse = resolution.Hsp,
                VSyncPulse = resolution.Vsp,
                Aspect = AspectHelper.FindNearestAspect(resolution.Ha, resolution.Va).Name,
                HSyncPolarity = SyncPolarity.P,
                VSyncPolarity = SyncPolarity.P,
                PixelClock = (int)(((_div_1_001_ ? 1 / 1.001m : 1) * resolution.PixelClock)),
                Factor = (_div_1_001_ ? 1001 : 1000),
                Origin = this.Origin
            };
        }

        /// <summary>
        /// Fixed blanking of 96 pixels (32 each for front porch, sync and back porch) and 40 lines
        /// (32, 4, 4) sets the least total each axis needs. A zero size or rate returns Empty.
        /// </summary>
        private ResolutionInfo GenerateResolution(List<ResolutionTotal> totals, int ah, int av, double refreshRate, bool supportOutputRotation)
        {
            if (ah == 0 || av == 0 || refreshRate == 0)
                return ResolutionInfo.Empty;

            // With rotation support, widths above 1920 go through RoundUpToMultipleOf(32), and the
            // adjusted width is the one searched for and reported.
            if (supportOutputRotation)
            {
                if (ah > 1920)
                {
                    ah = ah.RoundUpToMultipleOf(32);
                }
            }

            int hfp = 32;
            int hsp = 32;
            int hbp = 32;
            int vfp = 32;
            int vsp = 4;
            int vbp = 4;

            int cht = ah + hfp + hsp + hbp;
            int cvt = av + vfp + vsp + vbp;

            // A candidate must hold the active size plus the fixed blanking and stay within its
            // clock's active limits. The lowest clock wins, then the smallest VTOTAL.
            var candidates = totals
                .Where((r) => { return cht <= r.HTOTAL && cvt <= r.VTOTAL; })
                .Where((r) => { return ah <= r.RPCI.MaxHActive && av <= r.RPCI.MaxVActive; })
                .OrderBy((r) => { return r.RPCI.PixelClock; })
                .ThenBy((r) => { return r.VTOTAL; })
                .ToList();

            var total = candidates.FirstOrDefault();

            if (total is null)
                return ResolutionInfo.Empty;

            // The active-width multiple is checked only against the chosen total, so a width that
            // fails it returns Empty without trying another candidate.
            if (ah % total.RPCI.HActiveMultipleOf != 0)
                return ResolutionInfo.Empty;

            // The slack between the chosen total and the minimum goes into the front porches. For
            // 1920x1080 with a 2200x1125 total: hfp = 2200 - 1984 = 216 and vfp = 1125 - 1088 =
            // 37.
            hfp = total.HTOTAL - (cht - hfp);
            vfp = total.VTOTAL - (cvt - vfp);

            return new ResolutionInfo(ah, av, total.RPCI.PixelClock, refreshRate, total.HTOTAL, total.VTOTAL, hfp, hsp, hbp, vfp, vsp, vbp, 0);
        }

        /// <summary>
        /// Returns 1001 when the frequency, rounded to two places, equals its nearest integer
        /// divided by 1.001 and rounded the same way. For example, 59.94 matches 60/1.001 ≈ 59.94,
        /// but 60 does not. A frequency of zero keeps 1000.
        /// </summary>
        private int CalculateFactorFromVerticalFrequency()
        {
            var factor = 1000;

            if (this.VerticalFrequency != 0)
            {
                factor = ((System.Math.Round(System.Math.Round(this.VerticalFrequency) / 1.001, 2) == System.Math.Round(this.VerticalFrequency, 2)) ? 1001 : 1000);
            }

            return factor;
        }

        private List<ResolutionTotal> BuildAllTotals(List<ResolutionPixelClockInfo> supportedPixelClocks, double verticalFrequency)
        {
            var result = new List<ResolutionTotal>();
            foreach (var rpc in supportedPixelClocks)
            {
                var totalsForRpc = GenerateSupportedResolutionTotalsFor(rpc, verticalFrequency).ToList();
                result.AddRange(totalsForRpc);
            }
            return result;
        }

        private IEnumerable<ResolutionTotal> GenerateSupportedResolutionTotalsFor(ResolutionPixelClockInfo rpc, double verticalFrequency)
        {
            if (verticalFrequency == 0)
            {
                yield break;
            }

            // Pixels per frame is truncated to an integer: 148.5 MHz at 60 Hz gives 2,475,000.
            // Each value from Factors is tried as HTOTAL, with the integer quotient as VTOTAL, so
            // 2200 would pair with 1125.
            var pixelsPerFrame = (int)(rpc.PixelClock / verticalFrequency);

            foreach (var ht in pixelsPerFrame.Factors())
            {
                var vt = pixelsPerFrame / ht;

                if (this.OnFilterTotal(rpc, verticalFrequency, vt, ht))
                {
                    continue;
                }

                yield return new ResolutionTotal(ht, vt, verticalFrequency, rpc);
            }
        }

        /// <summary>
        /// Returns true to reject a pair. The limits are strict, so an HTOTAL or VTOTAL equal to
        /// 8192 is dropped.
        /// </summary>
        protected bool OnFilterTotal(ResolutionPixelClockInfo rpc, double verticalFrequency, int vt, int ht)
        {
            if (ht % rpc.MultipleOf != 0)
            {
                return true;
            }

            if (ht >= rpc.MaxHTotal)
            {
                return true;
            }

            if (vt >= rpc.MaxVTotal)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Called from ToModeline after construction, so implementations can read Support4KOutput.
        /// </summary>
        protected abstract List<ResolutionPixelClockInfo> OnBuildSupportedPixelClocks();
    }
}
