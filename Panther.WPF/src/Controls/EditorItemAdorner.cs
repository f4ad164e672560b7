/*
 * Draws the selection chrome over one editor item on the video-wall canvas, with eight resize
 * handles, a rotate handle and a move handle, each joined to the item by a dashed line, plus a
 * context control for windows of the Crestron type. The constructor finds the item's view model
 * and builds every handle into one Grid, which is the adorner's only visual child, and
 * ArrangeOverride positions the handles around that grid. A resize drag runs DragStarted, then
 * DragDelta at most once per rendered frame, then DragCompleted. Resize works out the size, anchor
 * and snapping and hands the result to IEditorItemService.ReSize. Rotation and move drags set the
 * view model's Rotation or pass mouse events to the parent CanvasControl.
 */
using Panther.Core.Model;
using Panther.Core.Services;
using Panther.Core.ViewModels;
using Panther.WPF.Controls.Wall;
using Panther.WPF.Converters;
using Panther.WPF.Converters.Wall;
using Panther.WPF.Helpers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using static MvvmCross.Mvx;
using MouseEventArgs = System.Windows.Input.MouseEventArgs;
using Point = System.Windows.Point;
using Vector = System.Windows.Vector;

namespace Panther.WPF.Controls
{
    /// <summary>
    /// Reads its view model from the adorned element's DataContext, or from the nearest
    /// EditorItemControl ancestor when it adorns a child element.
    /// </summary>
    public class EditorItemAdorner : Adorner
    {
        private ResizeThumb _topLeft;
        private ResizeThumb _topRight;
        private ResizeThumb _bottomLeft;
        private ResizeThumb _bottomRight;
        private ResizeThumb _leftSide;
        private ResizeThumb _rightSide;
        private ResizeThumb _topSide;
        private ResizeThumb _bottomSide;
        private RotateThumb _rotate;
        private MoveThumb _move;

        /// <summary>
        /// Thumb size in device-independent pixels; ArrangeOverride's margin of -7 is half of it,
        /// so each resize thumb is centred on its edge or corner.
        /// </summary>
        private readonly double _thumbWidthHeight = 14;
        private readonly double _iconWidthHeight = 28;
        private EditorItemContextControl _editorItemContextControl;

        private Grid _layoutRoot;
        private VisualCollection _visualChildren;
        private EditorItemViewModel _item;
        private RotateTransform _rotateTransform;
        /// <summary>
        /// Canvas-space point opposite the dragged thumb, taken once at drag start and kept fixed
        /// while the resize runs.
        /// </summary>
        private PortablePoint _anchorPoint;
        private CanvasControl parentCanvas;
        private Rectangle _rotateLine;
        private Rectangle _moveLine;
        /// <summary>
        /// Set on every rendered frame and cleared by DragDelta, so that no more than one resize is
        /// applied per frame.
        /// </summary>
        private bool _updateThumbPosition = false;

        /// <summary>
        /// Rotation drag state: the vector from the item centre to the mouse at drag start, the
        /// centre itself, and the rotation at drag start.
        /// </summary>
        private Vector? _startVector;
        private Point? _centerPoint;
        private double _initialAngle;

        public double OriginalHeight { get; set; }
        public double OriginalWidth { get; set; }

        /// <summary>
        /// Holds the identity scale (1,1) unless SetScaleTransformAllChildren finds a
        /// ZoomAndPanControl and binds it to the zoom.
        /// </summary>
        private ScaleTransform _st = new ScaleTransform();

        public EditorItemAdorner(UIElement adornedElement) : base(adornedElement)
        {
            // The unload handler detaches the static CompositionTarget.Rendering handler
            // registered below.
            Unloaded += EditorItemAdorner_Unloaded;

            parentCanvas = adornedElement.FindVisualParent<CanvasControl>();

            _visualChildren = new VisualCollection(this);

            // _item must be set before DisplayWindowContextMenu is read below, because that
            // property goes through _item.
            if (adornedElement is EditorItemControl element)
            {
                _item = element.DataContext as EditorItemViewModel;
            }
            else
            {
                var adornerElement = adornedElement.FindVisualParent<EditorItemControl>();
                _item = adornerElement.DataContext as EditorItemViewModel;
            }


            if (DisplayWindowContextMenu)
            {
                _editorItemContextControl = new EditorItemContextControl()
                {
                    DataContext = _item
                };
            }

            // The two numbers follow the thumb's place on the box: -1 for left or top, 1 for right
            // or bottom, and 0 on the axis a side thumb leaves fixed. The Name is what the switch
            // statements further down match on, so renaming a thumb changes its anchor and snap
            // position.
            _topLeft = new ResizeThumb(-1, -1, ResizeThumbType.Corner, ResizeEdge.TopLeft)
            {
                Name = "TopLeftThumb",
                Style = Application.Current.FindResource("EditorResizeThumbStyle") as Style,
                CornerRadius = new CornerRadius(_thumbWidthHeight / 2),
                Height = _thumbWidthHeight,
                Width = _thumbWidthHeight,
            };
            _topLeft.DragDelta += DragDelta;
            _topLeft.DragStarted += DragStarted;
            _topLeft.DragCompleted += DragCompleted;
            // Each resize thumb's cursor is bound to the item's rotation, so the resize arrow
            // turns with the item; opposite corners share a converter.
            SetCursorBinding(_topLeft, new RotationNWSECursorConverter());

            _topRight = new ResizeThumb(1, -1, ResizeThumbType.Corner, ResizeEdge.TopRight)
            {
                Name = "TopRightThumb",
                Style = Application.Current.FindResource("EditorResizeThumbStyle") as Style,
                CornerRadius = new CornerRadius(_thumbWidthHeight / 2),
                Height = _topLeft.Height,
                Width = _topLeft.Height,
            };
            _topRight.DragDelta += DragDelta;
            _topRight.DragStarted += DragStarted;
            _topRight.DragCompleted += DragCompleted;
            SetCursorBinding(_topRight, new RotationNESWCursorConverter());

            _bottomLeft = new ResizeThumb(-1, 1, ResizeThumbType.Corner, ResizeEdge.BottomLeft)
            {
                Name = "BottomLeftThumb",
                Style = Application.Current.FindResource("EditorResizeThumbStyle") as Style,
                CornerRadius = new CornerRadius(_thumbWidthHeight / 2),
                Height = _topLeft.Height,
                Width = _topLeft.Height,
            };
            _bottomLeft.DragDelta += DragDelta;
            _bottomLeft.DragStarted += DragStarted;
            _bottomLeft.DragCompleted += DragCompleted;
            SetCursorBinding(_bottomLeft, new RotationNESWCursorConverter());

            _bottomRight = new ResizeThumb(1, 1, ResizeThumbType.Corner, ResizeEdge.BottomRight)
            {
                Name = "BottomRightThumb",
                Style = Application.Current.FindResource("EditorResizeThumbStyle") as Style,
                CornerRadius = new CornerRadius(_thumbWidthHeight / 2),
                Height = _topLeft.Height,
                Width = _topLeft.Height,
            };
            _bottomRight.DragDelta += DragDelta;
            _bottomRight.DragStarted += DragStarted;
            _bottomRight.DragCompleted += DragCompleted;
            SetCursorBinding(_bottomRight, new RotationNWSECursorConverter());


            _leftSide = new ResizeThumb(-1, 0, ResizeEdge.Left)
            {
                Name = "LeftThumb",
                Style = Application.Current.FindResource("EditorResizeThumbStyle") as Style,
                CornerRadius = new CornerRadius(_thumbWidthHeight / 2),
                Height = _topLeft.Height,
                Width = _topLeft.Height,
            };
            _leftSide.DragDelta += DragDelta;
            _leftSide.DragStarted += DragStarted;
            _leftSide.DragCompleted += DragCompleted;
            SetCursorBinding(_leftSide, new RotationWECursorConverter());

            _rightSide = new ResizeThumb(1, 0, ResizeEdge.Right)
            {
                Name = "RightThumb",
                Style = Application.Current.FindResource("EditorResizeThumbStyle") as Style,
                CornerRadius = new CornerRadius(_thumbWidthHeight / 2),
                Height = _topLeft.Height,
                Width = _topLeft.Height,
            };
            _rightSide.DragDelta += DragDelta;
            _rightSide.DragStarted += DragStarted;
            _rightSide.DragCompleted += DragCompleted;
            SetCursorBinding(_rightSide, new RotationWECursorConverter());

            _topSide = new ResizeThumb(0, -1, ResizeEdge.Top)
            {
                Name = "TopThumb",
                Style = Application.Current.FindResource("EditorResizeThumbStyle") as Style,
                CornerRadius = new CornerRadius(_thumbWidthHeight / 2),
                Height = _topLeft.Height,
                Width = _topLeft.Height,
            };
            _topSide.DragDelta += DragDelta;
            _topSide.DragStarted += DragStarted;
            _topSide.DragCompleted += DragCompleted;
            SetCursorBinding(_topSide, new RotationNSCursorConverter());

            _bottomSide = new ResizeThumb(0, 1, ResizeEdge.Bottom)
            {
                Name = "BottomThumb",
                Style = Application.Current.FindResource("EditorResizeThumbStyle") as Style,
                CornerRadius = new CornerRadius(_thumbWidthHeight / 2),
                Height = _topLeft.Height,
                Width = _topLeft.Height,
            };
            _bottomSide.DragDelta += DragDelta;
            _bottomSide.DragStarted += DragStarted;
            _bottomSide.DragCompleted += DragCompleted;
            SetCursorBinding(_bottomSide, new RotationNSCursorConverter());

            // The rotate and move handles use their own handlers, not the shared resize ones; the
            // move handle passes its mouse events on to the canvas.
            _rotate = new RotateThumb();
            _rotate.DragStarted += Rotate_DragStarted;
            _rotate.DragDelta += Rotate_DragDelta;
            _rotate.MouseRightButtonUp += Rotate_MouseRightButtonUp;
            _rotate.Cursor = Cursors.Hand;
            _rotate.Width = _rotate.Height = _iconWidthHeight;

            _move = new MoveThumb();
            _move.MouseMove += Move_MouseMove;
            _move.PreviewMouseLeftButtonDown += Move_PreviewMouseLeftButtonDown;
            _move.MouseUp += Move_MouseLeftButtonUp;
            _move.Cursor = Cursors.Hand;
            _move.Width = _move.Height = _iconWidthHeight;

            // Dashed connectors between the box and the rotate and move icons; their Height of 21
            // sets how far the icons sit from the box in ArrangeOverride.
            _rotateLine = new Rectangle()
            {
                Stroke = Application.Current.FindResource("CM_Grey99ColorBrush") as SolidColorBrush,
                StrokeThickness = 2,
                StrokeDashArray = new DoubleCollection() { 1,1 },
                Width = 2,
                Height = 21
            };

            _moveLine = new Rectangle()
            {
                Stroke = Application.Current.FindResource("CM_Grey99ColorBrush") as SolidColorBrush,
                StrokeThickness = 2,
                StrokeDashArray = new DoubleCollection() { 1, 1 },
                Width = 2,
                Height = 21
            };

            // Fires once per rendered frame; it only raises the flag that lets DragDelta apply the
            // next resize.
            CompositionTarget.Rendering += CompositionTarget_Rendering; ;

            // Children added later draw on top, so the context control, added first, is drawn
            // beneath the thumbs.
            _layoutRoot = new Grid();
            if (DisplayWindowContextMenu)
            {
                _layoutRoot.Children.Add(_editorItemContextControl);
            }
            _layoutRoot.Children.Add(_topLeft);
            _layoutRoot.Children.Add(_topRight);
            _layoutRoot.Children.Add(_bottomLeft);
            _layoutRoot.Children.Add(_bottomRight);

            _layoutRoot.Children.Add(_leftSide);
            _layoutRoot.Children.Add(_rightSide);
            _layoutRoot.Children.Add(_topSide);
            _layoutRoot.Children.Add(_bottomSide);

            _layoutRoot.Children.Add(_move);
            _layoutRoot.Children.Add(_moveLine);
            _layoutRoot.Children.Add(_rotate);
            _layoutRoot.Children.Add(_rotateLine);

            _visualChildren.Add(_layoutRoot);

            // Runs last because it sets the scale on _layoutRoot, which must already exist.
            SetScaleTransformAllChildren();
        }

        /// <summary>
        /// False when there is no item or its model is not a Window.
        /// </summary>
        private bool DisplayWindowContextMenu => (_item?.Item as Core.Model.Window)?.Type == Core.Model.WindowType.Crestron;

        private void Rotate_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            parentCanvas?.PerformEditorItemRightClick(AdornedElement, _item, true);
        }

        private void Move_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            parentCanvas?.StartOnMouseUp(this.AdornedElement, e);
        }

        /// <summary>
        /// Marking the event handled keeps it from routing on once the canvas has taken the press.
        /// </summary>
        private void Move_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            parentCanvas?.StartOnMouseLeftButtonDown(this.AdornedElement, e);
            e.Handled = true;
        }

        private void Move_MouseMove(object sender, MouseEventArgs e)
        {
            parentCanvas?.StartOnMouseMove(e);
        }

        /// <summary>
        /// CompositionTarget.Rendering is a static event, so the handler must be detached here;
        /// otherwise the adorner would stay alive and keep receiving per-frame callbacks.
        /// </summary>
        private void EditorItemAdorner_Unloaded(object sender, RoutedEventArgs e)
        {
            Unloaded -= EditorItemAdorner_Unloaded;
            _item = null;
            CompositionTarget.Rendering -= CompositionTarget_Rendering;
        }

        private void CompositionTarget_Rendering(object sender, System.EventArgs e)
        {
            _updateThumbPosition = true;
        }

        private void Rotate_DragDelta(object sender, DragDeltaEventArgs e)
        {
            RotateItemDelta();
        }

        private void Rotate_DragStarted(object sender, DragStartedEventArgs e)
        {
            RotateItemStart();
        }

        /// <summary>
        /// The item's pivot is its size in wall pixels scaled by the adorned element's
        /// RenderTransformOrigin, for example (0.5,0.5) on a 400x200 item gives (200,100). It is
        /// translated with a null target, and the mouse position is read with a null target too, so
        /// both vectors share one frame of reference.
        /// </summary>
        private void RotateItemStart()
        {
            _startVector = null;
            _initialAngle = _item.Rotation;

            _centerPoint = TranslatePoint(new Point(WallPixelHelper.MicronsToWallPixels(_item.Width) * AdornedElement.RenderTransformOrigin.X, WallPixelHelper.MicronsToWallPixels(_item.Height) * AdornedElement.RenderTransformOrigin.Y), null);

            Point currentPoint = Mouse.GetPosition(null);
            _startVector = Point.Subtract(currentPoint, _centerPoint.Value);
        }

        /// <summary>
        /// Vector.AngleBetween gives the signed angle in degrees from the start vector to the
        /// current one. Both terms are truncated to int before adding: a start of 30.7 and a swept
        /// angle of 45.9 give 30 + 45 = 75. The result is not wrapped into a fixed range.
        /// </summary>
        private void RotateItemDelta()
        {
            Point currentPoint = Mouse.GetPosition(null);

            var deltaVector = Point.Subtract(currentPoint, _centerPoint.Value);

            _item.Rotation = (int)_initialAngle + (int)Vector.AngleBetween(_startVector.Value, deltaVector);

            // The handles are positioned in ArrangeOverride, so the arrange pass is queued again
            // after the angle changes.
            InvalidateArrange();
        }

        /// <summary>
        /// The binding path is read from the adorned element, so the cursor is updated whenever the
        /// item's Rotation changes.
        /// </summary>
        private void SetCursorBinding(Thumb control, IValueConverter converter)
        {
            var rotationBinding = new Binding("DataContext.Rotation");
            rotationBinding.Converter = converter;
            rotationBinding.Source = AdornedElement;
            control.SetBinding(Control.CursorProperty, rotationBinding);
        }

        /// <summary>
        /// ScaleX and ScaleY share one MultiBinding on the wall zoom, with the converter given 300
        /// as its parameter, so the handles scale the same on both axes. The transform is a
        /// LayoutTransform, so it changes the grid's laid-out size and not only how it is drawn.
        /// With no ZoomAndPanControl ancestor nothing is bound and _st keeps its identity scale.
        /// </summary>
        private void SetScaleTransformAllChildren()
        {
            ZoomAndPanControl zoomControl = AdornedElement.FindVisualParent<ZoomAndPanControl>();

            if (zoomControl != null)
            {
                MultiBinding conbinding = new MultiBinding();
                conbinding.Converter = new ZoomableTextSizeConverter();
                conbinding.ConverterParameter = 300;
                Binding zoom1 = new Binding("DataContext.CurrentVideoWall.Zoom");
                zoom1.Source = zoomControl;

                conbinding.Bindings.Add(zoom1);

                _st = new ScaleTransform();
                BindingOperations.SetBinding(_st, ScaleTransform.ScaleXProperty, conbinding);
                BindingOperations.SetBinding(_st, ScaleTransform.ScaleYProperty, conbinding);

                var tg = new TransformGroup();
                tg.Children.Add(_st);

                _layoutRoot.LayoutTransform = tg;
                _layoutRoot.RenderTransformOrigin = new Point(0.5, 0.5);
            }
        }

        /// <summary>
        /// Must run before any DragDelta, because GetAnchorPointForThumb uses the _rotateTransform
        /// created here. The anchor is worked out in item-local canvas size and then moved to
        /// canvas coordinates by adding the item's left and top minus its bezel offsets.
        /// </summary>
        private void DragStarted(object sender, DragStartedEventArgs e)
        {
            var thumb = sender as Thumb;
            OriginalHeight = _item.Height;
            OriginalWidth = _item.Width;
            var degrees = _item.Rotation;
            _rotateTransform = new RotateTransform(degrees);

            _anchorPoint = GetAnchorPointForThumb(thumb.Name, _item.Item.CanvasWidth, _item.Item.CanvasHeight);

            _anchorPoint.X += _item.Item.CanvasLeft - _item.Item.CanvasBezelLeft;
            _anchorPoint.Y += _item.Item.CanvasTop - _item.Item.CanvasBezelTop;

            _item.DragResizeStarted();
        }

        /// <summary>
        /// The flag is cleared before the type check, and a delta that arrives in the same frame as
        /// an applied one is dropped without being stored.
        /// </summary>
        private void DragDelta(object sender, DragDeltaEventArgs e)
        {
            if (!_updateThumbPosition)
            {
                return;
            }

            _updateThumbPosition = false;

            var thumb = sender as ResizeThumb;
            if (thumb == null)
            {
                return;
            }

            Resize(thumb, e);
        }

        private void DragCompleted(object sender, DragCompletedEventArgs e)
        {
            _item.DragResizeCompleted();
        }

        /// <summary>
        /// Works out the requested width and height from the drag deltas, the thumb's direction and
        /// the current scale. It then applies the aspect-ratio lock and, for side thumbs only,
        /// snapping, and passes the size, the fixed anchor from drag start and an anchor callback
        /// to the editor item service.
        /// </summary>
        public void Resize(ResizeThumb thumb, DragDeltaEventArgs e)
        {
            thumb.DeltaMultiplier.RotateTransform(_item.Rotation, 0, 0);
            var deltaVector = new PortableTransformablePoint(e.HorizontalChange, e.VerticalChange);

            (double desiredWidth, double desiredHeight, double deltaHorizontal, double deltaVertical) =
                _item.RotationContext.GetInitialSizeDimensions(e.HorizontalChange, e.VerticalChange, thumb.DeltaMultiplier.Point, new PortablePoint(_st.ScaleX, _st.ScaleY), thumb.Name);

            // Corner thumbs skip snapping, so for them this default SnapResult supplies the
            // closest-edge values passed to ReSize.
            var screenshot = new SnapResult();

            if (_item.MaintainAspectRatio)
            {
                _item.RotationContext.GetMaintainRatioDimensions(ref desiredWidth, ref desiredHeight, thumb.ThumbType == ResizeThumbType.Corner, thumb.DeltaMultiplier.Point);
            }

            PortablePoint newAnchorPoint = GetAnchorPointForThumb(thumb.Name, desiredWidth, desiredHeight);

            // The item's canvas rectangle, rotated; its axis-aligned bounding box is where the
            // side thumb's snap position is measured from.
            var itemRectCanvas = new TransformableRect(_item.Item.CanvasLeft, _item.Item.CanvasTop, _item.Item.CanvasWidth, _item.Item.CanvasHeight);
            itemRectCanvas.RotateTransform(_item.Rotation);

            PortableRect boundingBoxCanvas = itemRectCanvas.BoundingBox;

            if (thumb.ThumbType != ResizeThumbType.Corner)
            {
                // The position is worked out twice, once ignoring bezels and once including them,
                // so the snapper can compare against both kinds of edge.
                var thumbCanvasPosition = GetThumbCanvasPosition(thumb.Name, boundingBoxCanvas, true);
                var thumbCanvasPositionWithBezels = GetThumbCanvasPosition(thumb.Name, boundingBoxCanvas, false);

                screenshot = _item.RotationContext.GetSnapDimensions(ref desiredWidth, ref desiredHeight, thumbCanvasPosition, thumbCanvasPositionWithBezels, itemRectCanvas, thumb.DeltaMultiplier.Point, deltaVector, deltaHorizontal, deltaVertical, thumb.ResizeEdge);

                // When either axis is both snapped and meant to snap, this frame's resize is
                // dropped and the item keeps its current size.
                if ((screenshot.IsSnappedToX && screenshot.ShouldSnapToX) || (screenshot.IsSnappedToY && screenshot.ShouldSnapToY))
                {
                    return;
                }
                // Snapping can change one dimension only, so the aspect-ratio lock is applied
                // again to bring the other back in line.
                if (_item.MaintainAspectRatio)
                {
                    _item.RotationContext.GetMaintainRatioDimensions(ref desiredWidth, ref desiredHeight, thumb.ThumbType == ResizeThumbType.Corner, thumb.DeltaMultiplier.Point);
                }
            }

            // The callback lets the service find the anchor for any thumb at another width and
            // height, using the rotation captured at drag start.
            IoCProvider.Resolve<Core.Services.IEditorItemService>().ReSize(_item, _anchorPoint, (n, w, h) => { return GetAnchorPointForThumb(n, w, h); }, desiredWidth, desiredHeight, thumb.Name, screenshot.ClosestHorizontal, screenshot.ClosestVertical);
        }

        /// <summary>
        /// Picks the thumb's point on the bounding box and rotates it by the item's rotation around
        /// the centre of the item's container box. For example, RightThumb on a box at (0,0) of
        /// size 200x100 is (200,50) before rotation.
        /// </summary>
        private PortablePoint GetThumbCanvasPosition(string thumbName, PortableRect itemRect, bool ignoreBezels = true)
        {
            var containerCanvasRect = _item.GetBoundingBoxCanvas(ignoreBezels);

            PortablePoint point = thumbName switch
            {
                "TopThumb" => new PortablePoint(itemRect.CenterX, itemRect.Top),
                "BottomThumb" => new PortablePoint(itemRect.CenterX, itemRect.Bottom),
                "LeftThumb" => new PortablePoint(itemRect.Left, itemRect.CenterY),
                "RightThumb" => new PortablePoint(itemRect.Right, itemRect.CenterY),
                "TopLeftThumb" => new PortablePoint(itemRect.Left, itemRect.Top),
                "BottomLeftThumb" => new PortablePoint(itemRect.Left, itemRect.Bottom),
                "TopRightThumb" => new PortablePoint(itemRect.Right, itemRect.Top),
                "BottomRightThumb" => new PortablePoint(itemRect.Right, itemRect.Bottom),
                _ => new PortablePoint(itemRect.CenterX, itemRect.CenterY)
            };


            return new PortableTransformablePoint(point).RotateTransform(_item.Rotation, containerCanvasRect.CenterX, containerCanvasRect.CenterY);
        }

        /// <summary>
        /// Returns the point opposite the given thumb in item-local coordinates, rotated about the
        /// item centre by the rotation captured in DragStarted. For a 100x50 item, TopLeftThumb
        /// gives (100,50); at 180 degrees about (50,25) that becomes (0,0). TopThumb and any
        /// unmatched name fall to the default, which is the bottom centre.
        /// </summary>
        private PortablePoint GetAnchorPointForThumb(string thumbName, double width, double height)
        {
            Point initialPoint = thumbName switch
            {
                "BottomThumb" => new Point(width / 2, 0),
                "LeftThumb" => new Point(width, height / 2),
                "RightThumb" => new Point(0, height / 2),
                "TopLeftThumb" => new Point(width, height),
                "BottomLeftThumb" => new Point(width, 0),
                "TopRightThumb" => new Point(0, height),
                "BottomRightThumb" => new Point(0, 0),
                _ => new Point(width / 2, height)
            };

            // The shared transform's centre is reset on every call, since the width and height
            // change between calls.
            _rotateTransform.CenterX = width / 2;
            _rotateTransform.CenterY = height / 2;
            Point anchorPoint = _rotateTransform.Transform(initialPoint);

            return new PortablePoint(anchorPoint.X, anchorPoint.Y);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            // The offsets cancel out, so the grid is arranged at (0,0) with the size from the
            // measure pass.
            var originX = DesiredSize.Width / 2;
            var originY = DesiredSize.Height / 2;

            _layoutRoot.Arrange(new Rect(-originX + originX, -originY + originY, DesiredSize.Width, DesiredSize.Height));

            // Minus half the 14-pixel thumb, so each thumb's centre sits on the box edge or
            // corner.
            var margin = -7;

            // If half the box is narrower than the context control plus the rotate icon, the
            // control starts just right of the centred rotate icon (centre + 14 + 2). Otherwise it
            // is right-aligned with the box. Either way it sits its own height plus 14 pixels
            // above the box.
            if (DisplayWindowContextMenu)
            {
                var contextMenuLeft = _layoutRoot.ActualWidth / 2 < (_editorItemContextControl.ActualWidth + _rotate.ActualWidth) ? _layoutRoot.ActualWidth / 2 + _rotate.ActualWidth / 2 + 2 : _layoutRoot.ActualWidth - _editorItemContextControl.ActualWidth;
                _editorItemContextControl.Arrange(new Rect(contextMenuLeft, -_editorItemContextControl.ActualHeight + (margin * 2), _editorItemContextControl.ActualWidth, _editorItemContextControl.ActualHeight));
            }

            // Corners go at (0,0), (W,0), (0,H) and (W,H), and the side thumbs at the midpoints.
            // Each is shifted by the margin, so a 14-pixel thumb spans -7 to +7 around its point.
            _topLeft.Arrange(new Rect(margin, margin, _topLeft.ActualWidth, _topLeft.ActualHeight));
            _topRight.Arrange(new Rect(_layoutRoot.ActualWidth + margin, margin, _topRight.ActualWidth, _topRight.ActualHeight));
            _bottomLeft.Arrange(new Rect(margin, _layoutRoot.ActualHeight + margin, _bottomLeft.ActualWidth, _bottomLeft.ActualHeight));
            _bottomRight.Arrange(new Rect(_layoutRoot.ActualWidth + margin, _layoutRoot.ActualHeight + margin, _bottomRight.ActualWidth, _bottomRight.ActualHeight));

            _leftSide.Arrange(new Rect(margin, _layoutRoot.ActualHeight / 2 + margin, _leftSide.ActualWidth, _leftSide.ActualHeight));
            _rightSide.Arrange(new Rect(_layoutRoot.ActualWidth + margin, _layoutRoot.ActualHeight / 2 + margin, _rightSide.ActualWidth, _rightSide.ActualHeight));
            _topSide.Arrange(new Rect(_layoutRoot.ActualWidth / 2 + margin, margin, _topSide.ActualWidth, _topSide.ActualHeight));
            _bottomSide.Arrange(new Rect(_layoutRoot.ActualWidth / 2 + margin, _layoutRoot.ActualHeight + margin, _bottomSide.ActualWidth, _bottomSide.ActualHeight));

            //Rotate and positions
            _rotate.Arrange(new Rect(_layoutRoot.ActualWidth / 2 - (_rotate.ActualWidth / 2), -_rotate.ActualHeight - _rotateLine.ActualHeight + margin, _rotate.ActualWidth, _rotate.ActualHeight));

            //Move and positions
            _move.Arrange(new Rect(_layoutRoot.ActualWidth / 2 - (_move.ActualWidth / 2), _layoutRoot.ActualHeight + _moveLine.ActualHeight - margin, _move.ActualWidth, _move.ActualHeight));

            // Above the box the stack is: rotate icon from -56 to -28, then the 21-pixel line from
            // -27 to -6. Below it the move line runs from H+6 to H+27, with the move icon from
            // H+28. The -1 in x centres the 2-pixel-wide line on W/2.
            _rotateLine.Arrange(new Rect(_layoutRoot.ActualWidth / 2 - 1, -_rotateLine.ActualHeight + margin + 1, _rotateLine.ActualWidth, _rotateLine.ActualHeight));
            _moveLine.Arrange(new Rect(_layoutRoot.ActualWidth / 2 - 1, _layoutRoot.ActualHeight - margin - 1, _moveLine.ActualWidth, _moveLine.ActualHeight));

            return finalSize;
        }

        /// <summary>
        /// Sizes the context control to its content's desired size, so that ArrangeOverride can
        /// place it using its actual width and height.
        /// </summary>
        protected override Size MeasureOverride(Size constraint)
        {
            var size = base.MeasureOverride(constraint);
            var content = _editorItemContextControl?.Content as UIElement;
            if (content != null)
            {
                _editorItemContextControl.Height = content.DesiredSize.Height;
                _editorItemContextControl.Width = content.DesiredSize.Width;
            } 
            return size;
        }

        /// <summary>
        /// The VisualCollection holds only _layoutRoot; every handle is reached through that grid.
        /// </summary>
        protected override int VisualChildrenCount => _visualChildren.Count;

        protected override Visual GetVisualChild(int index) => _visualChildren[index];
    }
}
