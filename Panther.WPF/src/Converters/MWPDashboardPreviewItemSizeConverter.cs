/*
 * Scales an item size to the preview. It multiplies the size by the dashboard width divided by the
 * preview width. The bound values are the size, the dashboard width and the preview width.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Panther.WPF.Converters
{
	public class MWPDashboardPreviewItemSizeConverter : IMultiValueConverter
	{
		public object Convert(object[] value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value[0] == DependencyProperty.UnsetValue || value[1] == DependencyProperty.UnsetValue || value[2] == DependencyProperty.UnsetValue)
			{
				return 0;
			}

			double dashboardWidth = double.Parse(value[1].ToString());

			// control may not have rendered, due to bindings not returning valid values
			if (dashboardWidth == 0)
			{
				return 0;
			}

			double percent = double.Parse(value[0].ToString());
			double previewWidth = double.Parse(value[2].ToString());

			// Worked example: a size of 10, a dashboard of 1920 and a preview of 960 give ratio 2,
			// so the result is 20.
			double ratio = dashboardWidth / previewWidth;

			return percent * ratio;
		}

		public object[] ConvertBack(object value, Type[] targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
