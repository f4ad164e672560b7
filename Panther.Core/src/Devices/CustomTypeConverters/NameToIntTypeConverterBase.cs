using System.Globalization;
using System.Text.RegularExpressions;
using Panther.Core.Model;

namespace Panther.Core.Devices.CustomTypeConverters
{
    /// <summary>
    /// A number the unit holds as an item name, e.g. "Stbd3" for 3; no item (0) is NULL.
    /// </summary>
    public abstract class NameToIntTypeConverterBase : CustomTypeConverterBase
    {
        protected abstract string NameFormat { get; }

        public override string ConvertFrom(object value)
            => (int)value == 0 ? DeviceModel.NULL : string.Format(NameFormat, (int)value);

        public override object ConvertTo(string value)
        {
            if (IsNoValue(value))
            {
                return 0;
            }

            // The last run of digits is the number, so "Stbd12" and "12" both give 12.
            var match = Regex.Match(value, @"(\d+)\D*$");
            return match.Success ? int.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture) : 0;
        }
    }

    public class StbdNameToIntTypeConverter : NameToIntTypeConverterBase
    {
        protected override string NameFormat => Storyboard.NameFormat;
    }

    public class WindowNameToIntTypeConverter : NameToIntTypeConverterBase
    {
        protected override string NameFormat => Window.NameFormat;
    }

    public class LayoutNameToIntTypeConverter : NameToIntTypeConverterBase
    {
        protected override string NameFormat => Layout.NameFormat;
    }
}
