using System;
using System.Globalization;
using System.Windows.Data;

namespace Panther.WPF.Converters
{
    /// <summary>
    /// From the wall zoom (the first value) to the scale that keeps an editor handle or label at its designed
    /// on-screen size whatever the zoom: 1 / zoom. The parameter is the designed size (a font size, a handle size),
    /// documentation for the binding only. A zoom that is not a positive number gives 1.
    /// </summary>
    public class ZoomableTextSizeConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null || values.Length == 0 || values[0] is not double zoom || zoom <= 0 || double.IsNaN(zoom))
            {
                return 1d;
            }
            return 1d / zoom;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
