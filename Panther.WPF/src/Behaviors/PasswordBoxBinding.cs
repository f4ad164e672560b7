using System.Windows;
using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;

namespace Panther.WPF.Behaviors;

/// <summary>
/// Makes a PasswordBox's password bindable (PasswordBox.Password is not a dependency property): Password follows
/// what is typed, and a value set from the binding is shown in the box.
/// </summary>
public class PasswordBoxBinding : Behavior<PasswordBox>
{
    public static readonly DependencyProperty PasswordProperty =
        DependencyProperty.Register(nameof(Password), typeof(string), typeof(PasswordBoxBinding),
            new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnPasswordChanged));

    public string Password
    {
        get => (string)GetValue(PasswordProperty);
        set => SetValue(PasswordProperty, value);
    }

    protected override void OnAttached()
    {
        base.OnAttached();
        AssociatedObject.Password = Password ?? string.Empty;
        AssociatedObject.PasswordChanged += PasswordBox_PasswordChanged;
    }

    protected override void OnDetaching()
    {
        AssociatedObject.PasswordChanged -= PasswordBox_PasswordChanged;
        base.OnDetaching();
    }

    private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
    {
        SetCurrentValue(PasswordProperty, AssociatedObject.Password);
    }

    private static void OnPasswordChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var box = ((PasswordBoxBinding)d).AssociatedObject;
        var value = (string)e.NewValue ?? string.Empty;
        if (box != null && box.Password != value)
        {
            box.Password = value;
        }
    }
}
