using System.Globalization;
using Panther.Core.Model;

namespace Panther.Core.Devices.CustomTypeConverters
{
    /// <summary>
    /// A number the unit reports as "&lt;No Value&gt;" when none is set; that reads as 0 and 0 is
    /// written back as "&lt;No Value&gt;".
    /// </summary>
    public class NoValueToIntTypeConverter : CustomTypeConverterBase
    {
        public override string ConvertFrom(object value)
            => (int)value == 0 ? DeviceModel.NoValue : ((int)value).ToString(CultureInfo.InvariantCulture);

        public override object ConvertTo(string value)
            => IsNoValue(value) ? 0 : int.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture);
    }
}
