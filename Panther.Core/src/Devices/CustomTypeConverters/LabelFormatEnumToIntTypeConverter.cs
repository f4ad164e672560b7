using System.Globalization;
using Panther.Core.Model;

namespace Panther.Core.Devices.CustomTypeConverters
{
    /// <summary>
    /// The AVIP label format, which the unit holds as the member's number.
    /// </summary>
    public class LabelFormatEnumToIntTypeConverter : CustomTypeConverterBase
    {
        public override string ConvertFrom(object value) => ((int)(AvipLabelFormat)value).ToString(CultureInfo.InvariantCulture);

        public override object ConvertTo(string value) => (AvipLabelFormat)int.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture);
    }
}
