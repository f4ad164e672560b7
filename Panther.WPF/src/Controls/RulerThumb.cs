/*
 * Publishes each drag step as the HorizontalChange and VerticalChange dependency properties,
 * multiplied by the scale on ScaleParent's LayoutTransform. OnApplyTemplate looks up the transform
 * once. It uses either the LayoutTransform itself or the first ScaleTransform inside a
 * TransformGroup. ScaleParent therefore has to be set before the template is applied, because
 * there is no change callback to look it up again later.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace Panther.WPF.Controls;

public class RulerThumb : Thumb
{
	public RulerThumb()
	{
        this.DragDelta += new DragDeltaEventHandler(RulerThumb_DragDelta);
    }
    public static readonly DependencyProperty HorizontalChangeProperty = DependencyProperty.Register("HorizontalChange", typeof(double), typeof(RulerThumb), new PropertyMetadata(0.0));
    public static readonly DependencyProperty VerticalChangeProperty = DependencyProperty.Register("VerticalChange", typeof(double), typeof(RulerThumb), new PropertyMetadata(0.0));
    /// <summary>
    /// Holds the transform object itself, so later changes to its ScaleX and ScaleY values are used
    /// on the next drag.
    /// </summary>
    private ScaleTransform ParentScaleTransform { get; set; }
    public static readonly DependencyProperty ScaleParentProperty = DependencyProperty.Register("ScaleParent", typeof(FrameworkElement), typeof(RulerThumb), new PropertyMetadata(null));

	private void RulerThumb_DragDelta(object sender, DragDeltaEventArgs e)
	{
		// With no scale transform found, these factors of 1.0 pass the drag deltas through
		// unchanged.
		var scaleX = 1.0;
		var scaleY = 1.0;
        if (ParentScaleTransform != null)
		{
			scaleX = ParentScaleTransform.ScaleX;
			scaleY = ParentScaleTransform.ScaleY;
		}
        // For example, a 10-pixel drag with ScaleX 2 sets HorizontalChange to 20; each step
        // overwrites the value rather than adding to it.
        HorizontalChange = e.HorizontalChange * scaleX;
		VerticalChange = e.VerticalChange * scaleY;
    }

    protected override void OnDragLeave(DragEventArgs e)
    {
        base.OnDragLeave(e);
    }

    public override void OnApplyTemplate()
    {
        base.OnApplyTemplate();
        if (ScaleParent != null )
        {
            ScaleTransform LayoutScale = ScaleParent.LayoutTransform as ScaleTransform;
            if (LayoutScale is not null)
            {
                ParentScaleTransform = LayoutScale;
            }
            else
            {
                TransformGroup transformGroup = ScaleParent.LayoutTransform as TransformGroup;
                if (transformGroup is not null)
                {
                    // get the scale transform
                    Transform LayoutScaleTrans = transformGroup.Children.Where(c => c is ScaleTransform).FirstOrDefault();
                    // FirstOrDefault returns null when the group has no ScaleTransform, which
                    // leaves the deltas unscaled.
                    ParentScaleTransform = LayoutScaleTrans is ScaleTransform ? LayoutScaleTrans as ScaleTransform : null;
                }
            }
        }
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
        base.OnMouseMove(e);
    }

    public double HorizontalChange
    {
        get { return (double)GetValue(HorizontalChangeProperty); }
        set { SetValue(HorizontalChangeProperty, value); }
    }

    public double VerticalChange
    {
        get { return (double)GetValue(VerticalChangeProperty); }
        set { SetValue(VerticalChangeProperty, value); }
    }

    public FrameworkElement ScaleParent
    {
        get { return (FrameworkElement)GetValue(ScaleParentProperty); }
        set { SetValue(ScaleParentProperty, value); }
    }
}
