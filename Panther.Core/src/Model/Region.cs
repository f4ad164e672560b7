/*
 * Holds one MWP output region's settings as DeviceModel values, read and written by property name.
 * These cover the transition, the status, the window it shows, its size and centre as fractions of
 * the display, and its border. VideoSource and BdrRGB name the type converters used for their
 * values.
 */
using Panther.Core.Devices;
using Panther.Core.Devices.CustomTypeConverters;

namespace Panther.Core.Model
{
    /// <summary>
    /// MWP: a region of the output ("Region{letter}") that shows one window. Its place and size
    /// are fractions of the display (0..1), its centre included.
    /// </summary>
    public class Region : DeviceModel
    {
        /// <summary>
        /// The letter fills {0}: letter A gives RegionA.
        /// </summary>
        public static readonly string NameFormat = "Region{0}";

        public Region()
        {
            // Events are off while the default is stored, so building a region raises no change
            // notice; they are switched back on right after.
            RaiseEvents = false;
            // The border defaults to black: FromRGB(0) gives ARGB 0xFF000000, which is opaque.
            SetValue(PortableColor.FromRGB(0), nameof(BdrRGB), Operation.DefaultValue, true, true);
            RaiseEvents = true;
        }

        public TransitionType TransitionType
        {
            get => GetValue<TransitionType>(nameof(TransitionType));
            set => SetValue(value, nameof(TransitionType));
        }

        public RegionStatus Status
        {
            get => GetValue<RegionStatus>(nameof(Status));
            set => SetValue(value, nameof(Status));
        }

        [PropertyTypeConverter(typeof(ReferencedWindowTypeConverter))]
        public Window VideoSource
        {
            get => GetValue<Window>(nameof(VideoSource));
            set => SetValue(value, nameof(VideoSource));
        }

        public double Width
        {
            get => GetValue<double>(nameof(Width));
            set => SetValue(value, nameof(Width));
        }

        public double Height
        {
            get => GetValue<double>(nameof(Height));
            set => SetValue(value, nameof(Height));
        }

        public double OutXCentre
        {
            get => GetValue<double>(nameof(OutXCentre));
            set => SetValue(value, nameof(OutXCentre));
        }

        public double OutYCentre
        {
            get => GetValue<double>(nameof(OutYCentre));
            set => SetValue(value, nameof(OutYCentre));
        }

        public int BdrPixWidth
        {
            get => GetValue<int>(nameof(BdrPixWidth));
            set => SetValue(value, nameof(BdrPixWidth));
        }

        [PropertyTypeConverter(typeof(PortableColorRGBStringTypeConverter))]
        public PortableColor BdrRGB
        {
            get => GetValue<PortableColor>(nameof(BdrRGB));
            set => SetValue(value, nameof(BdrRGB));
        }
    }
}
