using System;
using System.Globalization;

namespace Panther.Core.Model
{
    /// <summary>
    /// A colour held as one 32-bit ARGB value. Its text form is hexadecimal with an optional "0x"
    /// or "#" prefix: six digits for RGB (opaque) or eight for ARGB.
    /// </summary>
    public class PortableColor
    {
        public uint ARGB { get; set; }

        /// <summary>
        /// Setting RGB makes the colour opaque.
        /// </summary>
        public uint RGB
        {
            get => ARGB & 0x00FFFFFF;
            set => ARGB = 0xFF000000 | (value & 0x00FFFFFF);
        }

        public static PortableColor FromRGB(uint rgb) => new PortableColor { RGB = rgb };

        public static PortableColor FromRGB(byte r, byte g, byte b) => FromRGB((uint)(r << 16 | g << 8 | b));

        public static PortableColor FromARGB(uint argb) => new PortableColor { ARGB = argb };

        public static PortableColor Parse(string value) => Parse(value.AsSpan(), false);

        public static PortableColor Parse(string value, bool withAlpha) => Parse(value.AsSpan(), withAlpha);

        /// <summary>
        /// Without alpha the text is read as RGB and the colour is opaque; with alpha it is read as
        /// ARGB. Throws FormatException on text that is not hexadecimal.
        /// </summary>
        public static PortableColor Parse(ReadOnlySpan<char> value, bool withAlpha)
        {
            if (!TryParse(value, withAlpha, out var color))
            {
                throw new FormatException($"'{value.ToString()}' is not a colour.");
            }

            return color;
        }

        public static bool TryParse(string value, bool withAlpha, out PortableColor color)
            => TryParse((value ?? string.Empty).AsSpan(), withAlpha, out color);

        public static bool TryParse(ReadOnlySpan<char> value, bool withAlpha, out PortableColor color)
        {
            color = null;
            value = value.Trim();
            if (value.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                value = value.Slice(2);
            }
            else if (value.StartsWith("#"))
            {
                value = value.Slice(1);
            }

            if (value.Length == 0 || value.Length > 8 ||
                !uint.TryParse(value, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out var number))
            {
                return false;
            }

            color = withAlpha ? FromARGB(number) : FromRGB(number);
            return true;
        }

        public override bool Equals(object obj) => obj is PortableColor other && other.ARGB == ARGB;

        public override int GetHashCode() => ARGB.GetHashCode();
    }
}
