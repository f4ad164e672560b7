/*
 * Fits a video of a given size into a target area without enlarging it, keeping the video's aspect
 * ratio. It returns the fitted width when the parameter is "W" and the fitted height otherwise.
 * The four bound values are target width, target height, video width and video height.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Panther.WPF.Converters
{
	public class MWPBestFixConverter : IMultiValueConverter
	{
		public object Convert(object[] value, Type targetType, object parameter, CultureInfo culture)
		{
			// If any of the four bindings has no value yet, the converter yields the integer 0
			// instead of a size.
			if (value[0] == DependencyProperty.UnsetValue || value[1] == DependencyProperty.UnsetValue || value[2] == DependencyProperty.UnsetValue || value[3] == DependencyProperty.UnsetValue)
			{
				return 0;
			}

			double targetWidth = double.Parse(value[0].ToString());
			double targetHeight = double.Parse(value[1].ToString());

			// control may not have rendered, due to bindings not returning valid values
			if (targetWidth == 0 || targetHeight == 0 || double.IsNaN(targetWidth) || double.IsNaN(targetHeight))
			{
				return 0;
			}

			double videoWidth = double.Parse(value[2].ToString());
			double videoHeight = double.Parse(value[3].ToString());

			// This is height over width, so a width times the ratio gives the matching height.
			double aspectRatio = videoHeight / videoWidth;

			// set to target sie, then resize if needed
			double newWidth = videoWidth;
			double newHeight = videoHeight;

			// Worked example: a 1920x1080 video in an 800x600 area gives ratio 0.5625. The width
			// is capped at 800 and the height becomes (int)(800*0.5625)=450, which still fits
			// within 600.
			if (videoWidth > targetWidth)
			{
				newWidth = targetWidth;
				newHeight = (int)(newWidth * aspectRatio);
			}

			// Worked example: in an 800x400 area the height of 450 is too tall. It is capped at
			// 400, and the width becomes (int)(400/0.5625)=711.
			if (newHeight != 0 && newHeight > targetHeight)
			{
				newHeight = targetHeight;
				newWidth = (int)(newHeight / aspectRatio);
			}

			// A null parameter throws here.
			return parameter.ToString() == "W" ? newWidth : newHeight;
		}

		public object[] ConvertBack(object value, Type[] targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
