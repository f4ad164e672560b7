/*
 * Turns a left-button press followed by a mouse move past the system drag distance into a WPF
 * DoDragDrop that carries a DragContext, and can draw a DataTemplate-based adorner that follows
 * the cursor. Subclasses fill Data, _isMouseDown and _dragStartPosition in
 * OnPreviewMouseLeftButtonDown. The base then detects the drag in OnPreviewMouseMove and calls
 * OnDragDetected, which creates the adorner and calls DragStarted. DoDragDrop blocks until the
 * drag ends, after which ResetState and DetachAdorners clear the shared state. Mouse up, a double
 * click and Escape use the same cleanup, while DragEnter and PreviewDragOver on AdornedElement
 * create and move the adorner.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;
using Panther.Core.Model.DragAndDrop;

namespace Panther.WPF.Behaviors.DragDrop;

public class DragBehaviour<T> : Behavior<T> where T : FrameworkElement
{
    public static readonly DependencyProperty IsDragStartedProperty = DependencyProperty.Register("IsDragStarted",
        typeof(bool),
        typeof(DragBehaviour<T>), new PropertyMetadata(false));

    public static readonly DependencyProperty AdornedElementProperty = DependencyProperty.Register("AdornedElement",
        typeof(UIElement),
        typeof(DragBehaviour<T>), new PropertyMetadata(null, OnAdornedElementChanged));

    public static readonly DependencyProperty CanDragItemProperty = DependencyProperty.Register("CanDragItem",
        typeof(bool),
        typeof(DragBehaviour<T>), new PropertyMetadata(true));

    /// <summary>
    /// Set true by DragStarted and used to stop a second DoDragDrop starting from later mouse
    /// moves.
    /// </summary>
    protected bool _isDragging;
    protected bool _isMouseDown;
    /// <summary>
    /// Position of the press relative to AssociatedObject; mouse moves are measured from here.
    /// </summary>
    protected Point _dragStartPosition;
    private DragAdorner? _dragAdorner;

    protected override void OnAttached()
    {
        // Each attached element gets a fresh Guid in Tag, replacing any previous Tag; it is copied
        // into DragContext.Guid and compared by drop targets so items only drop back into the
        // control they came from.
        AssociatedObject.Tag = Guid.NewGuid();
        AssociatedObject.PreviewMouseLeftButtonDown += Control_PreviewMouseLeftButtonDown;
        AssociatedObject.PreviewMouseMove += Control_PreviewMouseMove;
        AssociatedObject.PreviewMouseLeftButtonUp += Control_PreviewMouseLeftButtonUp;
        AssociatedObject.PreviewQueryContinueDrag += AssociatedObject_PreviewQueryContinueDrag;
    }

    public DragContext? Data { get; protected set; }

    public DataTemplate? DataTemplate { get; set; }

    public bool IsDragStarted
    {
        get => (bool)GetValue(IsDragStartedProperty);
        set => SetValue(IsDragStartedProperty, value);
    }

    public UIElement? AdornedElement
    {
        get => (UIElement)GetValue(AdornedElementProperty);
        set => SetValue(AdornedElementProperty, value);
    }

    public bool CanDragItem
    {
        get => (bool)GetValue(CanDragItemProperty);
        set => SetValue(CanDragItemProperty, value); // Set the CanDragItem property.
    }

    private static void OnAdornedElementChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        // Detach handlers from previous element if any
        if (d is DragBehaviour<T> d1)
        {
            // Unhooks only when the element really changed, so reassigning the same element does
            // not leave it without handlers.
            if (e.OldValue != null && e.OldValue != e.NewValue)
            {
                UIElement? adorned = e.OldValue as UIElement;
                if (adorned != null)
                {
                    adorned.DragEnter -= d1.AdornedElement_DragEnter;
                    adorned.PreviewDragOver -= d1.AdornedElement_DragOver;
                }
            }
            // Attach to new element
            if (d1.AdornedElement == null) return;
            d1.AdornedElement.DragEnter += d1.AdornedElement_DragEnter;
            d1.AdornedElement.PreviewDragOver += d1.AdornedElement_DragOver;
        }
    }

    private void Control_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        // A double click abandons any pending drag so it cannot start from the second press.
        if (e.ClickCount >= 2)
        {
            ResetState();
            DetachAdorners();
            return;
        }

        OnPreviewMouseLeftButtonDown(sender, e);
    }

    /// <summary>
    /// Empty in the base: unless an override sets _isMouseDown and Data, no drag is ever detected.
    /// </summary>
    protected virtual void OnPreviewMouseLeftButtonDown(object? sender, MouseButtonEventArgs e)
    {
    }

    private void Control_PreviewMouseMove(object sender, MouseEventArgs e)
    {
        OnPreviewMouseMove(sender, e);
    }

    protected virtual void OnPreviewMouseMove(object sender, MouseEventArgs e)
    {
        // Check if dragging should trigger
        if (_isMouseDown && CanDragItem)
        {
            FrameworkElement control = (FrameworkElement)sender;
            // With a horizontal threshold of 4, a press at X=10 and a move to X=15 gives 5 > 4,
            // which starts the drag.
            Point mousePosition = e.GetPosition(AssociatedObject);
            if ((_isDragging == false && Math.Abs(mousePosition.X - _dragStartPosition.X) > SystemParameters.MinimumHorizontalDragDistance) || Math.Abs(mousePosition.Y - _dragStartPosition.Y) > SystemParameters.MinimumVerticalDragDistance)
            {
                OnDragDetected(control, e);
            }
        }
    }

    private void Control_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
        OnPreviewMouseLeftButtonUp(sender, e);
    }

    protected virtual void OnPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
        ResetState();
        DetachAdorners();
    }

    private void AssociatedObject_PreviewQueryContinueDrag(object? sender, QueryContinueDragEventArgs e)
    {
        OnPreviewQueryContinueDrag(sender, e);
    }

    protected virtual void OnPreviewQueryContinueDrag(object? sender,QueryContinueDragEventArgs e)
    {
        if (e.EscapePressed)
        {
            // Cancelling ends DoDragDrop, and the state is cleared here so a later move does not
            // restart the drag.
            e.Action = DragAction.Cancel;
            ResetState();
            DetachAdorners();
            e.Handled = true;
        }
    }

    protected virtual void OnDragDetected(FrameworkElement control, MouseEventArgs e) 
    { 
        // Only create an adorner if a DataTemplate is provided.
        if (CanDragItem)
        {
            // Data is dereferenced without a check, so a subclass must have set it before a drag
            // is detected; the adorner is built only when DataTemplate is set and none exists yet.
            InitializeDragAdorner(control, Data!.Data, e.GetPosition(control));
        }

        if (_isDragging == false)
        {
            DragStarted(control);
        }
    }

    protected void ResetState()
    {
        // Releases any capture and clears every flag plus Data, so the next press starts from a
        // clean state.
        AssociatedObject.ReleaseMouseCapture();
        _isMouseDown = false;
        _isDragging = false;
        IsDragStarted = false;
        Data = null;
    }
    
    protected virtual void DragStarted(FrameworkElement control)
    {
        if (Data!.Data.GetType() == null) return;

        _isDragging = true;
        IsDragStarted = true;
        DataObject data = new(Data.Data.GetType(), Data);
        // DoDragDrop returns only after the drop or cancel, so the cleanup below runs once the
        // whole drag is finished.
        System.Windows.DragDrop.DoDragDrop(control, data, DragDropEffects.Move);
        ResetState();
        DetachAdorners();
    }

    private void AdornedElement_DragEnter(object? sender, System.Windows.DragEventArgs e)
    {
        if (Data != null)
        {
            // Does nothing if an adorner already exists, so repeated DragEnter events do not stack
            // adorners.
            InitializeDragAdorner(AssociatedObject, Data.Data, e.GetPosition(AssociatedObject));
            e.Handled = true;
        }
    }

    private void AdornedElement_DragOver(object sender, System.Windows.DragEventArgs e)
    {
        UpdateDragAdorner(e.GetPosition(AssociatedObject));
    }

    protected void InitializeDragAdorner(FrameworkElement control, object? dragData, Point startPosition)
    {
        if (DataTemplate != null && _dragAdorner == null)
        {
            AdornerLayer layer = AdornerLayer.GetAdornerLayer(control);
            _dragAdorner = new DragAdorner(dragData, DataTemplate, control, layer);
            _dragAdorner.UpdatePosition(startPosition.X, startPosition.Y);
        }
    }

    private void UpdateDragAdorner(Point currentPosition)
    {
        if (_dragAdorner != null)
        {
            _dragAdorner.UpdatePosition(currentPosition.X, currentPosition.Y);
        }
    }

    protected void DetachAdorners()
    {
        if (_dragAdorner != null)
        {
            // The reference is cleared after Destroy so the next drag can create a new adorner.
            _dragAdorner.Destroy();
            _dragAdorner = null;
        }
    }
}
