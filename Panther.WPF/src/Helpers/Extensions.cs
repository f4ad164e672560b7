using System.Windows;
using Panther.Core.Model.DragAndDrop;

namespace Panther.WPF.Helpers
{
    /// <summary>
    /// Attached properties set in XAML. WindowScalerType on a source button: the scaler a window dragged from that
    /// button gets (SourceDragBehaviour reads it).
    /// </summary>
    public static class Extensions
    {
        public static readonly DependencyProperty WindowScalerTypeProperty =
            DependencyProperty.RegisterAttached("WindowScalerType", typeof(WindowScalerType), typeof(Extensions),
                new PropertyMetadata(WindowScalerType.Flexible));

        public static WindowScalerType GetWindowScalerType(DependencyObject element)
        {
            return (WindowScalerType)element.GetValue(WindowScalerTypeProperty);
        }

        public static void SetWindowScalerType(DependencyObject element, WindowScalerType value)
        {
            element.SetValue(WindowScalerTypeProperty, value);
        }
    }
}
