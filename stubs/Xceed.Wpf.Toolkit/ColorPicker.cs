// Stand-in for Xceed.Wpf.Toolkit (Extended WPF Toolkit, not served here): ColorPicker and ColorItem, the members the project uses.
using System.Collections.ObjectModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Xceed.Wpf.Toolkit
{
    public class ColorItem
    {
        public ColorItem(Color? color, string name)
        {
            Color = color;
            Name = name;
        }

        public Color? Color { get; set; }

        public string Name { get; set; }
    }

    /// <summary>
    /// A drop-down that picks <see cref="SelectedColor"/> from the standard colours, the available (named) colours,
    /// or from a typed value on the advanced tab. The look is in Themes/Generic.xaml.
    /// </summary>
    public class ColorPicker : Control
    {
        public static readonly DependencyProperty SelectedColorProperty =
            DependencyProperty.Register(nameof(SelectedColor), typeof(Color?), typeof(ColorPicker),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty IsOpenProperty =
            DependencyProperty.Register(nameof(IsOpen), typeof(bool), typeof(ColorPicker), new PropertyMetadata(false));

        public static readonly DependencyProperty StandardColorsProperty =
            DependencyProperty.Register(nameof(StandardColors), typeof(ObservableCollection<ColorItem>), typeof(ColorPicker),
                new PropertyMetadata(null));

        public static readonly DependencyProperty AvailableColorsProperty =
            DependencyProperty.Register(nameof(AvailableColors), typeof(ObservableCollection<ColorItem>), typeof(ColorPicker),
                new PropertyMetadata(null));

        public static readonly DependencyProperty StandardTabHeaderProperty =
            DependencyProperty.Register(nameof(StandardTabHeader), typeof(string), typeof(ColorPicker), new PropertyMetadata("Standard"));

        public static readonly DependencyProperty AdvancedTabHeaderProperty =
            DependencyProperty.Register(nameof(AdvancedTabHeader), typeof(string), typeof(ColorPicker), new PropertyMetadata("Advanced"));

        public static readonly DependencyProperty AvailableColorsHeaderProperty =
            DependencyProperty.Register(nameof(AvailableColorsHeader), typeof(string), typeof(ColorPicker), new PropertyMetadata("Available Colors"));

        static ColorPicker()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ColorPicker), new FrameworkPropertyMetadata(typeof(ColorPicker)));
        }

        public ColorPicker()
        {
            SetCurrentValue(StandardColorsProperty, CreateStandardColors());
            SetCurrentValue(AvailableColorsProperty, CreateAvailableColors());
        }

        public Color? SelectedColor
        {
            get => (Color?)GetValue(SelectedColorProperty);
            set => SetValue(SelectedColorProperty, value);
        }

        public bool IsOpen
        {
            get => (bool)GetValue(IsOpenProperty);
            set => SetValue(IsOpenProperty, value);
        }

        public ObservableCollection<ColorItem> StandardColors
        {
            get => (ObservableCollection<ColorItem>)GetValue(StandardColorsProperty);
            set => SetValue(StandardColorsProperty, value);
        }

        public ObservableCollection<ColorItem> AvailableColors
        {
            get => (ObservableCollection<ColorItem>)GetValue(AvailableColorsProperty);
            set => SetValue(AvailableColorsProperty, value);
        }

        public string StandardTabHeader
        {
            get => (string)GetValue(StandardTabHeaderProperty);
            set => SetValue(StandardTabHeaderProperty, value);
        }

        public string AdvancedTabHeader
        {
            get => (string)GetValue(AdvancedTabHeaderProperty);
            set => SetValue(AdvancedTabHeaderProperty, value);
        }

        public string AvailableColorsHeader
        {
            get => (string)GetValue(AvailableColorsHeaderProperty);
            set => SetValue(AvailableColorsHeaderProperty, value);
        }

        private static ObservableCollection<ColorItem> CreateStandardColors()
        {
            var colors = new[]
            {
                (Colors.Transparent, "Transparent"), (Colors.White, "White"), (Colors.Gray, "Gray"), (Colors.Black, "Black"),
                (Colors.Red, "Red"), (Colors.Orange, "Orange"), (Colors.Yellow, "Yellow"), (Colors.Green, "Green"),
                (Colors.Cyan, "Cyan"), (Colors.Blue, "Blue"), (Colors.Purple, "Purple"), (Colors.Magenta, "Magenta"),
            };
            return new ObservableCollection<ColorItem>(colors.Select(c => new ColorItem(c.Item1, c.Item2)));
        }

        private static ObservableCollection<ColorItem> CreateAvailableColors()
        {
            var named = typeof(Colors).GetProperties(BindingFlags.Public | BindingFlags.Static)
                .Select(p => new ColorItem((Color)p.GetValue(null), p.Name));
            return new ObservableCollection<ColorItem>(named);
        }
    }
}
