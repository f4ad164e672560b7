/*
 * Converts a fractional centre offset and a fractional size into a pixel left edge within a
 * dashboard. All three bound values are scaled by the dashboard width.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Panther.WPF.Converters
{
	public class MWPPercentToPixelPositionConverter : IMultiValueConverter
	{
		public object Convert(object[] value, Type targetType, object parameter, CultureInfo culture)
		{
			// There is no zero-width guard here; only unset values short-circuit to 0.
			if (value[0] == DependencyProperty.UnsetValue || value[1] == DependencyProperty.UnsetValue || value[2] == DependencyProperty.UnsetValue)
			{
				return 0;
			}

			double percent = double.Parse(value[0].ToString());
			double size = double.Parse(value[1].ToString());
			double dashboardWidth = double.Parse(value[2].ToString());

			// Worked example: an offset of 0.25 and size 0.1 on a 1000-wide dashboard give
			// 250-50+500=700.
			var pixel = (dashboardWidth * percent) - (dashboardWidth * size / 2) + dashboardWidth / 2;
			return pixel;
		}

		public object[] ConvertBack(object value, Type[] targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
