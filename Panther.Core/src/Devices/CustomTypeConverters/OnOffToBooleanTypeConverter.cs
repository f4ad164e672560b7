using System;

namespace Panther.Core.Devices.CustomTypeConverters
{
    /// <summary>
    /// "On" and "Off" (in any case) to and from a boolean.
    /// </summary>
    public class OnOffToBooleanTypeConverter : CustomTypeConverterBase
    {
        public override string ConvertFrom(object value) => (bool)value ? "On" : "Off";

        public override object ConvertTo(string value) => value.Trim().ToLowerInvariant() switch
        {
            "on" => true,
            "off" => false,
            _ => throw new FormatException($"'{value}' is neither On nor Off.")
        };
    }
}
