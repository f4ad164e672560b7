using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Input;

namespace Panther.WPF.Converters.Wall
{
    /// <summary>
    /// From an item's rotation in degrees to the resize cursor of a handle, turned with the item: the handle's own
    /// direction plus the rotation, snapped to the nearest of the four resize cursors.
    /// </summary>
    public abstract class RotationCursorConverterBase : IValueConverter
    {
        private static readonly Cursor[] Cursors =
        {
            System.Windows.Input.Cursors.SizeWE, System.Windows.Input.Cursors.SizeNWSE,
            System.Windows.Input.Cursors.SizeNS, System.Windows.Input.Cursors.SizeNESW
        };

        /// <summary>
        /// The handle's direction on an unrotated item, in degrees clockwise from horizontal (0, 45, 90 or 135).
        /// </summary>
        protected abstract double BaseAngle { get; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var rotation = value == null ? 0 : System.Convert.ToDouble(value, CultureInfo.InvariantCulture);
            var angle = ((BaseAngle + rotation) % 180 + 180) % 180;
            return Cursors[(int)Math.Round(angle / 45) % 4];
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    public class RotationWECursorConverter : RotationCursorConverterBase
    {
        protected override double BaseAngle => 0;
    }

    public class RotationNWSECursorConverter : RotationCursorConverterBase
    {
        protected override double BaseAngle => 45;
    }

    public class RotationNSCursorConverter : RotationCursorConverterBase
    {
        protected override double BaseAngle => 90;
    }

    public class RotationNESWCursorConverter : RotationCursorConverterBase
    {
        protected override double BaseAngle => 135;
    }
}
