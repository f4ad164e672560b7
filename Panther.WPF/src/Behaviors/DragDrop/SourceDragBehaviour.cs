using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Panther.Core.Model.DragAndDrop;
using Panther.WPF.Helpers;

namespace Panther.WPF.Behaviors.DragDrop;

/// <summary>
/// Turns a left-button press on an item of the attached items control into an input drag context.
/// The context carries the item, a window scaler type and the Guid from the control's Tag. The type
/// is DefaultWindowScalerType, which is Flexible unless set, or the type read from the Button the
/// press landed in. Mouse moves reach the inherited drag logic only while such a context is set and
/// CanAddFlexibleWindow is true, so setting that property to false stops drags without stopping
/// presses.
/// </summary>
public class SourceDragBehaviour : ItemsControlDragBehaviour
{
    public static readonly DependencyProperty DefaultWindowScalerTypeProperty = DependencyProperty.Register(
        nameof(DefaultWindowScalerType),
        typeof(WindowScalerType),
        typeof(SourceDragBehaviour),
        new PropertyMetadata(WindowScalerType.Flexible));

    public static readonly DependencyProperty CanAddFlexibleWindowProperty = DependencyProperty.Register(
        nameof(CanAddFlexibleWindow),
        typeof(bool),
        typeof(SourceDragBehaviour),
        new PropertyMetadata(false));

    public bool CanAddFlexibleWindow
    {
        get => (bool)GetValue(CanAddFlexibleWindowProperty);
        set => SetValue(CanAddFlexibleWindowProperty, value);
    }

    public WindowScalerType DefaultWindowScalerType
    {
        get => (WindowScalerType)GetValue(DefaultWindowScalerTypeProperty);
        set => SetValue(DefaultWindowScalerTypeProperty, value);
    }

    protected override void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        var mousePosition = e.GetPosition(AssociatedObject);
        object? dataObject = Helper.GetDataObjectFromItemsControl(AssociatedObject, mousePosition);

        if (dataObject == null)
        {
            // A press outside any item returns before any state changes.
            return;
        }

        var type = DefaultWindowScalerType;

        // Looks for a Button among the visual parents of the clicked element. If OriginalSource is
        // not a DependencyObject, null is passed in.
        var button = UIHelper.FindVisualParent<Button>(e.OriginalSource as DependencyObject);

        if (button != null)
        {
            // A button's own scaler type overrides the default for this drag.
            type = Extensions.GetWindowScalerType(button);
        }

        Data = new InputDragContext(dataObject, type)
        {
            Guid = (Guid)AssociatedObject.Tag
        };
        // The flag and start point are set only after Data is built, so a press outside an item
        // never arms a drag.
        _isMouseDown = true;
        _dragStartPosition = mousePosition;
    }

    protected override void OnPreviewMouseMove(object sender, MouseEventArgs e)
    {
        if (_isMouseDown && Data is InputDragContext && CanAddFlexibleWindow)
        {
            base.OnPreviewMouseMove(sender, e);
        }
    }
}
