// Stand-in for Xceed.Wpf.Toolkit (Extended WPF Toolkit, not served here): TimeSpanUpDown, the base of the project's CustomTimeSpanUpDown.
using System.Globalization;
using System.Windows;

namespace Xceed.Wpf.Toolkit
{
    public enum DateTimePart
    {
        Day,
        Hour24,
        Minute,
        Second,
        Other
    }

    /// <summary>
    /// A nullable TimeSpan shown as [d.]hh:mm:ss. The part under the caret (<see cref="CurrentDateTimePart"/>) is the
    /// one a spin changes; a caret on the sign or outside the text is <see cref="DateTimePart.Other"/>.
    /// </summary>
    public class TimeSpanUpDown : UpDownBase<TimeSpan?>
    {
        static TimeSpanUpDown()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TimeSpanUpDown), new FrameworkPropertyMetadata(typeof(TimeSpanUpDown)));
        }

        public DateTimePart CurrentDateTimePart
        {
            get
            {
                var text = TextBox?.Text ?? Text;
                var caret = TextBox?.CaretIndex ?? text.Length;
                return PartAt(text, caret);
            }
        }

        protected override void OnIncrement() => Step(1);

        protected override void OnDecrement() => Step(-1);

        private void Step(int sign)
        {
            var unit = CurrentDateTimePart switch
            {
                DateTimePart.Day => TimeSpan.FromDays(1),
                DateTimePart.Hour24 => TimeSpan.FromHours(1),
                DateTimePart.Minute => TimeSpan.FromMinutes(1),
                DateTimePart.Second => TimeSpan.FromSeconds(1),
                _ => TimeSpan.Zero
            };
            SetCurrentValue(ValueProperty, (Value ?? TimeSpan.Zero) + sign * unit);
        }

        internal static DateTimePart PartAt(string text, int caret)
        {
            // Segments are split by ':' and '.', counted from the right: seconds, minutes, hours, days.
            var parts = new List<(int Start, int End)>();
            var start = text.StartsWith("-") ? 1 : 0;
            for (var i = start; i <= text.Length; i++)
            {
                if (i == text.Length || text[i] == ':' || text[i] == '.')
                {
                    parts.Add((start, i));
                    start = i + 1;
                }
            }
            var order = new[] { DateTimePart.Second, DateTimePart.Minute, DateTimePart.Hour24, DateTimePart.Day };
            for (var i = 0; i < parts.Count; i++)
            {
                if (caret >= parts[i].Start && caret <= parts[i].End && parts[i].End > parts[i].Start)
                {
                    var fromRight = parts.Count - 1 - i;
                    return fromRight < order.Length ? order[fromRight] : DateTimePart.Other;
                }
            }
            return DateTimePart.Other;
        }

        protected override bool TryParse(string text, out TimeSpan? value)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                value = null;
                return true;
            }
            var parsed = TimeSpan.TryParse(text, CultureInfo.InvariantCulture, out var span);
            value = span;
            return parsed;
        }

        protected override string Format(TimeSpan? value)
        {
            if (value == null)
            {
                return string.Empty;
            }
            return value.Value.ToString(value.Value.Days != 0 ? @"d\.hh\:mm\:ss" : @"hh\:mm\:ss", CultureInfo.InvariantCulture)
                .Insert(0, value.Value < TimeSpan.Zero ? "-" : string.Empty);
        }
    }
}
