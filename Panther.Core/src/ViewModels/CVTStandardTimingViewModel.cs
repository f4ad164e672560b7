/*
 * Recomputes a resolution's timing with the CVT standard formula. Each setter stores its value,
 * calls the base ApplyTiming and raises a notification for its own property. OnApplyTiming runs
 * CVTTimingFormula with all four flags false, converts the result to a modeline tagged "CVT" and
 * writes it into the shared Resolution through Update. OnSwitchTo first seeds the fields from that
 * Resolution and then recomputes.
 */
using MvvmCross.ViewModels;
using Panther.Core.Model;
using Panther.Core.TimingFormulas;

namespace Panther.Core.ViewModels
{
    public class CVTStandardTimingViewModel : TimingViewModel
    {
        private int _horizontalPixels;
        private int _verticalLines;
        private double _verticalFrequency;
        private string _aspect;
        private ScanType _scanType;

        public int HorizontalPixels
        {
            get { return _horizontalPixels; }
            set
            {
                _horizontalPixels = value;
                this.ApplyTiming();
                this.RaisePropertyChanged("HorizontalPixels");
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
                // Strings other than the interlaced display text select progressive, and the
                // ScanType setter then re-applies the timing.
                ScanType = value == ScanTypesDisplay.Interlaced.ToString() ? ScanType.i : ScanType.p;
            }
        }

        public CVTStandardTimingViewModel(Resolution r) : base(r, "CVT v1.2 Standard (VESA Coordinated Video Timing)")
        {
            this.EditableProperties = EditableProperty.Name;
        }

        protected override void OnApplyTiming()
        {
            var timingFormula = new CVTTimingFormula(HorizontalPixels, VerticalLines, VerticalFrequency, false, false, false, false, ScanType);

            var result = timingFormula.ToModeline();
            result.Origin = "CVT";

            this.Resolution.Update(result);
        }

        protected override void OnSwitchTo()
        {
            // These fields are written directly, bypassing the setters, so the timing is computed
            // once below rather than after each assignment.
            _horizontalPixels = Resolution.HActive;
            _verticalLines = Resolution.VActive;
            // Rounding to zero digits rounds halves to even, so 59.5 and 60.5 both become 60, and
            // 59.94 becomes 60. The formula then receives a whole-number rate.
            _verticalFrequency = System.Math.Round(Resolution.VFrequency,0);
            _scanType = Resolution.ScanType;
            _aspect = Resolution.Aspect;
            // The seeded values replace the resolution's existing timing, and then every binding
            // is refreshed.
            this.OnApplyTiming();
            this.RaiseAllPropertiesChanged();
        }
    }
}
