/*
 * Models one video timing (active size, porches, sync pulses, polarities, pixel clock, scan type)
 * as properties kept in the DeviceModel value store through GetValue and SetValue. Totals and line
 * and frame rates are derived from those values, and the rate setters work backwards to a pixel
 * clock. Each timing setter raises a change for every property and re-runs the pixel-clock range
 * check. After deserialisation or Update, ApplyRules fills in an empty name and narrows
 * availability for large timings. ModelineInfo and DetailedResolutionInfo read a Resolution to
 * build modeline text and a tabular report.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Panther.Core.Devices;
using Panther.Core.Devices.CustomTypeConverters;
using Panther.Core.Helpers;
using Panther.Core.MVVM;

namespace Panther.Core.Model
{
    /// <summary>
    /// Values live in the base class store under their property names, so every getter casts what
    /// GetValue returns to its own type.
    /// </summary>
    public class Resolution : DeviceModel, IXmlableOverride
    {
        /// <summary>
        /// FullName fills this with Number, so resolution 5 becomes "Resolutions.Resolution5".
        /// </summary>
        public static readonly string NameFormat = "Resolutions.Resolution{0}";
        /// <summary>
        /// One shared instance, created when the type initialises.
        /// </summary>
        public static readonly Resolution NullResolution = new NullResolution();

        private const string LogTag = "res";

        /// <summary>
        /// Seeds defaults with Operation.DefaultValue while RaiseEvents is off, then turns events
        /// back on; no timing or clock values are seeded here.
        /// </summary>
        public Resolution()
        {
            RaiseEvents = false;
            SetValue(true, "IsSupported", Operation.DefaultValue);
            SetValue(string.Empty, "Name", Operation.DefaultValue);
            SetValue("16:9", "AspectRatio", Operation.DefaultValue);
            SetValue(ScanType.p, "ScanType", Operation.DefaultValue);
            SetValue((byte) 0, "CEAID", Operation.DefaultValue);
            SetValue(string.Empty, "Origin", Operation.DefaultValue);
            SetValue(ResolutionAvailability.Input | ResolutionAvailability.Output, "Availability", Operation.DefaultValue);
            RaiseEvents = true;
        }

        /// <summary>
        /// pixelClock is taken in MHz while the PixelClock property holds Hz.
        /// </summary>
        public Resolution(string name, decimal pixelClock, int hActive, int hBackPorch, int hSync, int hFrontPorch,
            int vActive, int vBackPorch, int vSync, int vFrontPorch, SyncPolarity hPol,
            SyncPolarity vPol, ScanType scanType, int factor, byte ceaID, string aspect, string origin)
        {
            Name = name;
            HActive = hActive;
            HBackPorch = hBackPorch;
            HSyncPulse = hSync;
            HFrontPorch = hFrontPorch;
            VActive = vActive;
            VBackPorch = vBackPorch;
            VSyncPulse = vSync;
            VFrontPorch = vFrontPorch;
            HSyncPolarity = hPol;
            VSyncPolarity = vPol;
            ScanType = scanType;
            // The int cast drops any fraction of a hertz: 148.5 MHz becomes 148500000.
            PixelClock = (int)(pixelClock * 1000 * 1000);
            // Factor maps 1001 to IsDiv1001 true and any other value to false.
            Factor = factor;
            CEAID = ceaID;
            // Runs after HActive and VActive are set because a null or empty aspect is worked out
            // from them.
            Aspect = string.IsNullOrEmpty(aspect) ? AspectHelper.FindNearestAspect(HActive, VActive).Name : aspect;
            Origin = origin;
            // The setters above already ran the check, but this final call covers the complete set
            // of values.
            CheckValidation();
        }


        /// <summary>
        /// Applies various rules as configured.
        /// </summary>
        public void ApplyRules()
        {
            // An existing name is kept; only a null or empty one is replaced by AutoName.
            if (string.IsNullOrEmpty(Name))
                ApplyAutoName();

            // Any one limit restricts the timing to input use. 4096x2160 exceeds 3840 wide, so
            // Availability becomes Input only; 3840x2160 at exactly 594 MHz passes every limit and
            // keeps Input and Output.
            var useLimitedTimings = HActive > 3840 || VActive > 2528;
            var useLimitedPixelClock = PixelClock > 594000000;
            var limitedTimings = useLimitedPixelClock || useLimitedTimings;
            // Overwrites any Availability set earlier, including one loaded or copied.
            Availability = limitedTimings ? ResolutionAvailability.Input : ResolutionAvailability.Input | ResolutionAvailability.Output;
        }


        public override void OnDeserialised(XElement node, ISerializeManager manager, params object[] parameters)
        {
            base.OnDeserialised(node, manager, parameters);
            // Runs after the base load so the rules see the loaded values rather than the
            // defaults.
            ApplyRules();
        }

        public override string FullName => string.Format(NameFormat, Number);

        /// <summary>
        /// Any stops at the first match, so the input query runs first and the outputs are only
        /// searched when no input uses this resolution.
        /// </summary>
        public bool IsInUse => InUseByInputs.Any() || InUseByOutputs.Any();

        /// <summary>
        /// Matches by Number, not by reference, and the query runs again on every enumeration, so
        /// it follows the current configuration.
        /// </summary>
        public System.Collections.Generic.IEnumerable<VideoInputConnector> InUseByInputs
            => Configuration.AllVideoInputs.Where(i => i.SetResolution.Number == Number);

        public System.Collections.Generic.IEnumerable<VideoOutputConnector> InUseByOutputs
            => Configuration.AllVideoOutputs.Where(o => o.Resolution.Number == Number);

        /// <summary>
        /// Inputs are listed before outputs.
        /// </summary>
        public System.Collections.Generic.IEnumerable<Connector> InUseBy =>
            InUseByInputs.OfType<Connector>().Concat(InUseByOutputs.OfType<Connector>());

        /// <summary>
        /// Gives an empty string when nothing uses this resolution.
        /// </summary>
        public string InUseByAliases => string.Join(", ", InUseBy.Select(c => c.Alias));

        [DoNotResetProperty]
        [SerializationOrder(1)]
        public int Number
        {
            get => (int) GetValue(nameof(Number));
            set => SetValue(value, nameof(Number));
        }

        /// <summary>
        /// Numbers of 1000 and above count as custom; only these get the pixel-clock range check.
        /// </summary>
        [SerializationOrder(10)]
        public bool IsCustom => Number >= 1000;

        [SerializationOrder(20)]
        public string Name
        {
            get => (string) GetValue(nameof(Name));
            set => SetValue(value, nameof(Name));
        }

        /// <summary>
        /// Example: 1920x1080 interlaced with a 59.94 Hz field-doubled VFrequency gives
        /// "1920x1080i59.94", because VFrequency already doubles for interlace.
        /// </summary>
        public string AutoName =>
            $"{HActive}x{VActive}{(IsInterlaced ? "i" : "p")}{Math.Round(VFrequency, 3)}";

        /// <summary>
        /// Overwrites any existing name, not just an empty one.
        /// </summary>
        public void ApplyAutoName() => Name = AutoName;

        /// <summary>
        /// Only forwards to Aspect, so both names read and write the same stored value.
        /// </summary>
        [SerializationOrder(30)]
        public string AspectRatio
        {
            get => Aspect;
            set => Aspect = value;
        }

        [SerializationOrder(30)]
        public string Aspect
        {
            get => (string) GetValue(nameof(Aspect));
            set => SetValue(value, nameof(Aspect));
        }

        [PropertyTypeConverter(typeof(YesNoToBooleanTypeConverter))]
        [SerializationOrder(40)]
        public bool CanFramelock
        {
            get => (bool) GetValue(nameof(CanFramelock));
            set => SetValue(value, nameof(CanFramelock));
        }

        /// <summary>
        /// Stored in Hz as an int, so values above int.MaxValue (about 2147 MHz) cannot be held.
        /// </summary>
        [SerializationOrder(50)]
        public int PixelClock
        {
            get => (int) GetValue(nameof(PixelClock));
            set
            {
                SetValue(value, nameof(PixelClock));
                // Every property is announced because HFrequency, VFrequency and AutoName derive
                // from the clock.
                RaiseAllPropertiesChanged();
                CheckValidation();
            }
        }

        /// <summary>
        /// Takes MHz and floors to whole Hz: 148.5 becomes 148500000.
        /// </summary>
        private void AssignPixelClock(decimal value)
            => PixelClock = (int)Math.Floor(value * (decimal)Math.Pow(10, 6));

        [SerializationOrder(60)]
        public ScanType ScanType
        {
            get => (ScanType) GetValue(nameof(ScanType));
            set
            {
                SetValue(value, nameof(ScanType));
                RaiseAllPropertiesChanged();
            }
        }

        public ScanTypesDisplay ScanTypeDisplay
        {
            // Only ScanType.p shows as Progressive; every other scan type shows as Interlaced.
            get => ScanType == ScanType.p ? ScanTypesDisplay.Progressive : ScanTypesDisplay.Interlaced;
            // Any display value other than Progressive sets ScanType.i.
            set => ScanType = value == ScanTypesDisplay.Progressive ? ScanType.p : ScanType.i;
        }

        public bool IsInterlaced
        {
            get => ScanType == ScanType.i;
            set => ScanType = value ? ScanType.i : ScanType.p;
        }

        [SerializationOrder(70)]
        public int HActive
        {
            get => (int) GetValue(nameof(HActive));
            set
            {
                // Like the other porch and sync setters, this raises every property change because
                // HTotal, the frequencies and AutoName depend on it, then re-runs the clock check.
                SetValue(value, nameof(HActive));
                RaiseAllPropertiesChanged();
                CheckValidation();
            }
        }

        [SerializationOrder(80)]
        public int HFrontPorch
        {
            get => (int) GetValue(nameof(HFrontPorch));
            set
            {
                SetValue(value, nameof(HFrontPorch));
                RaiseAllPropertiesChanged();
                CheckValidation();
            }
        }

        [SerializationOrder(90)]
        public int HSyncPulse
        {
            get => (int) GetValue(nameof(HSyncPulse));
            set
            {
                SetValue(value, nameof(HSyncPulse));
                RaiseAllPropertiesChanged();
                CheckValidation();
            }
        }

        [SerializationOrder(100)]
        public int HBackPorch
        {
            get => (int) GetValue(nameof(HBackPorch));
            set
            {
                SetValue(value, nameof(HBackPorch));
                RaiseAllPropertiesChanged();
                CheckValidation();
            }
        }

        /// <summary>
        /// For example 44 + 148 + 1920 + 88 gives 2200.
        /// </summary>
        [SerializationOrder(110)]
        public int HTotal => HSyncPulse + HBackPorch + HActive + HFrontPorch;

        [SerializationOrder(120)]
        public double HFrequency
        {
            get
            {
                // Returns kHz: 148500000 / 2200 / 1000 = 67.5. A zero total returns 0 instead of
                // an infinite or NaN result.
                return HTotal == 0
                    ? 0
                    : Math.Round((double)PixelClock/HTotal / 1000, 6);
            }
            set
            {
                try
                {
                    // Turns kHz back into MHz: 67.5 * 2200 / 1000 = 148.5, stored as 148500000. If
                    // the cast of a NaN, infinite or very large value throws, the exception is
                    // swallowed and PixelClock keeps its old value.
                    AssignPixelClock(Math.Round((decimal)value * HTotal / 1000, 6));
                }
                catch (Exception)
                {
                }
            }
        }

        [SerializationOrder(130)]
        public int VActive
        {
            get => (int) GetValue(nameof(VActive));
            set
            {
                SetValue(value, nameof(VActive));
                RaiseAllPropertiesChanged();
                CheckValidation();
            }
        }

        [SerializationOrder(140)]
        public int VFrontPorch
        {
            get => (int) GetValue(nameof(VFrontPorch));
            set
            {
                SetValue(value, nameof(VFrontPorch));
                RaiseAllPropertiesChanged();
                CheckValidation();
            }
        }

        [SerializationOrder(150)]
        public int VSyncPulse
        {
            get => (int) GetValue(nameof(VSyncPulse));
            set
            {
                SetValue(value, nameof(VSyncPulse));
                RaiseAllPropertiesChanged();
                CheckValidation();
            }
        }

        [SerializationOrder(160)]
        public int VBackPorch
        {
            get => (int) GetValue(nameof(VBackPorch));
            set
            {
                SetValue(value, nameof(VBackPorch));
                RaiseAllPropertiesChanged();
                CheckValidation();
            }
        }

        [SerializationOrder(170)]
        public int VTotal => VSyncPulse + VBackPorch + VActive + VFrontPorch;

        [SerializationOrder(180)]
        public double VFrequency
        {
            get
            {
                if (VTotal == 0)
                    return 0;

                // Uses the already rounded HFrequency: 67.5 / 1125 * 1000 gives 60 Hz, and
                // interlaced timings report twice that.
                var origVFreq = HFrequency / VTotal * 1000.0;
                return Math.Round((IsInterlaced ? 2 : 1) * origVFreq, 3);
            }
            set
            {
                // If the decimal cast or the int conversion overflows, the exception is swallowed
                // and PixelClock stays unchanged.
                try
                {
                    // Hz times both totals over 10^6 gives MHz, e.g. 60 times 2200 times 1125
                    // gives 148.5; the interlace doubling in the getter is undone here.
                    AssignPixelClock((decimal)value * HTotal * VTotal / 1000000 / (IsInterlaced ? 2 : 1));
                }
                catch (Exception)
                {
                }
            }
        }

        [SerializationOrder(190)]
        public SyncPolarity HSyncPolarity
        {
            get => (SyncPolarity) GetValue(nameof(HSyncPolarity));
            set => SetValue(value, nameof(HSyncPolarity));
        }

        public string HSyncPolarityDisplay
        {
            get => HSyncPolarity == SyncPolarity.N
                ? SyncPolarityDisplay.Negative.ToString()
                : SyncPolarityDisplay.Positive.ToString();
            // Any string other than the name of SyncPolarityDisplay.Negative sets positive
            // polarity.
            set => HSyncPolarity = value == SyncPolarityDisplay.Negative.ToString()
                ? SyncPolarity.N
                : SyncPolarity.P;
        }

        [SerializationOrder(200)]
        public SyncPolarity VSyncPolarity
        {
            get => (SyncPolarity) GetValue(nameof(VSyncPolarity));
            set => SetValue(value, nameof(VSyncPolarity));
        }

        public string VSyncPolarityDisplay
        {
            get => VSyncPolarity == SyncPolarity.N
                ? SyncPolarityDisplay.Negative.ToString()
                : SyncPolarityDisplay.Positive.ToString();
            // Same rule as HSyncPolarityDisplay: only the Negative name gives SyncPolarity.N.
            set => VSyncPolarity = value == SyncPolarityDisplay.Negative.ToString()
                ? SyncPolarity.N
                : SyncPolarity.P;
        }


        /// <summary>
        /// Defaults to 0 in the parameterless constructor.
        /// </summary>
        [SerializationOrder(210)]
        public byte CEAID
        {
            get => (byte) GetValue(nameof(CEAID));
            set => SetValue(value, nameof(CEAID));
        }

        [SerializationOrder(220)]
        public string Origin
        {
            get => (string) GetValue(nameof(Origin));
            set => SetValue(value, nameof(Origin));
        }


        /// <summary>
        /// Flags; the default is Input and Output, and ApplyRules may reduce it to Input.
        /// </summary>
        public ResolutionAvailability Availability
        {
            get => (ResolutionAvailability) GetValue(nameof(Availability));
            set => SetValue(value, nameof(Availability));
        }



        public bool IsSupported
        {
            get => (bool) GetValue(nameof(IsSupported));
            set => SetValue(value, nameof(IsSupported));
        }

        /// <summary>
        ///     Divides the frequency by 1001 rather than 1000
        /// </summary>
        public bool IsDiv1001
        {
            get => (bool) GetValue(nameof(IsDiv1001));
            // Raises every property change and re-runs the clock check, like the timing setters.
            set
            {
                SetValue(value, nameof(IsDiv1001));
                RaiseAllPropertiesChanged();
                CheckValidation();
            }
        }

        public int Factor
        {
            // Derived only from IsDiv1001, so Factor has no stored value of its own.
            get => IsDiv1001 ? 1001 : 1000;
            // Only 1001 sets the flag, so 1000, 0 or any other value clears it.
            set => IsDiv1001 = value == 1001;
        }

        public override string ToString() => Name;

        /// <summary>
        /// The old error is cleared first so an earlier failure does not stay after the clock is
        /// corrected or the resolution stops being custom.
        /// </summary>
        private void CheckValidation()
        {
            RemoveError(nameof(PixelClock));
            if (!IsCustom)
                return;

            // Both ends are allowed: 13500000 and 594000000 pass, 594000001 fails.
            if (PixelClock < 13500000 || PixelClock > 594000000)
                AddError("Allowable range is 13.5 to 594 MHz", nameof(PixelClock));
        }

        /// <summary>
        ///     Updates all properties from the original, assigning a new number if indicated
        /// </summary>
        /// <param name="original">The original resolution</param>
        /// <param name="newNumber">A revised number</param>
        public void Update(Resolution original, int newNumber = 0)
        {
            if (original == null) throw new ArgumentNullException(nameof(original));
            // Zero or a negative number keeps the current Number.
            if (newNumber > 0)
                Number = newNumber;

            // Copied first but recalculated by ApplyRules at the end. CanFramelock and IsSupported
            // are not copied and keep this instance's values.
            Availability = original.Availability;
            // If the copied name is empty, ApplyRules fills it in from the copied timing.
            Name = original.Name;
            ScanType = original.ScanType;
            IsDiv1001 = original.IsDiv1001;
            CEAID = original.CEAID;
            // Each timing setter here raises every property change and re-runs validation, so
            // intermediate mixes of old and new values are announced as the copy goes on.
            HActive = original.HActive;
            VActive = original.VActive;
            HFrontPorch = original.HFrontPorch;
            VFrontPorch = original.VFrontPorch;
            HBackPorch = original.HBackPorch;
            VBackPorch = original.VBackPorch;
            HSyncPulse = original.HSyncPulse;
            VSyncPulse = original.VSyncPulse;
            HSyncPolarity = original.HSyncPolarity;
            VSyncPolarity = original.VSyncPolarity;
            // Set after the geometry so the last validation sees the complete copied timing.
            PixelClock = original.PixelClock;
            Aspect = original.Aspect;
            Origin = original.Origin;

            ApplyRules();
        }

        protected override void Broadcast<T>(T oldValue, T newValue, string propertyName, int revision, bool allowLiveChanges = true)
        {
            // The base broadcast runs first, then the resolution-specific message follows.
            base.Broadcast(oldValue, newValue, propertyName, revision);

            // With no Configuration, isAnimating is false; with no Messenger, nothing is
            // published.
            var message = new ResolutionPropertyChangedMessage(this, propertyName, oldValue, newValue,
                Configuration?.IsAnimating ?? false, revision);
            Messenger?.Publish(message);
        }
    }

    /// <summary>
    /// Adds the old and new values, as objects, to the base property-change message.
    /// </summary>
    public class ResolutionPropertyChangedMessage : PropertyChangedMessage
    {
        public ResolutionPropertyChangedMessage(object sender, string propertyName, object oldValue, object newValue, bool isAnimating, int revision)
            : base(sender, propertyName, isAnimating, revision)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }
    }

    /// <summary>
    /// Sync start and end are positions counted from the start of the line or frame, as in a
    /// modeline, not the widths stored by Resolution.
    /// </summary>
    public class ModelineInfo
    {
        public string Name { get; set; }
        public decimal PixelClock { get; set; }
        public int HDisp { get; set; }
        public int HSyncStart { get; set; }
        public int HSyncEnd { get; set; }
        public int HTotal { get; set; }
        public int VDisp { get; set; }
        public int VSyncStart { get; set; }
        public int VSyncEnd { get; set; }
        public int VTotal { get; set; }
        public bool HSyncPolarity { get; set; }
        public bool VSyncPolarity { get; set; }
        public bool IsInterlaced { get; set; }

        /// <summary>
        /// For 1920 active, 88 front porch and 44 sync this gives 1920, 2008, 2052 and 2200, and a
        /// clock of 148.5 MHz. Polarity true means positive.
        /// </summary>
        public static ModelineInfo FromResolution(Resolution r)
        {
            var model = new ModelineInfo
            {
                Name = r.Name,
                PixelClock = (decimal)r.PixelClock / 1000 / 1000,
                HDisp = r.HActive,
                HSyncStart = r.HActive + r.HFrontPorch,
                HSyncEnd = r.HActive + r.HFrontPorch + r.HSyncPulse,
                HTotal = r.HTotal,
                VDisp = r.VActive,
                VSyncStart = r.VActive + r.VFrontPorch,
                VSyncEnd = r.VActive + r.VFrontPorch + r.VSyncPulse,
                VTotal = r.VTotal,
                HSyncPolarity = r.HSyncPolarity == SyncPolarity.P,
                VSyncPolarity = r.VSyncPolarity == SyncPolarity.P,
                IsInterlaced = r.IsInterlaced
            };
            return model;
        }

        public override string ToString()
        {
            // The clock is a decimal, so its separator follows the current culture, and
            // progressive timings end with a trailing space.
            return $"Modeline \"{Name}\" {PixelClock} {HDisp} {HSyncStart} {HSyncEnd} {HTotal} {VDisp} {VSyncStart} {VSyncEnd} {VTotal} {(HSyncPolarity ? "+" : "-")}HSync {(VSyncPolarity ? "+" : "-")}VSync {(IsInterlaced ? "Interlaced" : "")}";
        }
    }

    /// <summary>
    /// Holds a reference, so ToString reports the resolution's values at the time it is called.
    /// </summary>
    public class DetailedResolutionInfo
    {
        public Resolution Resolution { get; }

        public DetailedResolutionInfo(Resolution resolution)
        {
            Resolution = resolution;
        }

        public static DetailedResolutionInfo FromResolution(Resolution resolution)
        {
            return new DetailedResolutionInfo(resolution);
        }

        public override string ToString()
        {
            // The report starts with the modeline line and a blank line, followed by the table.
            var mli = ModelineInfo.FromResolution(Resolution);
            var sb = new System.Text.StringBuilder();
            sb.AppendLine(mli.ToString());
            sb.AppendLine();
            sb.AppendLine("Detailed timing information:");
            sb.AppendLine($"         Name: {Resolution.Name}");
            sb.AppendLine($"    Scan Type: {Resolution.ScanTypeDisplay}");
            sb.AppendLine($"       CEA ID: {Resolution.CEAID}");
            sb.AppendLine($"  Pixel Clock: {(decimal)Resolution.PixelClock / 1000 / 1000} MHz");
            // Widths 7 and 12 line up the H and V headers with the value columns below.
            sb.AppendLine($"               {"H",7} {"V",12}");
            sb.AppendLine($"        Total: {Resolution.HTotal,7} {Resolution.VTotal,12}");
            sb.AppendLine($"       Active: {Resolution.HActive,7} {Resolution.VActive,12}");
            sb.AppendLine($"  Front Porch: {Resolution.HFrontPorch,7} {Resolution.VFrontPorch,12}");
            sb.AppendLine($"   Sync Pulse: {Resolution.HSyncPulse,7} {Resolution.VSyncPulse,12}");
            sb.AppendLine($"   Back Porch: {Resolution.HBackPorch,7} {Resolution.VBackPorch,12}");
            // The polarities print as enum names, such as P or N.
            sb.AppendLine($"Sync Polarity: {Resolution.HSyncPolarity,7} {Resolution.VSyncPolarity,12}");
            // HFrequency is already in kHz, so it is shown without further scaling.
            sb.AppendLine($"    Frequency: {Resolution.HFrequency,7:0.000} kHz {Resolution.VFrequency,8:0.000} Hz");
            sb.AppendLine($" Aspect Ratio: {Resolution.AspectRatio}");
            sb.AppendLine($"       Origin: {Resolution.Origin}");
            return sb.ToString();
        }
    }
}
