/*
 * Maps a PreviewVideoType to an absolute file Uri for its .mp4 clip in the Preview Videos folder
 * under the application's base directory. It uses the same names as the image converter with a
 * different extension. Unmatched or non-enum input returns null. The result is a Uri, the type
 * PlayVideoBehavior.VideoSource accepts.
 */
using Panther.Core.Model.Equipment;
using System;
using System.Globalization;
using System.IO;
using System.Windows.Data;

namespace Panther.WPF.Converters
{ 
    public class PreviewVideoTypeToUriConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if(value is PreviewVideoType)
            {
                switch((PreviewVideoType)value)
                {
                    case PreviewVideoType.Broadcast:
                        // Medical, for example, resolves to the base directory plus Preview
                        // Videos\Medical.mp4. Whether the file exists is not checked here.
                        return new Uri(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Preview Videos\Broadcast.mp4"));
                    case PreviewVideoType.HoW:
                        return new Uri(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Preview Videos\HoW.mp4"));
                    case PreviewVideoType.LiveEvent:
                        return new Uri(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Preview Videos\LiveEvent.mp4"));
                    case PreviewVideoType.Sports:
                        return new Uri(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Preview Videos\Sports.mp4"));
                    case PreviewVideoType.Medical:
                        return new Uri(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Preview Videos\Medical.mp4"));
                    default:
                        break;
                }
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way only: any attempt to convert back throws.
            throw new NotImplementedException();
        }
    }
}
