/*
 * Extends the Xceed color picker with two boolean switches whose change callbacks edit its color
 * lists in place. Turning ShowTransparentStandardColor on or off adds or removes a Transparent
 * entry at the head of StandardColors. Turning UseCGA4bitRGBIColors on replaces AvailableColors
 * with a freshly built 16-entry palette. The static constructor gives the tab and list headers new
 * default texts for this subclass only.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Xceed.Wpf.Toolkit;

namespace Panther.WPF.Controls;

public class ColorPicker : global::Xceed.Wpf.Toolkit.ColorPicker
{
    /// <summary>
    /// Defaults to true, but WPF runs the callback only when the value changes, so the default by
    /// itself inserts nothing.
    /// </summary>
    public static readonly DependencyProperty ShowTransparentStandardColorProperty =
        DependencyProperty.Register("ShowTransparentStandardColor", typeof(bool), typeof(ColorPicker),
            new FrameworkPropertyMetadata(true, (d, e) =>
            {
                if (d is ColorPicker picker)
                    picker.ShowTransparentStandardColor_PropertyChanged(e);
            }));

    /// <summary>
    /// Only a change to true acts; setting it back to false leaves whatever AvailableColors holds
    /// in place.
    /// </summary>
    public static readonly DependencyProperty UseCGA4bitRGBIColorsProperty =
        DependencyProperty.Register("UseCGA4bitRGBIColors", typeof(bool), typeof(ColorPicker),
            new UIPropertyMetadata(false, (d, e) =>
            {
                if (d is ColorPicker picker)
                    picker.UseCGA4bitRGBIColors_PropertyChanged(e);
            }));

    static ColorPicker()
    {
        AdvancedTabHeaderProperty.OverrideMetadata(typeof(ColorPicker),
            new FrameworkPropertyMetadata("Editor"));
        StandardTabHeaderProperty.OverrideMetadata(typeof(ColorPicker),
            new FrameworkPropertyMetadata("Colors"));
        AvailableColorsHeaderProperty.OverrideMetadata(typeof(ColorPicker),
            new FrameworkPropertyMetadata("Named Colors"));
    }

    public bool ShowTransparentStandardColor
    {
        get => (bool)GetValue(ShowTransparentStandardColorProperty);
        set => SetValue(ShowTransparentStandardColorProperty, value);
    }

    public bool UseCGA4bitRGBIColors
    {
        get => (bool)GetValue(UseCGA4bitRGBIColorsProperty);
        set => SetValue(UseCGA4bitRGBIColorsProperty, value);
    }

    /// <summary>
    /// Looks the entry up by color, not by name. It inserts only when the entry is missing and
    /// removes only when it is present, so repeated toggles never make duplicates.
    /// </summary>
    private void ShowTransparentStandardColor_PropertyChanged(DependencyPropertyChangedEventArgs e)
    {
        var item = StandardColors
            .Where(i => i.Color == Colors.Transparent).FirstOrDefault();

        if ((bool)e.NewValue)
        {
            if (item == null) StandardColors.Insert(0, new ColorItem(Colors.Transparent, "Transparent"));
        }
        else
        {
            if (item != null) StandardColors.Remove(item);
        }
    }

    private void UseCGA4bitRGBIColors_PropertyChanged(DependencyPropertyChangedEventArgs e)
    {
        if ((bool)e.NewValue) AvailableColors = CreateUseCGA4bitRGBIColors();
    }

    /// <summary>
    /// Bits 2, 1 and 0 of the index give the red, green and blue components weight a, and bit 3
    /// adds b to all three. For example, i = 12 gives r = 1, g = b = 1/3, so the bytes are 255, 85,
    /// 85. Index 6 would be (170, 170, 0) but becomes (170, 85, 0). Names are left empty.
    /// </summary>
    private static ObservableCollection<ColorItem> CreateUseCGA4bitRGBIColors()
    {
        var collection = new ObservableCollection<ColorItem>();
        const double a = 2.0 / 3.0; // The “primary” value in 0..1.
        const double b = 1.0 / 3.0; // The “secondary” value in 0..1.

        for (var i = 0; i < 16; ++i)
        {
            double r = a * +(i >> 2 & 1) / 1 + b * +(i >> 3 & 1) / 1;
            double g = a * +(i >> 1 & 1) / 1 + b * +(i >> 3 & 1) / 1;
            double bl = a * +(i >> 0 & 1) / 1 + b * +(i >> 3 & 1) / 1;
            if (i == 6) g = b; // Override brown.
            collection.Add(new ColorItem(Color.FromRgb(
                (byte)(r * 255), (byte)(g * 255), (byte)(bl * 255)), ""));
        }

        return collection;
    }
}
