using System;
using Panther.Core.Model;

namespace Panther.Core.Devices.CustomTypeConverters
{
    /// <summary>
    /// A URI to and from its escaped text, e.g. "udp://239.1.1.1:5000/a%20b"; no address is NULL.
    /// </summary>
    public class UriEscapedStringTypeConverter : CustomTypeConverterBase
    {
        public override string ConvertFrom(object value)
            => value is Uri uri ? (uri.IsAbsoluteUri ? uri.AbsoluteUri : uri.OriginalString) : DeviceModel.NULL;

        public override object ConvertTo(string value)
            => IsNoValue(value) ? null : new Uri(value.Trim().Trim('"'), UriKind.RelativeOrAbsolute);
    }
}
