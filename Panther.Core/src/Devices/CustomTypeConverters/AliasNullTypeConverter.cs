using Panther.Core.Model;

namespace Panther.Core.Devices.CustomTypeConverters
{
    /// <summary>
    /// An alias: the unit may quote it, and an alias that is not set is NULL on both sides.
    /// </summary>
    public class AliasNullTypeConverter : CustomTypeConverterBase
    {
        public override string ConvertFrom(object value)
            => string.IsNullOrEmpty(value as string) ? DeviceModel.NULL : (string)value;

        public override object ConvertTo(string value)
        {
            var alias = value?.Trim('"');
            return string.IsNullOrEmpty(alias) ? DeviceModel.NULL : alias;
        }
    }
}
