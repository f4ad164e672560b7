/*
 * This code draws resize and move handles around an editor item on a canvas and turns handle drags
 * into resize requests for that item. A drag start stores the item's size and a rotated anchor
 * point in canvas coordinates. Each drag delta then runs at most once per rendered frame, using a
 * flag that CompositionTarget.Rendering sets. Edge thumbs also apply snapping and aspect-ratio
 * rules before the result goes to the editor item service, while mouse events on the move handle
 * go to the parent CanvasControl. Two selectors pick list styles or templates by item type, and a
 * ListBox keeps only the newest selected item.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using MvvmCross;
using Panther.Core.Model;
using Panther.Core.Model.Playlists;
using Panther.Core.Services;
using Panther.Core.ViewModels;
using Panther.Core.ViewModels.Dialogs.Playlists.MediaBrowser.MediaItemViewModels;
using Panther.WPF.Converters;
using Panther.WPF.Controls.Wall;
using Panther.WPF.Helpers;

namespace Panther.WPF.Controls
{
	/// <summary>
	/// The layout root Grid is this adorner's only visual child, and every handle sits inside it.
	/// </summary>
	public class SourceCropEditorItemAdorner : Adorner
	{
		ResizeThumb _topLeft;
		ResizeThumb _topRight;
		ResizeThumb _bottomLeft;
		ResizeThumb _bottomRight;
		ResizeThumb _leftSide;
		ResizeThumb _rightSide;
		ResizeThumb _topSide;
		ResizeThumb _bottomSide;
		MoveThumb _move;
		Grid _layoutRoot;
		VisualCollection _visualChildren;
		EditorItemViewModel _item;
		RotateTransform _rotateTransform;
		/// <summary>
		/// This is the point that stays fixed during a resize, in canvas coordinates less the bezel
		/// offset. It is set once per drag in DragStarted and passed unchanged to each ReSize call.
		/// </summary>
		PortablePoint _anchorPoint;
		CanvasControl parentCanvas;
		Rectangle _moveLine;
		/// <summary>
		/// Rendering sets this to true every frame and DragDelta clears it, so drag deltas that
		/// arrive between frames are dropped.
		/// </summary>
		bool _updateThumbPosition;
		readonly double _iconWidthHeight = 28;
		readonly double _thumbLong = 28;
		readonly double _thumbShort = 14;
		public double OriginalHeight { get; set; }
		public double OriginalWidth { get; set; }
		/// <summary>
		/// This starts as a scale of 1 and is replaced by a zoom-bound transform only when a
		/// ZoomAndPanControl ancestor exists. Resize reads its ScaleX and ScaleY.
		/// </summary>
		ScaleTransform _st = new ScaleTransform();
		public SourceCropEditorItemAdorner(UIElement adornedElement) : base(adornedElement)
		{
			Unloaded += EditorItemAdorner_Unloaded;
			
			// This can be null when no CanvasControl ancestor exists, which is why the move
			// handlers call it with ?.
			parentCanvas = adornedElement.FindVisualParent<CanvasControl>();
			
			_visualChildren = new VisualCollection(this);
			
			// The item comes from the adorned control's DataContext, or otherwise from the nearest
			// EditorItemControl ancestor. That ancestor must exist, because its DataContext is
			// read without a null check.
			if (adornedElement is EditorItemControl)
				_item = (adornedElement as EditorItemControl).DataContext as EditorItemViewModel;
			else
			{
				var control = adornedElement.FindVisualParent<EditorItemControl>();
				_item = control.DataContext as EditorItemViewModel;
			}

			var thumbStyle = Application.Current.FindResource("EditorResizeThumbStyle") as Style;
			// The two leading numbers follow the thumb's side: -1 for left or top, 1 for right or
			// bottom, 0 for centred. The Name strings must match the cases in
			// GetAnchorPointForThumb and GetThumbCanvasPosition, because both switch on them.
			_topLeft = new ResizeThumb(-1, -1, ResizeThumbType.Corner, ResizeEdge.TopLeft)
			{
				Name = "TopLeftThumb",
				Style = thumbStyle,
				Height = _thumbShort,
				Width = _thumbShort,
				Cursor = Cursors.ScrollSE
			};
			_topLeft.DragDelta += DragDelta;
			_topLeft.DragStarted += DragStarted;
			_topLeft.DragCompleted += DragCompleted;

			_topRight = new ResizeThumb(1, -1, ResizeThumbType.Corner, ResizeEdge.TopRight)
			{
				Name = "TopRightThumb",
				Style = thumbStyle,
				Height = _thumbShort,
				Width = _thumbShort,
				Cursor = Cursors.ScrollSW
			};
			_topRight.DragDelta += DragDelta;
			_topRight.DragStarted += DragStarted;
			_topRight.DragCompleted += DragCompleted;
			
			_bottomLeft = new ResizeThumb(-1, 1, ResizeThumbType.Corner, ResizeEdge.BottomLeft)
			{
				Name = "BottomLeftThumb",
				Style = thumbStyle,
				Height = _thumbShort,
				Width = _thumbShort,
				Cursor = Cursors.ScrollNE
			};
			_bottomLeft.DragDelta += DragDelta;
			_bottomLeft.DragStarted += DragStarted;
			_bottomLeft.DragCompleted += DragCompleted;
			
			_bottomRight = new ResizeThumb(1, 1, ResizeThumbType.Corner, ResizeEdge.BottomRight)
			{
				Name = "BottomRightThumb",
				Style = thumbStyle,
				Height = _thumbShort,
				Width = _thumbShort,
				Cursor = Cursors.ScrollNW
			};
			_bottomRight.DragDelta += DragDelta;
			_bottomRight.DragStarted += DragStarted;
			_bottomRight.DragCompleted += DragCompleted;
			
			_leftSide = new ResizeThumb(-1, 0, ResizeEdge.Left)
			{
				Name = "LeftThumb",
				Style = thumbStyle,
				Height = _thumbLong,
				Width = _thumbShort,
				Cursor = Cursors.ScrollE
			};
			_leftSide.DragDelta += DragDelta;
			_leftSide.DragStarted += DragStarted;
			_leftSide.DragCompleted += DragCompleted;
			
			_rightSide = new ResizeThumb(1, 0, ResizeEdge.Right)
			{
				Name = "RightThumb",
				Style = thumbStyle,
				Height = _thumbLong,
				Width = _thumbShort,
				Cursor = Cursors.ScrollW
			};
			_rightSide.DragDelta += DragDelta;
			_rightSide.DragStarted += DragStarted;
			_rightSide.DragCompleted += DragCompleted;
			
			_topSide = new ResizeThumb(0, -1, ResizeEdge.Top)
			{
				Name = "TopThumb",
				Style = thumbStyle,
				Height = _thumbShort,
				Width = _thumbLong,
				Cursor = Cursors.ScrollS
			};
			_topSide.DragDelta += DragDelta;
			_topSide.DragStarted += DragStarted;
			_topSide.DragCompleted += DragCompleted;

			_bottomSide = new ResizeThumb(0, 1, ResizeEdge.Bottom)
			{
				Name = "BottomThumb",
				Style = thumbStyle,
				Height = _thumbShort,
				Width = _thumbLong,
				Cursor = Cursors.ScrollN
			};
			_bottomSide.DragDelta += DragDelta;
			_bottomSide.DragStarted += DragStarted;
			_bottomSide.DragCompleted += DragCompleted;
			
			// The move handle has no drag handlers. Its raw mouse events are forwarded to the
			// parent canvas instead.
			_move = new MoveThumb
			{
				Cursor = Cursors.Hand,
				Width = _iconWidthHeight,
				Height = _iconWidthHeight
			};
			_move.MouseMove += Move_MouseMove;
			_move.PreviewMouseLeftButtonDown += Move_PreviewMouseLeftButtonDown;
			_move.MouseUp += Move_MouseLeftButtonUp;
			
			// This dashed line joins the item's bottom edge to the move handle, as placed in
			// ArrangeOverride.
			_moveLine = new Rectangle()
			{
				Stroke = Application.Current.FindResource("CM_Grey99ColorBrush") as SolidColorBrush,
				StrokeThickness = 2,
				StrokeDashArray = new DoubleCollection(){1,1},
				Width = 2,
				Height = 21
			};
			
			// CompositionTarget.Rendering is a static event, so the Unloaded handler must detach
			// it to stop the per-frame callbacks from holding this adorner.
			CompositionTarget.Rendering += CompositionTarget_Rendering;
			
			_layoutRoot = new Grid();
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

			_visualChildren.Add(_layoutRoot);

			// This must run after _layoutRoot exists, because it sets that Grid's LayoutTransform.
			SetScaleTransformAllChildren();
		}

		private void Rotate_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
		{
			parentCanvas?.PerformEditorItemRightClick(AdornedElement, _item, true);
		}

		void Move_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			parentCanvas?.StartOnMouseUp(AdornedElement, e);
		}

		void Move_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			parentCanvas?.StartOnMouseLeftButtonDown(AdornedElement, e);
			// Marking the preview press as handled stops the normal MouseLeftButtonDown from being
			// raised to handlers that don't listen for handled events.
			e.Handled = true;
		}

		void Move_MouseMove(object sender, MouseEventArgs e)
		{
			parentCanvas?.StartOnMouseMove(e);
		}

		void EditorItemAdorner_Unloaded(object sender, RoutedEventArgs e)
		{
			Unloaded -= EditorItemAdorner_Unloaded;
			_item = null;
			
			CompositionTarget.Rendering -= CompositionTarget_Rendering;
		}

		void CompositionTarget_Rendering(object sender, EventArgs e)
		{
			// This re-arms DragDelta once per frame, so at most one resize runs per rendered
			// frame.
			_updateThumbPosition = true;
		}

		void SetScaleTransformAllChildren()
		{
			var zoomAndPanControl = AdornedElement.FindVisualParent<ZoomAndPanControl>();
		
			if (zoomAndPanControl != null)
			{
				// Both scale axes use this one multibinding, so the handles grow and shrink evenly
				// with the wall zoom. Because the scale is a LayoutTransform, it also changes the
				// measured size of the layout root.
				var widthMulti = new MultiBinding
				{
					Converter = new ZoomableTextSizeConverter(),
					ConverterParameter = 300
				};
				var bindDateContext = new Binding("DataContext.CurrentVideoWall.Zoom") 
				{ 
					Source = zoomAndPanControl,
				};
				widthMulti.Bindings.Add(bindDateContext);

				_st = new ScaleTransform();
				BindingOperations.SetBinding(_st, ScaleTransform.ScaleXProperty, widthMulti);
				BindingOperations.SetBinding(_st, ScaleTransform.ScaleYProperty, widthMulti);

				var group = new TransformGroup();
				group.Children.Add(_st);

				_layoutRoot.LayoutTransform = group;
				_layoutRoot.RenderTransformOrigin = new Point(.5,.5);
			}
		}

		/// <summary>
		/// This must run before any Resize call, because it creates _rotateTransform, which
		/// GetAnchorPointForThumb uses. For a 200 by 100 item at rotation 0 dragged by RightThumb,
		/// the local anchor is (0,50), which is then shifted by CanvasLeft minus CanvasBezelLeft
		/// and CanvasTop minus CanvasBezelTop.
		/// </summary>
		void DragStarted(object sender, DragStartedEventArgs e)
		{
			var thumb = sender as Thumb;
			
			OriginalHeight = _item.Height;
			OriginalWidth = _item.Width;
			
			var anchorPosition = _item.Rotation;
			_rotateTransform = new RotateTransform(anchorPosition);
			
			_anchorPoint = GetAnchorPointForThumb(thumb.Name, _item.Item.CanvasWidth, _item.Item.CanvasHeight);
			_anchorPoint.X += _item.Item.CanvasLeft - _item.Item.CanvasBezelLeft;
			_anchorPoint.Y += _item.Item.CanvasTop - _item.Item.CanvasBezelTop;
			
			_item.DragResizeStarted();
		}

		void DragDelta(object sender, DragDeltaEventArgs e)
		{
			if (!_updateThumbPosition)
				return;
			// Any delta that arrives before the next frame returns here without resizing.
			_updateThumbPosition = false;		// We want to wait until the next render frame to get the new positions of the thumbs. 
			
			var thumb = sender as ResizeThumb;
			// Only ResizeThumb senders are resized, and any other Thumb is ignored.
			if (thumb == null) return;
			
			Resize(thumb, e);
		}

		void DragCompleted(object sender, DragCompletedEventArgs e)
		{
			_item.DragResizeCompleted();
		}

		public void Resize(ResizeThumb thumb, DragDeltaEventArgs e)
		{
			thumb.DeltaMultiplier.RotateTransform(_item.Rotation, 0, 0);
			
			// Just to make the maths neater, I am going to create a transformable point with the values of the change from the thumb.
			var changePoint = new PortableTransformablePoint(e.HorizontalChange, e.VerticalChange);
			
			// Now get the calculated size
			var (newWidth, newHeight, originalWidth, originalHeight) = _item.RotationContext.GetInitialSizeDimensions(e.HorizontalChange, e.VerticalChange, thumb.DeltaMultiplier.Point, new PortablePoint(_st.ScaleX, _st.ScaleY), thumb.Name);
			
			// Corner thumbs never run snapping, so they pass this default result's closest lines
			// to ReSize.
			var snapResult = new SnapResult();
			// Aspect ratio is applied before snapping. For edge thumbs it is applied again after
			// snapping, because snapping can change just one dimension.
			if (_item.MaintainAspectRatio)
			{
				_item.RotationContext.GetMaintainRatioDimensions(ref newWidth, ref newHeight, thumb.ThumbType == ResizeThumbType.Corner, thumb.DeltaMultiplier.Point);
			}
			
			GetAnchorPointForThumb(thumb.Name, newWidth, newHeight);
			
			// This is the item's rectangle rotated by its angle. Its axis-aligned bounding box
			// gives the thumb positions used for snapping.
			var itemRect = new TransformableRect(_item.Item.CanvasLeft, _item.Item.CanvasTop, _item.Item.CanvasWidth, _item.Item.CanvasHeight);
			itemRect.RotateTransform(_item.Rotation);
			var itemRectBounding = itemRect.BoundingBox;
			
			if (thumb.ThumbType != ResizeThumbType.Corner)
			{
				// Get the position of the thumb to get snapping
				var position = GetThumbCanvasPosition(thumb.Name, itemRectBounding);
				// The moving-edge position ignores bezels, while this second position keeps them,
				// and GetSnapDimensions compares the two.
				var anchorPosition = GetThumbCanvasPosition(thumb.Name, itemRectBounding, false);
				
				// Check for snapping
				snapResult = _item.RotationContext.GetSnapDimensions(ref newWidth, ref newHeight, position, anchorPosition, itemRect, thumb.DeltaMultiplier.Point, changePoint, originalWidth, originalHeight, thumb.ResizeEdge);
				
				// If we are snapped and it's within the range, keep it as so to make it nicer for the snapping.
				if (snapResult.IsSnappedToX && snapResult.ShouldSnapToX || snapResult.IsSnappedToY && snapResult.ShouldSnapToY)
				{
					// Don't do anything and keep the current width and height.
					return;
				}
				
				if (_item.MaintainAspectRatio)
				{
					_item.RotationContext.GetMaintainRatioDimensions(ref newWidth, ref newHeight, thumb.ThumbType == ResizeThumbType.Corner, thumb.DeltaMultiplier.Point);
				}
			}
			
			// The service receives the fixed anchor from drag start and also
			// GetAnchorPointForThumb as a callback, so it can work out anchors for other sizes.
			Mvx.IoCProvider.Resolve<IEditorItemService>().ReSize(_item, _anchorPoint, GetAnchorPointForThumb, newWidth, newHeight, thumb.Name, snapResult.ClosestHorizontal, snapResult.ClosestVertical);
		}

		/// <summary>
		/// This picks the point on itemRect that matches the thumb and then rotates it about the
		/// centre of the item's canvas bounding box. For a rect from (0,0) to (200,100), TopThumb
		/// gives (100,0) before rotation. Unknown names give the centre.
		/// </summary>
		private PortablePoint GetThumbCanvasPosition(string thumbName, PortableRect itemRect, bool ignoreBezels = true)
		{
			var rect = _item.GetBoundingBoxCanvas(ignoreBezels);
			
			// Get the position of the thumb
			var position = thumbName switch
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
			
			// Rotate the point around the centre of the item's bounding box
			var newPoint = new PortableTransformablePoint(position).RotateTransform(_item.Rotation, rect.CenterX, rect.CenterY);
			
			return newPoint;
		}

		/// <summary>
		/// This returns the point on the side or corner opposite the dragged thumb, which stays
		/// fixed while that thumb resizes the item. TopThumb has no case of its own and falls to
		/// the default, the bottom-centre point. For width 200, height 100 and rotation 90,
		/// LeftThumb gives (200,50), and rotating that about (100,50) gives (100,150).
		/// </summary>
		PortablePoint GetAnchorPointForThumb(string thumbName, double width, double height)
		{
			Point anchorPoint = thumbName switch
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
			
			// This changes the centre of the shared _rotateTransform, so each call moves the pivot
			// to the middle of the size just passed in.
			_rotateTransform.CenterX = (width / 2);
			_rotateTransform.CenterY = (height / 2);

			var rotatedPoint = _rotateTransform.Transform(anchorPoint);
			
			return new PortablePoint(rotatedPoint.X, rotatedPoint.Y);
		}

		protected override Size ArrangeOverride(Size finalSize)
		{
			var halfWidth = DesiredSize.Width / 2;
			var halfHeight = DesiredSize.Height / 2;
			// The offsets cancel out, so the layout root is placed at (0,0) at its desired size.
			_layoutRoot.Arrange(new Rect(-halfWidth + halfWidth, -halfHeight + halfHeight, DesiredSize.Width, DesiredSize.Height));
			
			// This holds -14, the whole short thumb size, so the left and top thumbs sit fully
			// outside the item, just as the right and bottom ones start at its far edges.
			var halfThumbShort = -_thumbShort;

			_topLeft.Arrange(new Rect(halfThumbShort, halfThumbShort, _topLeft.ActualWidth, _topLeft.ActualHeight));
			_topRight.Arrange(new Rect(_layoutRoot.ActualWidth, halfThumbShort, _topRight.ActualWidth, _topRight.ActualHeight));
			_bottomLeft.Arrange(new Rect(halfThumbShort, _layoutRoot.ActualHeight, _bottomLeft.ActualWidth, _bottomLeft.ActualHeight));
			_bottomRight.Arrange(new Rect(_layoutRoot.ActualWidth, _layoutRoot.ActualHeight, _bottomRight.ActualWidth, _bottomRight.ActualHeight));

			// Side thumbs are centred along their edge. With a layout height of 100 and a thumb
			// height of 28, the left thumb's top is at 36.
			_leftSide.Arrange(new Rect(halfThumbShort, (_layoutRoot.ActualHeight - _leftSide.ActualHeight) / 2, _leftSide.ActualWidth, _leftSide.ActualHeight));
			_rightSide.Arrange(new Rect(_layoutRoot.ActualWidth, (_layoutRoot.ActualHeight - _rightSide.ActualHeight) / 2, _rightSide.ActualWidth, _rightSide.ActualHeight));
			_topSide.Arrange(new Rect((_layoutRoot.ActualWidth - _topSide.ActualWidth) / 2, halfThumbShort, _topSide.ActualWidth, _topSide.ActualHeight));
			_bottomSide.Arrange(new Rect((_layoutRoot.ActualWidth - _bottomSide.ActualWidth) / 2, _layoutRoot.ActualHeight, _bottomSide.ActualWidth, _bottomSide.ActualHeight));
			
			// The move handle sits centred below the item, past the 21-high dashed line and the
			// 14-unit thumb gap. For a width of 200 and a handle of 28, it starts at x 86.
			_move.Arrange(new Rect((_layoutRoot.ActualWidth / 2) - (_move.ActualWidth / 2), _layoutRoot.ActualHeight + _moveLine.ActualHeight - halfThumbShort, _move.ActualWidth, _move.ActualHeight));
			// The line's x is centred and shifted left by 1 to allow for its 2-unit width, and it
			// starts just below the bottom thumbs.
			_moveLine.Arrange(new Rect(_layoutRoot.ActualWidth / 2 - 1, _layoutRoot.ActualHeight - halfThumbShort - 1, _moveLine.ActualWidth, _moveLine.ActualHeight));
			
			return finalSize;
		}

		protected override int VisualChildrenCount => _visualChildren.Count;

		protected override Visual GetVisualChild(int index) { return _visualChildren[index]; }
	}
	/// <summary>
	/// This picks the sync-group list item style only for ActiveQueueItemFile items. For anything
	/// else it uses the null style resource.
	/// </summary>
	public class SyncGroupItemsItemContainerStyleSelector : StyleSelector
	{
		public override Style SelectStyle(object item, DependencyObject container)
		{
			var element = container as FrameworkElement;
			if (element != null && item != null && item is ActiveQueueItemFile)
			{
				// FindResource throws when the key can't be found, so both resource keys must be
				// present in scope.
				return element.FindResource("SyncGroupItem.ListboxItemStyle") as Style;
			}

			var nullStyle = element.FindResource("SyncGroupItem.NullListboxItemStyle") as Style;
			if (nullStyle != null)
			{
				return nullStyle;
			}

			return null;
		}
	}

	/// <summary>
	/// This selects the synchronised group template only for SyncGroupMediaBrowserItemViewModel
	/// items. For anything else it uses the null template resource.
	/// </summary>
	public class SyncGroupItemsTemplateSelector : DataTemplateSelector
	{
		public string Suffix { get; set; }

		public override DataTemplate SelectTemplate(object item, DependencyObject container)
		{
			var element = container as FrameworkElement;
			if (element != null && item != null && item is SyncGroupMediaBrowserItemViewModel)
			{
				return element.FindResource("SynchronisedGroupItemsDataTemplate") as DataTemplate;
			}

			var nullTemplate = element.FindResource("NullSynchronisedGroupItemsDataTemplate") as DataTemplate;
			if (nullTemplate != null)
			{
				return nullTemplate;
			}

			return null;
		}
	}
	/// <summary>
	/// In Multiple mode, a click toggles an item without clearing the others. The handler below
	/// then removes every item except the newly added one, so at most one item stays selected, and
	/// clicking it again clears the selection.
	/// </summary>
	public class UnselectableListBox : ListBox
	{
		static UnselectableListBox()
		{
			// unselectable listbox item on init
			SelectionModeProperty.OverrideMetadata(typeof(UnselectableListBox), new FrameworkPropertyMetadata(SelectionMode.Multiple));
		}

		public UnselectableListBox() : base()
		{
			// unselectable listbox item on select: removes all the other strange outstanding selections
			this.SelectionChanged += (sender, e) =>
			{
				// A deselection adds no items, so the handler leaves the remaining selection as it
				// is.
				if (e.AddedItems.Count > 0)
				{
					object newItem = e.AddedItems[0];
					// The code loops over a copy of the selected items, because removing items
					// from SelectedItems while looping over it directly would throw.
					foreach (object item in new System.Collections.ArrayList(this.SelectedItems))
						if (item != newItem)
							this.SelectedItems.Remove(item);
				}
			};
		}
	}
}
