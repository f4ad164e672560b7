/*
 * Defines a Thumb that carries resize metadata but does not handle drags itself: an edge, a thumb
 * type, and integer X and Y delta multipliers. The parameterless constructor sets DefaultStyleKey
 * so that the ResizeThumb style is applied. Every other constructor chains through it to the
 * multiplier constructor. That constructor stores each multiplier separately and also as a
 * combined point. CornerRadius is a dependency property that defaults to 0.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using Panther.Core.Model;
using Panther.Core.Services;

namespace Panther.WPF.Controls;

public class ResizeThumb : Thumb
{
	public ResizeThumb()
	{
		DefaultStyleKey = typeof(ResizeThumb);
	}

    public ResizeThumb(int xDeltaMultiplier, int yDeltaMultiplier) : this()
    {
        XDeltaMultiplier = xDeltaMultiplier;
        YDeltaMultiplier = yDeltaMultiplier;
		DeltaMultiplier = new(xDeltaMultiplier, yDeltaMultiplier);
    }

    public ResizeThumb(int xDeltaMultiplier, int yDeltaMultiplier, ResizeThumbType thumbType, ResizeEdge resizeEdge) : this(xDeltaMultiplier, yDeltaMultiplier)
    {
        ThumbType = thumbType;
        ResizeEdge = resizeEdge;
    }

    public ResizeThumb(int xDeltaMultiplier, int yDeltaMultiplier, ResizeEdge resizeEdge) : this(xDeltaMultiplier, yDeltaMultiplier)
    {
        ResizeEdge = resizeEdge;
    }

    public ResizeThumbType ThumbType { get; set; }

    public ResizeEdge ResizeEdge { get; set; }

    /// <summary>
    /// Only assigned by the multiplier constructor, so later writes to XDeltaMultiplier or
    /// YDeltaMultiplier do not change it.
    /// </summary>
    public PortableTransformablePoint DeltaMultiplier { get; private set; }

	public int XDeltaMultiplier { get; set; }
    
    public int YDeltaMultiplier { get; set; }

    public static readonly DependencyProperty CornerRadiusProperty =
        DependencyProperty.Register("CornerRadius", typeof(CornerRadius), 
            typeof(ResizeThumb), new PropertyMetadata(new CornerRadius(0)));

    public CornerRadius CornerRadius
    {
        get { return (CornerRadius)GetValue(CornerRadiusProperty); }
        set { SetValue(CornerRadiusProperty, value); }
    }
}
