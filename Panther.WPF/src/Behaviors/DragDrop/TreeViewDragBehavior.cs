/*
 * Lets a TreeView reorder its items by drag and drop and passes the result to a bound command.
 * Setting EnableDragReorder to true hooks the preview mouse events, DragOver and Drop. A press
 * records the start point. A move past the system drag distance over a WindowEditorItemViewModel
 * then starts a blocking DoDragDrop that carries a TreeViewDataObject. During DragOver, the
 * hovered item and the above-or-below choice are stored on that object, an insertion adorner is
 * shown and the view scrolls near its edges. On Drop, a TreeViewDropInfo is built and DropCommand
 * runs. All state is in static fields, so every tree view using the behaviour shares it and only
 * one drag is tracked at a time.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Panther.Core.Model.DragAndDrop;
using Panther.Core.ViewModels;
using Panther.WPF.Helpers;

namespace Panther.WPF.Behaviors.DragDrop;

public static class TreeViewDragBehavior
{
    /// <summary>
    /// The handlers are attached only when the value changes to true. Setting true again raises no
    /// change, so the handlers are never subscribed twice this way.
    /// </summary>
    public static readonly DependencyProperty EnableDragReorderProperty =
        DependencyProperty.RegisterAttached(
            "EnableDragReorder",
            typeof(bool),
            typeof(TreeViewDragBehavior),
            new PropertyMetadata(false, OnEnableDragReorderChanged));

    /// <summary>
    /// Receives a TreeViewDropInfo on drop and runs only when its CanExecute returns true.
    /// </summary>
    public static readonly DependencyProperty DropCommandProperty =
        DependencyProperty.RegisterAttached(
            "DropCommand",
            typeof(ICommand),
            typeof(TreeViewDragBehavior),
            new PropertyMetadata(null));

    public static void SetDropCommand(DependencyObject obj, ICommand value)
    {
        obj.SetValue(DropCommandProperty, value);
    }

    public static ICommand GetDropCommand(DependencyObject obj)
    {
        return (ICommand)obj.GetValue(DropCommandProperty);
    }

    private static Point _dragStartPoint;
    private static bool _isMouseDown = false;
    private static TreeViewDataObject _dataObject;
    private static InsertAdorner _insertAdorner;
    private static AdornerLayer _adornerLayer;
    private static ScrollViewer _scrollViewer;
    /// <summary>
    /// Pixel band at the top and bottom of the scroll viewer where dragging scrolls, and the
    /// distance scrolled on each DragOver event.
    /// </summary>
    private static readonly double ScrollThreshold = 15;
    private static readonly double ScrollOffset = 15;

    public static bool GetEnableDragReorder(DependencyObject obj)
    {
        return (bool)obj.GetValue(EnableDragReorderProperty);
    }

    public static void SetEnableDragReorder(DependencyObject obj, bool value)
    {
        obj.SetValue(EnableDragReorderProperty, value);
    }

    private static void OnEnableDragReorderChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not TreeView treeView)
        {
            return;
        }

        if ((bool)e.NewValue)
        {
            treeView.PreviewMouseLeftButtonDown += TreeView_PreviewMouseLeftButtonDown;
            treeView.PreviewMouseLeftButtonUp += TreeView_PreviewMouseLeftButtonUp;
            treeView.PreviewMouseMove += TreeView_PreviewMouseMove;
            treeView.PreviewQueryContinueDrag += TreeView_PreviewQueryContinueDrag;
            treeView.Drop += TreeView_Drop;
            treeView.DragOver += TreeView_DragOver;
            treeView.AllowDrop = true;
        }
        else
        {
            treeView.PreviewMouseLeftButtonDown -= TreeView_PreviewMouseLeftButtonDown;
            treeView.PreviewMouseLeftButtonUp -= TreeView_PreviewMouseLeftButtonUp;
            treeView.PreviewMouseMove -= TreeView_PreviewMouseMove;
            treeView.PreviewQueryContinueDrag -= TreeView_PreviewQueryContinueDrag;
            treeView.Drop -= TreeView_Drop;
            treeView.DragOver -= TreeView_DragOver;
        }
    }

    private static void TreeView_PreviewQueryContinueDrag(object sender, QueryContinueDragEventArgs e)
    {
        // Escape cancels the drag and clears the static state at once instead of waiting for
        // DoDragDrop to return.
        if (e.EscapePressed)
        {
            e.Action = DragAction.Cancel;
            ResetState();
            e.Handled = true;
        }
    }

    private static void TreeView_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        _isMouseDown = true;
        // A null reference element gives window-relative coordinates, the same frame the move
        // handler uses, so the difference is comparable.
        _dragStartPoint = e.GetPosition(null);
    }

    private static void TreeView_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
        _isMouseDown = false;
        RemoveAdorner();
    }

    private static void TreeView_PreviewMouseMove(object sender, MouseEventArgs e)
    {
        // A non-null data object means a drag is already running, so moves raised during
        // DoDragDrop do not start another one.
        if (!_isMouseDown || _dataObject != null)
        {
            return;
        }

        var mousePosition = e.GetPosition(null);
        var diff = mousePosition - _dragStartPoint;

        // The drag starts once either axis passes its system minimum. For example, with a 4 px
        // minimum, moving 5 px right and 0 px down starts a drag.
        if (!(Math.Abs(diff.X) > SystemParameters.MinimumHorizontalDragDistance) &&
            !(Math.Abs(diff.Y) > SystemParameters.MinimumVerticalDragDistance))
        {
            return;
        }

        // The drag source is the DataContext of the TreeViewItem that contains the element hit,
        // not the element itself.
        var item = GetNearestContainer(e.OriginalSource as UIElement);
        object draggedItem = (item as FrameworkElement)?.DataContext;
        if (!CanDrag(draggedItem))
        {
            return;
        }

        // Initialize the drag & drop operation.
        _dataObject = new TreeViewDataObject(_dragStartPoint, draggedItem);

        // DoDragDrop blocks until the drop or cancel, so ResetState below runs after every
        // outcome.
        System.Windows.DragDrop.DoDragDrop(sender as DependencyObject, _dataObject, DragDropEffects.Move);

        ResetState();
    }

    private static void ResetState()
    {
        _isMouseDown = false;
        _dataObject = null;
        RemoveAdorner();
    }

    private static void TreeView_DragOver(object sender, DragEventArgs e)
    {
        var item = GetNearestContainer(e.OriginalSource as UIElement);
        object targetItem = (item as FrameworkElement)?.DataContext;

        // Only a TreeViewDataObject is accepted. The hovered target is written before validation,
        // so Drop sees the last item hovered.
        var dataObject = e.Data.GetData(typeof(TreeViewDataObject)) as TreeViewDataObject;
        if (dataObject != null)
        {
            dataObject.TargetItem = targetItem;
            dataObject.TargetVisual = item;
        }

        if (dataObject == null || item == null || !CanDrop(dataObject.DraggedItem, targetItem))
        {
            e.Effects = DragDropEffects.None;
            RemoveAdorner();
            e.Handled = true;
            return;
        }

        e.Effects = DragDropEffects.Move;

        // Determine whether to insert above or below the target item.
        var mousePosition = e.GetPosition(item);
        // For example, if the item is 20 px tall, a pointer at Y 7 gives insert-before and a
        // pointer at Y 12 gives insert-after.
        dataObject.InsertBefore = mousePosition.Y < item.ActualHeight / 2;

        ShowAdorner(item, dataObject);
        AutoScroll(item, e);
    }

    private static void TreeView_Drop(object sender, DragEventArgs e)
    {
        var dataObject = e.Data.GetData(typeof(TreeViewDataObject)) as TreeViewDataObject;
        // Without a target, nothing runs. The adorner is then cleared by ResetState once
        // DoDragDrop returns.
        if (dataObject?.TargetItem == null)
        {
            return;
        }

        // Determine the command to execute.
        ICommand command = GetDropCommand(sender as TreeView);
        var dropInfo = new TreeViewDropInfo(dataObject.DraggedItem, dataObject.TargetItem, dataObject.InsertBefore);

        // Execute the command.
        if (command?.CanExecute(dropInfo) == true)
        {
            command.Execute(dropInfo);
        }

        RemoveAdorner();
        e.Handled = true;
    }

    private static void ShowAdorner(TreeViewItem item, TreeViewDataObject dataObject)
    {
        // Set up adorner layer.
        if (_adornerLayer == null)
        {
            // The layer stays cached until RemoveAdorner clears it, and the next drag over an item
            // looks it up again.
            _adornerLayer = AdornerLayer.GetAdornerLayer(item);
        }

        if (_adornerLayer == null)
        {
            return;
        }

        // Remove the old adorner if we are over a new object. (Or we are over empty space.)
        if (_insertAdorner?.AdornedElement != null)
        {
            // Moving onto a different item replaces the adorner. Staying on the same item only
            // moves it between the top and the bottom.
            if (_insertAdorner?.AdornedElement != dataObject?.TargetVisual)
            {
                _adornerLayer?.Remove(_insertAdorner);
                _insertAdorner = null;
            }
        }

        // Add a new adorner.
        if (_insertAdorner == null)
        {
            _insertAdorner = new InsertAdorner(dataObject.InsertBefore, true, item, _adornerLayer);
        }
        else
        {
            _insertAdorner.UpdatePosition(dataObject.InsertBefore);
        }
    }

    private static void RemoveAdorner()
    {
        if (_insertAdorner != null)
        {
            _adornerLayer?.Remove(_insertAdorner);
        }

        _insertAdorner = null;
        _adornerLayer = null;
    }

    private static void AutoScroll(FrameworkElement item, DragEventArgs e)
    {
        // Find and cache the scrollviewer.
        if (_scrollViewer == null)
        {
            // The scroll viewer is cached and never reset, so later drags reuse the first one
            // found.
            _scrollViewer = UIHelper.FindVisualParent<ScrollViewer>(item);
        }

        if (_scrollViewer == null)
        {
            return;
        }

        var scrollMousePos = e.GetPosition(_scrollViewer);

        // For example, in a viewer 300 px tall, Y below 15 scrolls up 15 px and Y above 285
        // scrolls down 15 px, once for each DragOver event.
        if (scrollMousePos.Y < ScrollThreshold)
        {
            _scrollViewer.ScrollToVerticalOffset(_scrollViewer.VerticalOffset - ScrollOffset);
        }
        else if (scrollMousePos.Y > _scrollViewer.ActualHeight - ScrollThreshold)
        {
            _scrollViewer.ScrollToVerticalOffset(_scrollViewer.VerticalOffset + ScrollOffset);
        }
    }

    private static TreeViewItem GetNearestContainer(UIElement element)
    {
        var container = element as TreeViewItem;
        // Walks up the visual tree and returns null if no TreeViewItem encloses the element, or if
        // the element is null.
        while (container == null && element != null)
        {
            element = VisualTreeHelper.GetParent(element) as UIElement;
            container = element as TreeViewItem;
        }

        return container;
    }

    // Determines if the item can be dragged.
    private static bool CanDrag(object targetItem) => targetItem is WindowEditorItemViewModel;

    // Determines whether dragged item can be dropped on target item.
    private static bool CanDrop(object draggedItem, object targetItem) =>
        draggedItem is WindowEditorItemViewModel && targetItem is WindowEditorItemViewModel;
}
