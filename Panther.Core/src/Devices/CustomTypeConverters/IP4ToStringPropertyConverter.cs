using System;
using System.Globalization;

namespace Panther.Core.Devices.CustomTypeConverters
{
    /// <summary>
    /// An IPv4 address held as dotted text. The unit's text may carry zero-padded octets
    /// ("192.168.001.010") or be empty; both sides are written as plain dotted decimal, and an empty
    /// address is "0.0.0.0".
    /// </summary>
    public class IP4ToStringPropertyConverter : CustomTypeConverterBase
    {
        public const string NoAddress = "0.0.0.0";

        public override string ConvertFrom(object value) => Normalise(value as string);

        public override object ConvertTo(string value) => Normalise(value);

        private static string Normalise(string value)
        {
            if (IsNoValue(value?.Trim('"')))
            {
                return NoAddress;
            }

            // Octets are decimal even with leading zeros (not octal as some parsers read them).
            var octets = value.Trim().Trim('"').Split('.');
            var numbers = new byte[4];
            for (var i = 0; i < 4; i++)
            {
                if (octets.Length != 4 || !byte.TryParse(octets[i].Trim(), NumberStyles.None, CultureInfo.InvariantCulture, out numbers[i]))
                {
                    throw new FormatException($"'{value}' is not an IPv4 address.");
                }
            }

            return string.Join(".", numbers);
        }
    }
}
