using Panther.Core.Model;

namespace Panther.Core.Devices.CustomTypeConverters
{
    /// <summary>
    /// A colour with its alpha as eight hexadecimal digits, "0xAARRGGBB"; no colour (a marker
    /// without fill) is NULL.
    /// </summary>
    public class PortableColorARGBStringTypeConverter : CustomTypeConverterBase
    {
        public override string ConvertFrom(object value)
            => value is PortableColor color ? $"0x{color.ARGB:X8}" : DeviceModel.NULL;

        public override object ConvertTo(string value)
            => IsNoValue(value) ? null : PortableColor.Parse(value, true);
    }
}
