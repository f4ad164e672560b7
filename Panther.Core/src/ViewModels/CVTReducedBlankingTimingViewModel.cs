/*
 * Recomputes a resolution's timing with the CVT reduced-blanking formula from a few editable
 * inputs. Each property setter stores its value, calls the base ApplyTiming and raises change
 * notifications. OnApplyTiming builds a CVTTimingFormula from the current fields, turns it into a
 * modeline tagged "CVT" and writes it back into the shared Resolution through Update. OnSwitchTo
 * goes the other way: it loads the fields from that Resolution, infers a rate factor of 1000 or
 * 1001, recomputes once and refreshes every binding. The factor only takes effect under version 2,
 * because version 1 forces it to 1000.
 */
using MvvmCross.ViewModels;
using Panther.Core.Model;
using Panther.Core.TimingFormulas;

namespace Panther.Core.ViewModels
{
    public class CVTReducedBlankingTimingViewModel : TimingViewModel
    {
        private int _horizontalPixels;
        private int _verticalLines;
        private double _verticalFrequency;
        private string _aspect;
        private ScanType _scanType;
        /// <summary>
        /// Besides the Factor setter, OnApplyTiming and OnSwitchTo also write this field directly,
        /// without raising a notification themselves.
        /// </summary>
        private int _factor;

        public int HorizontalPixels
        {
            get { return _horizontalPixels; }
            set
            {
                _horizontalPixels = value;
                this.ApplyTiming();
                this.RaisePropertyChanged("HorizontalPixels");
                // Aspect is raised after either dimension changes, so a bound view rereads it.
                this.RaisePropertyChanged("Aspect");
            }
        }

        public int VerticalLines
        {
            get { return _verticalLines; }
            set
            {
                _verticalLines = value;
                this.ApplyTiming();
                this.RaisePropertyChanged("VerticalLines");
                this.RaisePropertyChanged("Aspect");
            }
        }
        public double VerticalFrequency
        {
            get { return _verticalFrequency; }
            set
            {
                _verticalFrequency = value;
                this.ApplyTiming();
                this.RaisePropertyChanged("VerticalFrequency");
            }
        }

        public string Aspect
        {
            get { return _aspect; }
            set
            {
                _aspect = value;
                this.ApplyTiming();
                this.RaisePropertyChanged("Aspect");
            }
        }

        public ScanType ScanType
        {
            get { return _scanType; }
            set
            {
                _scanType = value;
                this.ApplyTiming();
                this.RaisePropertyChanged("ScanType");
            }
        }

        public string ScanTypeDisplay
        {
            get
            {
                // Any value other than ScanType.i displays as progressive.
                return ScanType != ScanType.i ? ScanTypesDisplay.Progressive.ToString() : ScanTypesDisplay.Interlaced.ToString();
            }
            set
            {
                // Any string other than the interlaced display text selects ScanType.p, and going
                // through the ScanType setter re-applies the timing.
                ScanType = value == ScanTypesDisplay.Interlaced.ToString() ? ScanType.i : ScanType.p;
            }
        }

        /// <summary>
        /// Starts at V2, so a newly built view model passes the version 2 flag and can keep a 1001
        /// factor.
        /// </summary>
        private ReducedBlankingVersions _reducedBlankingVersion = ReducedBlankingVersions.V2;
        public ReducedBlankingVersions ReducedBlankingVersion
        {
            get { return _reducedBlankingVersion; }
            set
            {
                _reducedBlankingVersion = value;
                this.ApplyTiming();
                // Factor is raised as well because applying the timing under V1 overwrites _factor
                // with 1000.
                this.RaisePropertyChanged("Factor");
                this.RaisePropertyChanged("ReducedBlankingVersion");
            }
        }

        public int Factor 
        { 
            get { return _factor; }
            set 
            {
                _factor = value;
                this.ApplyTiming();
                this.RaisePropertyChanged("Factor");
            }
        }

        public CVTReducedBlankingTimingViewModel(Resolution r) : base(r, "CVT v1.2 Reduced Blanking (VESA Coordinated Video Timing)")
        {
            this.EditableProperties = EditableProperty.Name;
        }

        protected override void OnApplyTiming()
        {
            // Under V1 a previously chosen 1001 is replaced by 1000, and it stays 1000 if the
            // version is later set back to V2.
            _factor = ReducedBlankingVersion == ReducedBlankingVersions.V1 ? 1000 : Factor;

            // The last flag is true only when Factor is 1001, which after the line above can only
            // happen under V2.
            var timingFormula = new CVTTimingFormula(HorizontalPixels, VerticalLines, VerticalFrequency, false, true, ReducedBlankingVersion == ReducedBlankingVersions.V2, Factor == 1001, ScanType);

            var result = timingFormula.ToModeline();
            result.Origin = "CVT";

            this.Resolution.Update(result);
        }

        protected override void OnSwitchTo()
        {
            _horizontalPixels = Resolution.HActive;
            _verticalLines = Resolution.VActive;
            // Math.Round with no digits gives a whole rate, for example 59.94 becomes 60, so any
            // fractional part survives only as the 1001 factor worked out below.
            _verticalFrequency = System.Math.Round(Resolution.VFrequency);
            _scanType = Resolution.ScanType;
            // Like the other fields, this is set directly, so no timing is applied before the
            // factor is worked out below.
            _aspect = Resolution.Aspect;

            // This depends on the frequency loaded above, so it has to run after those
            // assignments.
            this._factor = CalculateFactorFromVerticalFrequency();

            // Timing is computed once with every field loaded, and then a single notification pass
            // refreshes all bindings.
            this.OnApplyTiming();
            this.RaiseAllPropertiesChanged();
        }

        private int CalculateFactorFromVerticalFrequency()
        {
            // 1000 is kept under V1 and whenever the rounded frequency is 0.
            var factor = 1000;

            if (ReducedBlankingVersion == ReducedBlankingVersions.V2)
            {
                if (VerticalFrequency != 0)
                {
                    // This tests whether the raw rate equals the whole rate divided by 1.001,
                    // compared at two decimals. For 23.976: it rounds to 24, 24 / 1.001 = 23.976…,
                    // which rounds to 23.98 and matches 23.976 rounded to 23.98, so the factor is
                    // 1001. For 60.00: 59.94 does not equal 60.00, so the factor is 1000.
                    if (System.Math.Round((System.Math.Round(Resolution.VFrequency) / 1.001), 2) == System.Math.Round(Resolution.VFrequency, 2))
                    {
                        factor = 1001;
                    }
                    else
                    {
                        factor = 1000;
                    }
                }
            }

            return factor;

        }
    }
}
