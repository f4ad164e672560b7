using System.Windows;
using System.Windows.Controls.Primitives;

namespace Panther.WPF.Controls.Toolbars;

/// <summary>
/// A toggle button of the app bar: an icon above a label, with an optional chevron for a button that opens more.
/// Its look is in Themes/Generic.xaml.
/// </summary>
public class AppBarToggleButton : ToggleButton, IAppBarButton
{
    /// <summary>
    /// The template places this element above the label.
    /// </summary>
    public static readonly DependencyProperty IconProperty =
        DependencyProperty.Register(nameof(Icon), typeof(UIElement), typeof(AppBarToggleButton), new PropertyMetadata(null));

    /// <summary>
    /// The icon size defaults to 20. The template reads it.
    /// </summary>
    public static readonly DependencyProperty IconSizeProperty =
        DependencyProperty.Register(nameof(IconSize), typeof(double), typeof(AppBarToggleButton), new PropertyMetadata(20d));

    /// <summary>
    /// The chevron is off by default.
    /// </summary>
    public static readonly DependencyProperty ShowChevronProperty =
        DependencyProperty.Register(nameof(ShowChevron), typeof(bool), typeof(AppBarToggleButton), new PropertyMetadata(false));

    /// <summary>
    /// The label defaults to an empty string, not null.
    /// </summary>
    public static readonly DependencyProperty LabelProperty =
        DependencyProperty.Register(nameof(Label), typeof(string), typeof(AppBarToggleButton), new PropertyMetadata(string.Empty));

    public static readonly DependencyProperty LabelStyleProperty =
        DependencyProperty.Register(nameof(LabelStyle), typeof(Style), typeof(AppBarToggleButton), new PropertyMetadata(null));

    static AppBarToggleButton()
    {
        // Without this the default style would stay ToggleButton's. The control would then look
        // like a plain toggle button and ignore Themes/Generic.xaml.
        DefaultStyleKeyProperty.OverrideMetadata(typeof(AppBarToggleButton), new FrameworkPropertyMetadata(typeof(AppBarToggleButton)));
    }

    public UIElement Icon
    {
        get => (UIElement)GetValue(IconProperty);
        set => SetValue(IconProperty, value);
    }

    public double IconSize
    {
        get => (double)GetValue(IconSizeProperty);
        set => SetValue(IconSizeProperty, value);
    }

    public bool ShowChevron
    {
        get => (bool)GetValue(ShowChevronProperty);
        set => SetValue(ShowChevronProperty, value);
    }

    public string Label
    {
        get => (string)GetValue(LabelProperty);
        set => SetValue(LabelProperty, value);
    }

    public Style LabelStyle
    {
        get => (Style)GetValue(LabelStyleProperty);
        set => SetValue(LabelStyleProperty, value);
    }
}
