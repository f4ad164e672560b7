// Stand-in for Xceed.Wpf.Toolkit (Extended WPF Toolkit, not served here): DoubleUpDown, the base of the project's CustomDoubleUpDown.
using System.Globalization;
using System.Windows;

namespace Xceed.Wpf.Toolkit
{
    /// <summary>
    /// A nullable double kept within <see cref="Minimum"/>..<see cref="Maximum"/> that spins by <see cref="Increment"/>.
    /// </summary>
    public class DoubleUpDown : UpDownBase<double?>
    {
        public static readonly DependencyProperty MinimumProperty =
            DependencyProperty.Register(nameof(Minimum), typeof(double), typeof(DoubleUpDown),
                new PropertyMetadata(double.MinValue, (d, e) => d.CoerceValue(ValueProperty)));

        public static readonly DependencyProperty MaximumProperty =
            DependencyProperty.Register(nameof(Maximum), typeof(double), typeof(DoubleUpDown),
                new PropertyMetadata(double.MaxValue, (d, e) => d.CoerceValue(ValueProperty)));

        public static readonly DependencyProperty IncrementProperty =
            DependencyProperty.Register(nameof(Increment), typeof(double), typeof(DoubleUpDown), new PropertyMetadata(1d));

        public static readonly DependencyProperty FormatStringProperty =
            DependencyProperty.Register(nameof(FormatString), typeof(string), typeof(DoubleUpDown),
                new PropertyMetadata(string.Empty, (d, e) => ((DoubleUpDown)d).Text = ((DoubleUpDown)d).Format(((DoubleUpDown)d).Value)));

        static DoubleUpDown()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DoubleUpDown), new FrameworkPropertyMetadata(typeof(DoubleUpDown)));
        }

        public double Minimum
        {
            get => (double)GetValue(MinimumProperty);
            set => SetValue(MinimumProperty, value);
        }

        public double Maximum
        {
            get => (double)GetValue(MaximumProperty);
            set => SetValue(MaximumProperty, value);
        }

        public double Increment
        {
            get => (double)GetValue(IncrementProperty);
            set => SetValue(IncrementProperty, value);
        }

        public string FormatString
        {
            get => (string)GetValue(FormatStringProperty);
            set => SetValue(FormatStringProperty, value);
        }

        protected override void OnIncrement() => SetCurrentValue(ValueProperty, (Value ?? 0) + Increment);

        protected override void OnDecrement() => SetCurrentValue(ValueProperty, (Value ?? 0) - Increment);

        protected override double? CoerceValue(double? value)
        {
            if (value == null)
            {
                return null;
            }
            return Math.Max(Minimum, Math.Min(Maximum, value.Value));
        }

        protected override bool TryParse(string text, out double? value)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                value = null;
                return true;
            }
            var parsed = double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out var number);
            value = number;
            return parsed;
        }

        protected override string Format(double? value) => value?.ToString(FormatString, CultureInfo.CurrentCulture) ?? string.Empty;
    }
}
