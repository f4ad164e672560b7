/*
 * Describes one region of a preset as a named model whose layout values live in the base store.
 * Create supplies the configuration, the letter kept in Number and the FullName built from it, so
 * "B" becomes "RegionB". The layout values go through SetValue, and VideoSource carries a window
 * reference converter.
 */
using Panther.Core.Devices;
using Panther.Core.Devices.CustomTypeConverters;

namespace Panther.Core.Model
{
    /// <summary>
    /// MWP: how a preset lays out one region ("Stbd{n}.Regions.Region{letter}"): the window it
    /// shows and its place and size as fractions of the display.
    /// </summary>
    public class StoryboardRegion : DeviceModel
    {
        public static readonly string NameFormat = "Region{0}";

        public void Create(DeviceConfiguration configuration, string number)
        {
            Configuration = configuration;
            Number = number;
            // Number is a plain property outside the value store, so FullName is set here
            // explicitly from the same letter rather than derived on read.
            FullName = string.Format(NameFormat, number);
        }

        /// <summary>
        /// The region's letter ("A" for the first).
        /// </summary>
        public string Number { get; private set; }

        public Region Region
        {
            get => GetValue<Region>(nameof(Region));
            set => SetValue(value, nameof(Region));
        }

        public RegionStatus Status
        {
            get => GetValue<RegionStatus>(nameof(Status));
            set => SetValue(value, nameof(Status));
        }

        /// <summary>
        /// The attribute names the type converter applied to this property; the getter and setter
        /// themselves store and return the Window object as given.
        /// </summary>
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
    }
}
