/*
 * Adds the same two dependency properties to the Xceed DoubleUpDown: ShowValueUnit, default true,
 * and ValueUnit, default empty. Neither has a change callback, so this class never acts on them.
 * Their values are there for bindings and templates to read.
 */
using System.Windows;
using Xceed.Wpf.Toolkit;

namespace Panther.WPF.Controls;

public class CustomDoubleUpDown : DoubleUpDown
{
    public static readonly DependencyProperty ShowValueUnitProperty =
        DependencyProperty.Register("ShowValueUnit", typeof(bool), typeof(CustomDoubleUpDown),
            new UIPropertyMetadata(true));

    public static readonly DependencyProperty ValueUnitProperty =
        DependencyProperty.Register("ValueUnit", typeof(string), typeof(CustomDoubleUpDown),
            new UIPropertyMetadata(string.Empty));

    public bool ShowValueUnit
    {
        get => (bool)GetValue(ShowValueUnitProperty);
        set => SetValue(ShowValueUnitProperty, value);
    }

    public string ValueUnit
    {
        get => (string)GetValue(ValueUnitProperty);
        set => SetValue(ValueUnitProperty, value);
    }
}
