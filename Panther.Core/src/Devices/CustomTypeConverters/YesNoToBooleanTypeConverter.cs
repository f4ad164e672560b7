using System;

namespace Panther.Core.Devices.CustomTypeConverters
{
    /// <summary>
    /// "Yes" and "No" (in any case) to and from a boolean.
    /// </summary>
    public class YesNoToBooleanTypeConverter : CustomTypeConverterBase
    {
        public override string ConvertFrom(object value) => (bool)value ? "Yes" : "No";

        public override object ConvertTo(string value) => value.Trim().ToLowerInvariant() switch
        {
            "yes" => true,
            "no" => false,
            _ => throw new FormatException($"'{value}' is neither Yes nor No.")
        };
    }
}
