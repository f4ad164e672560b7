/*
 * Turns a left-button press on an item of the attached items control into a label-asset drag
 * context, which carries that item and the Guid held in the control's Tag. The press also records
 * the start point in the inherited drag state. Mouse moves reach the inherited drag logic only
 * while that context is set and CanAddLabel is true.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Panther.Core.Model.DragAndDrop;
using Panther.WPF.Helpers;

namespace Panther.WPF.Behaviors.DragDrop;

public class LabelAssetDragBehaviour : ItemsControlDragBehaviour
{
    public static readonly DependencyProperty CanAddLabelProperty = DependencyProperty.Register(
        nameof(CanAddLabel),
        typeof(bool),
        typeof(LabelAssetDragBehaviour),
        new PropertyMetadata(false));

    public bool CanAddLabel
    {
        get => (bool)GetValue(CanAddLabelProperty);
        set => SetValue(CanAddLabelProperty, value);
    }

    protected override void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        var mousePosition = e.GetPosition(AssociatedObject);
        object? dataObject = Helper.GetDataObjectFromItemsControl(AssociatedObject, mousePosition);
        if (dataObject == null)
        {
            // A press outside any item returns early, so Data and the mouse-down flag keep their
            // earlier values.
            return;
        }

        // Tag must hold a boxed Guid, because any other value or null makes this cast throw.
        Data = new LabelAssetDragContext(dataObject)
        {
            Guid = (Guid)AssociatedObject.Tag
        };
        _isMouseDown = true;
        _dragStartPosition = mousePosition;
    }

    protected override void OnPreviewMouseMove(object sender, MouseEventArgs e)
    {
        if (_isMouseDown && Data is LabelAssetDragContext && CanAddLabel)
        {
            base.OnPreviewMouseMove(sender, e);
        }
    }
}
