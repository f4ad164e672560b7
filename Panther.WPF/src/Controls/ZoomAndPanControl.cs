using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Panther.WPF.Controls;

/// <summary>
/// Shows its child (the wall canvas) scaled by ContentScale and scrolled so that the content point
/// (ContentOffsetX, ContentOffsetY) is at the top left of the view. Content smaller than the view is centred.
/// As the IScrollInfo of a ScrollViewer with CanContentScroll, the scroll bars follow and move the offsets. The
/// mouse wheel is left to the wall editor page, which zooms or scrolls with it.
/// </summary>
public class ZoomAndPanControl : Decorator, IScrollInfo
{
    /// <summary>
    /// Measured in view pixels. Line steps divide it by ContentScale, so one step always scrolls 16
    /// pixels on screen. At scale 2 that is 8 content units.
    /// </summary>
    private const double LineSize = 16;

    /// <summary>
    /// Coerced into [MinContentScale, MaxContentScale]. NaN or a value of 0 or less keeps the
    /// current scale. A change re-coerces both offsets.
    /// </summary>
    public static readonly DependencyProperty ContentScaleProperty =
        DependencyProperty.Register(nameof(ContentScale), typeof(double), typeof(ZoomAndPanControl),
            new FrameworkPropertyMetadata(1d, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnViewChanged, CoerceContentScale));

    /// <summary>
    /// Changing either bound re-coerces ContentScale, so the scale stays in range.
    /// </summary>
    public static readonly DependencyProperty MinContentScaleProperty =
        DependencyProperty.Register(nameof(MinContentScale), typeof(double), typeof(ZoomAndPanControl),
            new PropertyMetadata(0.01, (d, e) => d.CoerceValue(ContentScaleProperty)));

    public static readonly DependencyProperty MaxContentScaleProperty =
        DependencyProperty.Register(nameof(MaxContentScale), typeof(double), typeof(ZoomAndPanControl),
            new PropertyMetadata(20d, (d, e) => d.CoerceValue(ContentScaleProperty)));

    /// <summary>
    /// The offsets are in content units: the content point shown at the view's top left.
    /// </summary>
    public static readonly DependencyProperty ContentOffsetXProperty =
        DependencyProperty.Register(nameof(ContentOffsetX), typeof(double), typeof(ZoomAndPanControl),
            new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnViewChanged, CoerceOffsetX));

    public static readonly DependencyProperty ContentOffsetYProperty =
        DependencyProperty.Register(nameof(ContentOffsetY), typeof(double), typeof(ZoomAndPanControl),
            new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnViewChanged, CoerceOffsetY));

    private readonly ScaleTransform _scale = new ScaleTransform();
    private readonly TranslateTransform _translate = new TranslateTransform();

    public ZoomAndPanControl()
    {
        // Clips the scaled child to this control's bounds.
        ClipToBounds = true;
        Focusable = true;
    }

    public double ContentScale
    {
        get => (double)GetValue(ContentScaleProperty);
        set => SetValue(ContentScaleProperty, value);
    }

    public double MinContentScale
    {
        get => (double)GetValue(MinContentScaleProperty);
        set => SetValue(MinContentScaleProperty, value);
    }

    public double MaxContentScale
    {
        get => (double)GetValue(MaxContentScaleProperty);
        set => SetValue(MaxContentScaleProperty, value);
    }

    public double ContentOffsetX
    {
        get => (double)GetValue(ContentOffsetXProperty);
        set => SetValue(ContentOffsetXProperty, value);
    }

    public double ContentOffsetY
    {
        get => (double)GetValue(ContentOffsetYProperty);
        set => SetValue(ContentOffsetYProperty, value);
    }

    /// <summary>
    /// This is the child's natural size, because it is measured with infinite space. It is zero
    /// without a child.
    /// </summary>
    private Size ContentSize => Child?.DesiredSize ?? new Size();

    /// <summary>
    /// The view size in content units: 800 pixels at scale 2 is 400.
    /// </summary>
    private double ViewportContentWidth => ActualWidth / ContentScale;

    private double ViewportContentHeight => ActualHeight / ContentScale;

    /// <summary>
    /// Zooms about the centre of the view.
    /// </summary>
    public void ZoomTo(double contentScale)
    {
        ZoomAboutPoint(contentScale, ContentOffsetX + ViewportContentWidth / 2, ContentOffsetY + ViewportContentHeight / 2);
    }

    /// <summary>
    /// Zooms keeping the content point under the same place of the view (the mouse, for the wheel).
    /// </summary>
    public void ZoomAboutPoint(double contentScale, double contentX, double contentY)
    {
        // The point's view position before the zoom. The new offset puts it back there. Offset 0,
        // point 100, scale 1 gives view 100. At scale 2 the offset becomes 100 - 100/2 = 50, and
        // (100 - 50) * 2 = 100.
        var viewX = (contentX - ContentOffsetX) * ContentScale;
        var viewY = (contentY - ContentOffsetY) * ContentScale;
        ContentScale = contentScale;
        // ContentScale is read back after the set, so a clamped scale is used.
        PanContentOffsetTo(contentX - viewX / ContentScale, contentY - viewY / ContentScale);
    }

    /// <summary>
    /// Zooms and centres the view on the content point.
    /// </summary>
    public void ZoomToContentPoint(double contentScale, double contentX, double contentY)
    {
        // The scale is set first so that PanTo measures the viewport at the new scale.
        ContentScale = contentScale;
        PanTo(contentX, contentY);
    }

    /// <summary>
    /// Centres the view on the content point.
    /// </summary>
    public void PanTo(double contentX, double contentY)
    {
        PanContentOffsetTo(contentX - ViewportContentWidth / 2, contentY - ViewportContentHeight / 2);
    }

    public void PanContentOffsetTo(double contentOffsetX, double contentOffsetY)
    {
        // Each set is coerced, so the stored offsets can differ from the arguments.
        ContentOffsetX = contentOffsetX;
        ContentOffsetY = contentOffsetY;
    }

    public void LineUp() => ContentOffsetY -= LineSize / ContentScale;

    public void LineDown() => ContentOffsetY += LineSize / ContentScale;

    public void LineLeft() => ContentOffsetX -= LineSize / ContentScale;

    public void LineRight() => ContentOffsetX += LineSize / ContentScale;

    public void PageUp() => ContentOffsetY -= ViewportContentHeight;

    public void PageDown() => ContentOffsetY += ViewportContentHeight;

    public void PageLeft() => ContentOffsetX -= ViewportContentWidth;

    public void PageRight() => ContentOffsetX += ViewportContentWidth;

    // The wall editor page zooms or scrolls on the wheel itself.
    public void MouseWheelUp()
    {
    }

    public void MouseWheelDown()
    {
    }

    public void MouseWheelLeft()
    {
    }

    public void MouseWheelRight()
    {
    }

    /// <summary>
    /// IScrollInfo works in view pixels (extent = content size × scale), while the offsets are in
    /// content units. A scroll bar at 300 at scale 2 gives ContentOffsetX 150.
    /// </summary>
    public void SetHorizontalOffset(double offset) => ContentOffsetX = offset / ContentScale;

    public void SetVerticalOffset(double offset) => ContentOffsetY = offset / ContentScale;

    /// <summary>
    /// Scrolls nothing and returns the rectangle unchanged.
    /// </summary>
    public Rect MakeVisible(Visual visual, Rect rectangle) => rectangle;

    public bool CanHorizontallyScroll { get; set; }

    public bool CanVerticallyScroll { get; set; }

    public double ExtentWidth => ContentSize.Width * ContentScale;

    public double ExtentHeight => ContentSize.Height * ContentScale;

    public double ViewportWidth => ActualWidth;

    public double ViewportHeight => ActualHeight;

    public double HorizontalOffset => ContentOffsetX * ContentScale;

    public double VerticalOffset => ContentOffsetY * ContentScale;

    public ScrollViewer ScrollOwner { get; set; }

    protected override Size MeasureOverride(Size constraint)
    {
        // Measured without limits so the child reports its whole natural size. This control takes
        // the constraint, or the content size where the constraint is unbounded.
        Child?.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
        return new Size(double.IsInfinity(constraint.Width) ? ContentSize.Width : constraint.Width,
            double.IsInfinity(constraint.Height) ? ContentSize.Height : constraint.Height);
    }

    protected override Size ArrangeOverride(Size arrangeSize)
    {
        if (Child != null)
        {
            // The child keeps its natural layout at any zoom. Zoom and pan are render transforms
            // only.
            Child.Arrange(new Rect(ContentSize));
            var group = Child.RenderTransform as TransformGroup;
            // The group is created once and reused. It is replaced only if the child's
            // RenderTransform was set to something else. Scale comes before translate, so the
            // translation is in view pixels.
            if (group == null || !group.Children.Contains(_scale))
            {
                Child.RenderTransform = new TransformGroup { Children = { _scale, _translate } };
            }
        }
        UpdateTransform(arrangeSize);
        return arrangeSize;
    }

    private void UpdateTransform(Size viewSize)
    {
        _scale.ScaleX = _scale.ScaleY = ContentScale;
        // Clamped again with the actual view size. Coercion does not clamp before the first
        // layout, and the content size can change after an offset was set.
        _translate.X = -ClampOffset(ContentOffsetX, ContentSize.Width, viewSize.Width / ContentScale) * ContentScale;
        _translate.Y = -ClampOffset(ContentOffsetY, ContentSize.Height, viewSize.Height / ContentScale) * ContentScale;
        // The ScrollViewer re-reads the extent, viewport and offsets.
        ScrollOwner?.InvalidateScrollInfo();
    }

    /// <summary>
    /// Keeps the view on the content; content narrower than the view is centred.
    /// </summary>
    private static double ClampOffset(double offset, double content, double viewport)
    {
        // Content smaller than the view gets a negative offset that centres it: content 100 in
        // viewport 300 gives -100. Otherwise the result stays within [0, content - viewport];
        // content 1000 in viewport 400 gives 0 to 600.
        if (viewport >= content)
        {
            return -(viewport - content) / 2;
        }
        return Math.Max(0, Math.Min(offset, content - viewport));
    }

    private static void OnViewChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var control = (ZoomAndPanControl)d;
        if (e.Property == ContentScaleProperty)
        {
            // A new scale changes the viewport in content units, so the offsets are coerced again.
            control.CoerceValue(ContentOffsetXProperty);
            control.CoerceValue(ContentOffsetYProperty);
        }
        control.UpdateTransform(control.RenderSize);
    }

    private static object CoerceContentScale(DependencyObject d, object value)
    {
        var control = (ZoomAndPanControl)d;
        var scale = (double)value;
        if (double.IsNaN(scale) || scale <= 0)
        {
            return control.ContentScale;
        }
        return Math.Max(control.MinContentScale, Math.Min(control.MaxContentScale, scale));
    }

    private static object CoerceOffsetX(DependencyObject d, object value)
    {
        var control = (ZoomAndPanControl)d;
        // Before the first layout ActualWidth is 0, and the value is kept as given.
        // UpdateTransform clamps it later.
        return control.ActualWidth > 0 ? ClampOffset((double)value, control.ContentSize.Width, control.ViewportContentWidth) : value;
    }

    private static object CoerceOffsetY(DependencyObject d, object value)
    {
        var control = (ZoomAndPanControl)d;
        return control.ActualHeight > 0 ? ClampOffset((double)value, control.ContentSize.Height, control.ViewportContentHeight) : value;
    }
}
