using System;
using System.Globalization;
using System.Windows.Data;

namespace Panther.WPF.Converters
{
    /// <summary>
    /// Negates a number (an angle, so that a child turned back by it stays level); both ways.
    /// </summary>
    public class InvertNumberConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == null ? 0d : -System.Convert.ToDouble(value, CultureInfo.InvariantCulture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Convert(value, targetType, parameter, culture);
        }
    }
}
