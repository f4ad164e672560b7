/*
 * Positions an item in a preview. The item's offset from the centre, minus half its size, is
 * shifted by half the preview width and then scaled by actual width over design width. The bound
 * values are offset, size, actual preview width and preview width.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Panther.WPF.Converters
{
	public class MWPDashboardPreviewItemPositionConverter : IMultiValueConverter
	{
		public object Convert(object[] value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value[0] == DependencyProperty.UnsetValue || value[1] == DependencyProperty.UnsetValue || value[2] == DependencyProperty.UnsetValue || value[3] == DependencyProperty.UnsetValue)
			{
				return 0;
			}

			double previewActualWidth = double.Parse(value[2].ToString());
			// A zero actual width means the preview has not been measured yet, so 0 is returned.
			if (previewActualWidth == 0)
			{
				return 0;
			}

			double percent = double.Parse(value[0].ToString());
			double size = double.Parse(value[1].ToString());
			double previewWidth = double.Parse(value[3].ToString());

			double ratio = previewActualWidth / previewWidth;
			// Worked example: an offset of 100, size 50, width 400 and actual width 200 give
			// (100-25+200)*0.5=137.5.
			return ((percent - (size / 2d)) + (previewWidth / 2d)) * ratio;

		}

		public object[] ConvertBack(object value, Type[] targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}

}
