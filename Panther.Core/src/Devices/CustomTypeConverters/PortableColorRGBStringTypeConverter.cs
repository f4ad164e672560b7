using Panther.Core.Model;

namespace Panther.Core.Devices.CustomTypeConverters
{
    /// <summary>
    /// An opaque colour as six hexadecimal digits, "0xRRGGBB".
    /// </summary>
    public class PortableColorRGBStringTypeConverter : CustomTypeConverterBase
    {
        public override string ConvertFrom(object value) => $"0x{((PortableColor)value).RGB:X6}";

        public override object ConvertTo(string value) => PortableColor.Parse(value, false);
    }
}
