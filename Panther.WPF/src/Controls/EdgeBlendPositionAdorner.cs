/*
 * Overlays an EdgeBlendPositionControl on the adorned element and gives it the element's
 * DataContext. The constructor gives the control a layout transform. That transform scales with
 * the wall's Zoom, read through the nearest ZoomAndPanControl ancestor, and rotates against the
 * item's Rotation so the control stays level as the element turns. The control is the only visual
 * child, and it is arranged at the adorner's desired size.
 */
using Panther.Core.Model;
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
/// <summary>
/// An adorner that shows the edge blend position control on top of the adorned element
/// </summary>
[SuppressMessage( "Style", "IDE0079:Remove unnecessary suppression", Justification = "<Pending>" )]
[SuppressMessage( "Minor Code Smell", "S2357:Fields should be \"private\"", Justification = "<Pending>" )]
public class EdgeBlendPositionAdorner : Adorner
{
    private Wall.EdgeBlend.EdgeBlendPositionControl _control;

    private VisualCollection _visualChildren;

    public EdgeBlendPositionAdorner( UIElement adornedElement ) : base( adornedElement )
    {
        this._visualChildren = new VisualCollection( this );

        // The adorned element must be a FrameworkElement, since the as-cast otherwise yields null
        // and reading DataContext throws.
        this._control = new Wall.EdgeBlend.EdgeBlendPositionControl { DataContext = ( adornedElement as FrameworkElement ).DataContext };
        this._visualChildren.Add( this._control );
        this.SetBindingForChildren();
    }

    //binds the zoom override to the previs apparent zoom level and rotation
    private void SetBindingForChildren()
    {
        var zoomParent = UIHelper.FindVisualParent<ZoomAndPanControl>( this.AdornedElement );
        // This is the same scale binding as in the area adorner: DataContext.CurrentVideoWall.Zoom
        // on the zoom control, converted with parameter 16.
        var mbTextSize = new MultiBinding
        {
            Converter = new ZoomableTextSizeConverter(),
            ConverterParameter = 16,
            Bindings = {
                        new Binding(nameof(ZoomAndPanControl.DataContext) + "." + nameof(Panther.Core.ViewModels.WallEditorPageViewModel.CurrentVideoWall) + "." + nameof(Panther.Core.ViewModels.VideoWallViewModel.Zoom))
                        {
                            Source = zoomParent
                        }
                    }
        };

        var st = new ScaleTransform(); // scales with the main window's zoom value

        _ = BindingOperations.SetBinding( st, ScaleTransform.ScaleXProperty, mbTextSize );
        _ = BindingOperations.SetBinding( st, ScaleTransform.ScaleYProperty, mbTextSize );


        // the rotation is reversed so the control always stays level
        var rtBez = new Binding( nameof( DataContext ) + "." + nameof( Panther.Core.ViewModels.EditorItemViewModel.Rotation ) )
        {
            Converter = new InvertNumberConverter(),
            Source = this._control
        };

        // The rotation binding's Source is the hosted control, so Rotation comes from the
        // DataContext it shares with the adorned element.
        var rotT = new RotateTransform();
        _ = BindingOperations.SetBinding( rotT, RotateTransform.AngleProperty, rtBez );

        // Scale is added before rotation, so the control is scaled first and then turned by the
        // converted angle.
        var transG = new TransformGroup();
        transG.Children.Add( st );
        transG.Children.Add( rotT );

        // Because this is a LayoutTransform, layout measures the control's scaled and rotated
        // bounds rather than its untransformed size.
        this._control.LayoutTransform = transG;
        this._control.RenderTransformOrigin = new Point( 0.5, 0.5 );
    }

    protected override Size ArrangeOverride( Size finalSize )
    {
        // The control is placed at the origin and sized from the adorner's DesiredSize rather than
        // finalSize.
        this._control.Arrange( new Rect( 0, 0, this.DesiredSize.Width, this.DesiredSize.Height ) );
        return finalSize;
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
