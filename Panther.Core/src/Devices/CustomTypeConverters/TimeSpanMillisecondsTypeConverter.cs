/*
 * Turns a TimeSpan into the unit's count of milliseconds and parses that count back, with
 * invariant culture on both sides.
 */
using System;
using System.Globalization;

namespace Panther.Core.Devices.CustomTypeConverters
{
    /// <summary>
    /// A time span as whole milliseconds, e.g. "1500" for 1.5 seconds.
    /// </summary>
    public class TimeSpanMillisecondsTypeConverter : CustomTypeConverterBase
    {
        /// <summary>
        /// The cast to long drops any fraction of a millisecond, so 1500.7 ms is written as "1500".
        /// </summary>
        public override string ConvertFrom(object value)
            => ((long)((TimeSpan)value).TotalMilliseconds).ToString(CultureInfo.InvariantCulture);

        public override object ConvertTo(string value) => ConvertTo(value.AsSpan());

        /// <summary>
        /// The float number style also accepts text such as "1500.5" or "1.5e3".
        /// </summary>
        public object ConvertTo(ReadOnlySpan<char> value)
            => TimeSpan.FromMilliseconds(double.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture));
    }
}
