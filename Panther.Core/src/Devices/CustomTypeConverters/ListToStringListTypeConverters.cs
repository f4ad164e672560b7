using System.Collections.Generic;
using System.Linq;
using Panther.Core.Model;

namespace Panther.Core.Devices.CustomTypeConverters
{
    /// <summary>
    /// A canvas's windows as the comma-separated list of their names, e.g. "Window1,Window3".
    /// Reading gives back the canvas's own list: Canvas.OnDeserialise matches the names against the
    /// configuration's windows once they are loaded.
    /// </summary>
    public class WindowListToStringListTypeConverter : CustomTypeConverterBase
    {
        public override string ConvertFrom(object value) => JoinNames((IEnumerable<Window>)value);

        public override object ConvertTo(string value) => (Model as Canvas)?.WindowList;

        internal static string JoinNames(IEnumerable<DeviceModel> items)
            => string.Join(",", (items ?? Enumerable.Empty<DeviceModel>()).Select(i => i.FullName));
    }

    /// <summary>
    /// A canvas's layouts as the comma-separated list of their names, e.g. "Layout1,Layout2".
    /// </summary>
    public class LayoutListToStringListTypeConverter : CustomTypeConverterBase
    {
        public override string ConvertFrom(object value) => WindowListToStringListTypeConverter.JoinNames((IEnumerable<Layout>)value);

        public override object ConvertTo(string value) => (Model as Canvas)?.LayoutList;
    }
}
