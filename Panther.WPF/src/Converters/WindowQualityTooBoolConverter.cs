using System;
using System.Globalization;
using System.Windows.Data;

namespace Panther.WPF.Converters
{
	public class WindowQualityTooBoolConverter : IValueConverter
	{
		/// <summary>
		/// Used with one binding per quality option. The parameter names the option, and the result
		/// is true only when the bound value is that option's flag. Unknown values, or null input,
		/// give false.
		/// </summary>
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value == null || parameter == null)
				return false;

			string param = (string)parameter;

			switch (System.Convert.ToInt32(value))
			{
				case 0x2000: return param == "XHQ"; // WindowQualityEnum.XHQ:
				case 0x1000: return param == "UHQ"; // WindowQualityEnum.UHQ:	
				case 0x0800: return param == "EHQ"; // WindowQualityEnum.EHQ:	
				case 0x0400: return param == "HQ"; // WindowQualityEnum.HQ:		
				case 0x0001: return param == "Thumbnail"; // WindowQualityEnum.Thumbnail:
				case 0x0000: return param == "Preview"; // WindowQualityEnum.Preview:	
			}

			return false;
		}

		/// <summary>
		/// Only a checked option maps back to its flag. An unchecked option leaves the bound value
		/// as it is; a checked unrecognised parameter falls through to the Thumbnail flag, 0x0001.
		/// </summary>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			bool boolval = (bool)value;

			string param = (string)parameter;

			if (boolval && param == "XHQ")
				return 0x2000;
			if (boolval && param == "UHQ")
				return 0x1000;
			if (boolval && param == "EHQ")
				return 0x0800;
			if (boolval && param == "HQ")
				return 0x0400;
			if (boolval && param == "Preview")
				return 0x0000;

			return boolval ? 0x0001 : Binding.DoNothing; // WindowQualityEnum.Thumbnail;
		}
	}
}
