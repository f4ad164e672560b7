/*
 * Overlays an EdgeBlendSetupControl on the adorned element and draws a dark gray frame just
 * outside it. The control takes the element's DataContext. If there is a ZoomAndPanControl
 * ancestor, the control's layout scale and the frame's pen thickness follow the wall's Zoom. The
 * control is the only visual child, and it is arranged at the adorner's desired size.
 */
using Panther.Core.Model;
using Panther.WPF.Controls.Wall;
using Panther.WPF.Controls.Wall.EdgeBlend;
using Panther.WPF.Converters;
using Panther.WPF.Helpers;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;

namespace Panther.WPF.Controls;

[SuppressMessage( "Style", "IDE0079:Remove unnecessary suppression", Justification = "<Pending>" )]
[SuppressMessage( "Minor Code Smell", "S2357:Fields should be \"private\"", Justification = "<Pending>" )]
public class EdgeBlendAreaAdorner : Adorner
{
    private EdgeBlendSetupControl _control;

    /// <summary>
    /// Holds the hosted control; VisualChildrenCount and GetVisualChild read from this collection.
    /// </summary>
    private VisualCollection _visualChildren;

    //bound to the zoom and override
    private ScaleTransform _st = new ScaleTransform();

    public EdgeBlendAreaAdorner( UIElement adornedElement ) : base( adornedElement )
    {
        this._visualChildren = new VisualCollection( this );

        // The adorned element must be a FrameworkElement, since the as-cast otherwise yields null
        // and reading DataContext throws.
        this._control = new EdgeBlendSetupControl { DataContext = ( adornedElement as FrameworkElement ).DataContext };
        this._visualChildren.Add( this._control );
        this.SetScaleTransformAllChildren();
    }

    private void SetScaleTransformAllChildren()
    {
        var zoomParent = UIHelper.FindVisualParent<ZoomAndPanControl>( this.AdornedElement );
        // Without a zoom ancestor, _st keeps its initial ScaleTransform, so OnRender draws with a
        // pen thickness of 1.
        if( zoomParent is not null )
        {
            // The path built here is DataContext.CurrentVideoWall.Zoom, read from the zoom
            // control, and the converter turns it and the parameter 16 into the scale.
            var mbTextSize = new MultiBinding()
            {
                Converter = new ZoomableTextSizeConverter(),
                ConverterParameter = 16, // standard font size
                Bindings = {
                            new Binding(nameof(ZoomAndPanControl.DataContext) + "." + nameof(Panther.Core.ViewModels.WallEditorPageViewModel.CurrentVideoWall) + "." + nameof(Panther.Core.ViewModels.VideoWallViewModel.Zoom)){
                                Source = zoomParent
                            }
                        }
            };

            this._st = new ScaleTransform(); // scales with the main window's zoom value

            BindingOperations.SetBinding( this._st, ScaleTransform.ScaleXProperty, mbTextSize );
            BindingOperations.SetBinding( this._st, ScaleTransform.ScaleYProperty, mbTextSize );
            var tg = new TransformGroup();
            tg.Children.Add( this._st );
            this._control.LayoutTransform = tg;
            this._control.RenderTransformOrigin = new Point( 0.5, 0.5 );
        }
    }

    protected override Size ArrangeOverride( Size finalSize )
    {
        // The child is placed at the origin and sized from the adorner's DesiredSize rather than
        // finalSize.
        this._control.Arrange( new Rect( 0, 0, this.DesiredSize.Width, this.DesiredSize.Height ) );
        return finalSize;
    }

    protected override void OnRender( DrawingContext drawingContext )
    {
        // The frame follows the element's measured size: a 200x100 element gives a frame rect at
        // (-1,-1) sized 202x102.
        var adornedElementRect = new Rect( this.AdornedElement.DesiredSize );

        // Thickness tracks the bound ScaleX, so a scale of 2 draws a 2-unit line.
        var renderPen = new Pen
        {
            Brush = new SolidColorBrush( Colors.DarkGray ),
            Thickness = 1 * this._st.ScaleX,
            DashStyle = DashStyles.Solid,
        };

        // Draw a frame around the adorned element.
        drawingContext.DrawRectangle( null, renderPen, new Rect( adornedElementRect.TopLeft.X - 1,
            adornedElementRect.TopLeft.Y - 1, adornedElementRect.Size.Width + 2, adornedElementRect.Size.Height + 2 ) );
    }

    protected override int VisualChildrenCount
    {
        get
        {
            return this._visualChildren.Count;
        }
    }

    protected override Visual GetVisualChild( int index )
    {
        return this._visualChildren[index];
    }

}
