/*
 * Turns a PreviewVideoType into an absolute file Uri for its still image. The image is a .png
 * named after the type, inside the Preview Videos folder under the application's base directory.
 * Any other input, including null or an unlisted enum value, falls through to null, and conversion
 * works in one direction only.
 */
using Panther.Core.Model.Equipment;
using System;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Data;

namespace Panther.WPF.Converters
{
    public class PreviewImageTypeToUriConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is PreviewVideoType)
            {
                switch ((PreviewVideoType)value)
                {
                    case PreviewVideoType.Broadcast:
                        // Path.Combine joins the base directory with the relative path. Broadcast
                        // becomes the base directory followed by Preview Videos\Broadcast.png, and
                        // the Uri constructor takes that absolute path as a file URI.
                        return new Uri(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Preview Videos\Broadcast.png"));
                    case PreviewVideoType.HoW:
                        return new Uri(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Preview Videos\HoW.png"));
                    case PreviewVideoType.LiveEvent:
                        return new Uri(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Preview Videos\LiveEvent.png"));
                    case PreviewVideoType.Sports:
                        return new Uri(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Preview Videos\Sports.png"));
                    case PreviewVideoType.Medical:
                        return new Uri(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Preview Videos\Medical.png"));
                    default:
                        break;
                }
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Bindings that use this converter cannot write back to their source.
            throw new NotImplementedException();
        }
    }
}
