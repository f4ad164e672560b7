using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using MvvmCross;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Model;
using Panther.Core.Services;
using Panther.Core.ViewModels;
using Panther.WPF.Helpers;

namespace Panther.WPF.Controls.Wall
{
	public partial class CanvasControl : IDisposable
	{
		/// <summary>
		/// Drag threshold in canvas units, as returned by GetPosition. It only applies while
		/// _isStuck is true, until the first drag message of a drag is sent.
		/// </summary>
		private const int MinimumHorizontalDragDelta = 125;

		private const int MinimumVerticalDragDelta = 125;

		public static readonly DependencyProperty GridSpacingWidthProperty
			= DependencyProperty.Register("GridSpacingWidth", typeof(int), typeof(CanvasControl), new PropertyMetadata(GridSpacingWidthChangedCallback));

		public static readonly DependencyProperty GridSpacingHeightProperty
			= DependencyProperty.Register("GridSpacingHeight", typeof(int), typeof(CanvasControl), new PropertyMetadata(GridSpacingHeightChangedCallback));

		public static readonly DependencyProperty GridLineThicknessProperty
			= DependencyProperty.Register("GridLineThickness", typeof(int), typeof(CanvasControl), new PropertyMetadata(GridLineThichnessChangedCallback));

		public static readonly DependencyProperty ShowGridLinesProperty
			= DependencyProperty.Register("ShowGridLines", typeof(bool), typeof(CanvasControl), new PropertyMetadata(ShowGridLinesChangedCallback));

		/// <summary>
		/// Holds a value only while a selection box is in progress. It is set on a plain left click
		/// on the empty canvas and cleared on mouse up.
		/// </summary>
		private Point? _initialSelectPosition;
		private bool _isDragging;
		private Point _clickPosition;
		private bool _isStuck = true;
		private IMvxMessenger _messenger;
		private IApplicationService _appService;
		private bool _updateMouseMove;

		public CanvasControl()
		{
			InitializeComponent();
			// In the designer the messenger and app service stay null. Messenger calls use ?. so
			// they become no-ops there.
			if (!DesignerProperties.GetIsInDesignMode(this))
			{
				_messenger = Mvx.IoCProvider.Resolve<IMvxMessenger>();
				_appService = Mvx.IoCProvider.Resolve<IApplicationService>();
			}

			// This is a static event, so it keeps this control alive until Dispose unsubscribes.
			CompositionTarget.Rendering += CompositionTarget_Rendering;
		}

		protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
		{
			base.OnRenderSizeChanged(sizeInfo);

			SetCanvasBackground(GridSpacingWidth, GridSpacingHeight);
		}

		private void AddEditorItems(List<EditorItemViewModel> items)
		{
			// Only publish if there's at least one item to add.
			if (items.Count > 0)
			{
				_messenger?.Publish(new EditorItemSelectionChangingMessage(this,
					SelectionChangedAction.Add,
					null,
					items));
			}
		}

		private void RemoveEditorItem(EditorItemViewModel item)
		{
			_messenger?.Publish(new EditorItemSelectionChangingMessage(this,
				SelectionChangedAction.Remove,
				[item]));
		}

		private void ClearEditorItems()
		{
			_messenger?.Publish(new EditorItemSelectionChangingMessage(this,
				SelectionChangedAction.Clear));
		}

		protected override void OnMouseUp(MouseButtonEventArgs e)
		{
			PerformOnMouseUp(e.OriginalSource as UIElement, e);
		}

		private void PerformOnMouseUp(UIElement? sender, MouseButtonEventArgs e)
		{
			base.OnMouseUp(e);

			// Only release the mouse capture when it was flagged for this canvas.
			// Otherwise, the mouse capture was captured by one of the editor items.
			if (e.OriginalSource is CanvasControl)
			{
				ReleaseMouseCapture();
			}

			// The multi-select reads _initialSelectPosition.Value, so it must run before the
			// position is cleared below.
			if (_initialSelectPosition.HasValue)
			{
				PerformMultiSelect(e);
			}

			_initialSelectPosition = null;
			// Zero size hides the selection box until the next box drag.
			SelectionRect.Height = SelectionRect.Width = 0;

			// Determine if this mouse up is for an editor item.
			// Stop the item from dragging.
			EditorItemControl itemControl;
			if (sender is EditorItemControl control)
			{
				itemControl = control;
			}
			else
			{
				// This may be someone that's clicked on the resize adorner - need to find the parent editor item control
				itemControl = UIHelper.FindVisualParent<EditorItemControl>(sender);
			}

			// A left release on an item ends its drag and returns, so the right-click branch never
			// runs for the same event.
			if (itemControl is not null && e.ChangedButton == MouseButton.Left)
			{
				if (itemControl.DataContext is EditorItemViewModel vm)
				{
					_isDragging = false;
					itemControl.ReleaseMouseCapture();

					// Notifiy the editor that the editor item was dropped.
					_messenger?.Publish(new EditorItemPositionChangedMessage(this, vm.Item, PositionChangedAction.Completed));
					return;
				}
			}

			if (itemControl is not null && e.ChangedButton == MouseButton.Right && itemControl is SourceControl) //Only Source controls get the context menu for now
			{
                if (itemControl.DataContext is EditorItemViewModel vm)
                {
                    PerformEditorItemRightClick(sender, vm);
                    return;
                }
            }
		}

		public void PerformEditorItemRightClick(UIElement? sender, EditorItemViewModel editorItem, bool selectItemOnRightClick = true)
		{
			// The menu opens whether or not the item could be selected; a non-selectable item just
			// leaves the selection empty.
			if (selectItemOnRightClick)
			{
				ClearEditorItems();
                if (editorItem.IsSelectable)
                {
                    AddEditorItems([editorItem]);
                }
			}

			// The resource must exist and be a ContextMenu, or the next line throws.
			ContextMenu? cm = Application.Current.FindResource("WindowRightClick_ContextMenu") as ContextMenu;
            cm!.PlacementTarget = sender;
            cm.IsOpen = true;
		}

		public void StartOnMouseLeftButtonDown(UIElement sender, MouseButtonEventArgs e)
		{
            // Capture the starting position to detect dragging.
            StartDrag(e, sender);

			// Determine if this is an editor item.
			if (sender is EditorItemControl control)
			{
                AfterStartDrag(control);
            }
		}

        public void StartOnMouseUp(UIElement sender, MouseButtonEventArgs e)
        {
            PerformOnMouseUp(sender, e);
        }

        public void StartOnMouseMove(MouseEventArgs e)
        {
            OnMouseMove(e);
        }

		protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
		{
			base.OnMouseLeftButtonDown(e);

			// This canvas is the source - possible multiselect.
			if (e.OriginalSource is CanvasControl)
			{
				// Mark the mouse capture for this canvas because something else may
				// release the mouse capture where it was originaly captured.
				CaptureMouse();

				// Any click on the empty canvas clears the selection, even with Ctrl held. Ctrl
				// only suppresses the selection box.
				ClearEditorItems();

				// Start a selection box if ctrl is not being held.
				if (!Keyboard.IsKeyDown(Key.LeftCtrl) && !Keyboard.IsKeyDown(Key.RightCtrl))
				{
					_initialSelectPosition = e.GetPosition(this);
				}
			}

			// Determine if this is an editor item.
			EditorItemControl itemControl =
				UIHelper.FindVisualParent<EditorItemControl>(e.OriginalSource as UIElement);

			// The DataContext casts below require every hit-test-visible EditorItemControl to have
			// an EditorItemViewModel.
			if (itemControl is { IsHitTestVisible: true })
			{
				// Capture the starting position to detect dragging.
				StartDrag(e, itemControl);

				// If the item is already selected and the Ctrl key is pressed,
				// remove the item from the selection.
				if (((EditorItemViewModel)itemControl.DataContext).IsSelected)
				{
					if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
					{
						RemoveEditorItem((EditorItemViewModel)itemControl.DataContext);
					}
				}
				else
				{
					EditorItemViewModel vm = (EditorItemViewModel)itemControl.DataContext;
					// Do a clear if Ctrl is not down.
					if (!Keyboard.IsKeyDown(Key.LeftCtrl) && !Keyboard.IsKeyDown(Key.RightCtrl))
					{
						ClearEditorItems();
					}

                    // Add the item being selected.
                    if (vm.IsSelectable)
                    {
                        AddEditorItems([vm]);
                    }
				}

				// Fire off the post start drag code.
				AfterStartDrag(itemControl);
			}
		}

		private void StartDrag(MouseButtonEventArgs e, UIElement control)
		{
			// Move focus to scrollpanel so that up/down/left/right percentages get widget TopLeft update binding to run.
			UIHelper.FindParentByName<ScrollViewer>(this, "PART_WallEditorScrollViewer")?.Focus();
			// Re-arms the threshold so every new drag must move past it before the item follows
			// the mouse.
			_isStuck = true;

			_clickPosition = e.GetPosition(this);
			control.CaptureMouse();
			_isDragging = true;
		}

        private void AfterStartDrag(EditorItemControl control)
        {
			//Only source widgets will have an EditorItemControl
			if (control is null)
			{
				return;
			}

            double wallXPixelSize = ((control.DataContext as EditorItemViewModel)!).Item.WallXPixelSize;
            double wallYPixelSize = ((control.DataContext as EditorItemViewModel)!).Item.WallYPixelSize;

            // Use the scaled-down click position point value.
            int wallPositionX = _appService.WallPixelsToCanvasPoints(_clickPosition.X, wallXPixelSize);
            int wallPositionY = _appService.WallPixelsToCanvasPoints(_clickPosition.Y, wallYPixelSize);

            _messenger?.Publish(new EditorItemPositionChangedMessage(this,
                ((control.DataContext as EditorItemViewModel)!).Item,
                PositionChangedAction.RecordInitial,
                wallPositionX, wallPositionY));
        }

		protected override void OnMouseMove(MouseEventArgs e)
		{
			//Did a message already signal to do Mousemove and set the _updateMouseMove bool to true
			if (!_updateMouseMove)
			{
				return;
			}

			_updateMouseMove = false;
			base.OnMouseMove(e);

			EditorItemControl? itemControl = e.OriginalSource as EditorItemControl;
			// This may be someone that's clicked on the resize adorner - need to find the parent editor item control
			if (itemControl is null)
			{
				itemControl = UIHelper.FindVisualParent<EditorItemControl>(e.OriginalSource as UIElement);
			}

			// An item drag takes precedence over a selection box.
			if (_isDragging && itemControl is not null)
			{
				// Get the necessary information relative to the drag.
				Point currentPosition = e.GetPosition(this);
				EditorItemViewModel vm = (EditorItemViewModel)itemControl.DataContext;
				double wallXPixelSize = vm.Item.WallXPixelSize;
				double wallYPixelSize = vm.Item.WallYPixelSize;

				double xDelta = Math.Abs(_clickPosition.X - currentPosition.X);
				double yDelta = Math.Abs(_clickPosition.Y - currentPosition.Y);

				// Determine if enough mouse movement has occurred to warrant running the message
				// when the control is sticking to the mouse to prevent flutter.
				if (!_isStuck || (xDelta > MinimumHorizontalDragDelta || yDelta > MinimumVerticalDragDelta))
				{
					int wallPositionX = _appService.WallPixelsToCanvasPoints(currentPosition.X, wallXPixelSize);
					int wallPositionY = _appService.WallPixelsToCanvasPoints(currentPosition.Y, wallYPixelSize);
					// Notify the editor that the item has moved.
					_messenger?.Publish(new EditorItemPositionChangedMessage(this,
						vm.Item,
						PositionChangedAction.Update,
						wallPositionX, wallPositionY));

					e.Handled = true;
					_isStuck = false;
				}
			}
			else if (_initialSelectPosition.HasValue)
			{
				Point currentPoint = e.GetPosition(this);
				// The box's corner is the minimum of both points, so dragging up or left works.
				// Start (300,200) and current (100,250) give Left 100, Top 200, Width 200, Height
				// 50.
				SelectionRect.Margin =
					new Thickness
					{
						Left = Math.Min(_initialSelectPosition.Value.X, currentPoint.X),
						Top = Math.Min(_initialSelectPosition.Value.Y, currentPoint.Y),
					};

				SelectionRect.Width = Math.Abs(_initialSelectPosition.Value.X - currentPoint.X);
				SelectionRect.Height = Math.Abs(_initialSelectPosition.Value.Y - currentPoint.Y);

				e.Handled = true;
			}
		}

		private void CompositionTarget_Rendering(object? sender, EventArgs e)
		{
			//We only take in one MouseMove a frame, so that it won't
			//get overwhelmed with mouse positions in that frame to start falling behind
			_updateMouseMove = true;
		}

		private void PerformMultiSelect(MouseButtonEventArgs e)
		{
			Point currentPoint = e.GetPosition(this);
			// These values need to be converted directly into microns as they are
			// adjusting for where the mouse down/up are, and do not correlate directly
			// to item values.

			// To account for the offset, half of canvas width/height will be subtracted from the values.
			// The reason that displayed items don't need this is that when you set the Canvas.Left,
			// Canvas.Top positions, the (0, 0) positions are actually off the screen.
			int left = WallPixelHelper.WallPixelsToMicrons(Math.Min(_initialSelectPosition.Value.X, currentPoint.X) - (Width / 2));

            int top = WallPixelHelper.WallPixelsToMicrons(Math.Min(_initialSelectPosition.Value.Y, currentPoint.Y) - (Height / 2));

			// Same here - we aren't comparing the y values to actual item values - we are seeing
			// if it's inside the bounding box.
			int right = left + WallPixelHelper.WallPixelsToMicrons(Math.Abs(_initialSelectPosition.Value.X - currentPoint.X));
			int bottom = top + WallPixelHelper.WallPixelsToMicrons(Math.Abs(_initialSelectPosition.Value.Y - currentPoint.Y));

			// Clear existing selections if ctrl is not being held.
			if (!Keyboard.IsKeyDown(Key.LeftCtrl) && !Keyboard.IsKeyDown(Key.RightCtrl))
			{
				ClearEditorItems();
			}

			// Find all editor items and see if they intersect with the multiselection box.
			List<EditorItemViewModel> editorItems = [];
			IEnumerable<UserControl> itemsControl =
				UIHelper.FindChildren<UserControl>(this, false);
			foreach (UserControl itemControl in itemsControl)
			{
				// Every UserControl found here must carry an EditorItemViewModel, or the checks
				// below throw.
				EditorItemViewModel vm = itemControl.DataContext as EditorItemViewModel;

				if (itemControl.IsHitTestVisible &&
					vm.IsVisible &&
					vm.IsSelectable &&
					vm.Intersects(left, top, right, bottom))
				{
					editorItems.Add(vm);
				}
			}

			// Add all matching editor items.
			AddEditorItems(editorItems);
		}

		private void Canvas_Loaded(object sender, RoutedEventArgs e)
		{
			// Sets the background of the canvas to include gridlines.
			// This needs to be done here instead of the constructor because the canvas
			// is not loaded until after the constructor.
			SetCanvasBackground(GridSpacingWidth, GridSpacingHeight);

			// Move focus to scrollpanel so that up/down/left/right percentages get widget TopLeft update binding to run.
			UIHelper.FindParentByName<ScrollViewer>(this, "PART_WallEditorScrollViewer")?.Focus();
		}

		private void SetCanvasBackground(double width, double height)
		{
			// When grid lines are off this does nothing; the black background is set by
			// ShowGridLinesChangedCallback.
			if (ShowGridLines)
			{
				// Position the line so it aligns with the edges of the visible Canvas, but fully scalable.
				double left = ActualWidth / 2.0;
				double top = ActualHeight / 2.0;

				// Create a pattern between the horizontal grid lines
				double translateX = left % width;
				double translateY = top % height;

				// Create the drawing brush
				DrawingBrush brush = new()
				{
					TileMode = TileMode.Tile,
					Viewport = new Rect(translateX, translateY, width, height),
					ViewportUnits = BrushMappingMode.Absolute,
				};

				// Create the drawing so the horizontal/vertical lines can be displayed.
				GeometryDrawing formatting = new()
				{
					Brush = Brushes.Black,
					Pen = new Pen(Brushes.Yellow, GridLineThickness),
					Geometry = new RectangleGeometry(new Rect(translateX, translateY, width, height)),
				};

				// Create the brush
				brush.Drawing = formatting;

				// Make the brush drawing read only.
				brush.Freeze();

				// Set the background to show the brush.
				Background = brush;
			}
		}

		#region Data bound Dependency Properties

		public int GridSpacingWidth
		{
			get => (int)GetValue(GridSpacingWidthProperty);
			set => SetValue(GridSpacingWidthProperty, value);
		}

		public int GridSpacingHeight
		{
			get => (int)GetValue(GridSpacingHeightProperty);
			set => SetValue(GridSpacingHeightProperty, value);
		}

		public int GridLineThickness
		{
			get => (int)GetValue(GridLineThicknessProperty);
			set => SetValue(GridLineThicknessProperty, value);
		}

		public bool ShowGridLines
		{
			get => (bool)GetValue(ShowGridLinesProperty);
			set => SetValue(ShowGridLinesProperty, value);
		}

		#endregion Data bound Dependency Properties

		#region DependencyProperty Callbacks

		private static void GridSpacingWidthChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((d as CanvasControl)!).SetCanvasBackground(Convert.ToDouble(e.NewValue), Convert.ToDouble(((d as CanvasControl)!).GridSpacingHeight));
		}

		private static void GridSpacingHeightChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((d as CanvasControl)!).SetCanvasBackground(Convert.ToDouble(((d as CanvasControl)!).GridSpacingWidth), Convert.ToDouble(e.NewValue));
		}

		private static void GridLineThichnessChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((d as CanvasControl)!).SetCanvasBackground(Convert.ToDouble(((d as CanvasControl)!).GridSpacingWidth),
				Convert.ToDouble(((d as CanvasControl)!).GridSpacingHeight));
		}

		private static void ShowGridLinesChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// Set the canvas background's GridLines if selected, otherwise the canvas on black
			if ((bool)e.NewValue)
			{
				((d as CanvasControl)!).SetCanvasBackground(Convert.ToDouble(((d as CanvasControl)!).GridSpacingWidth), Convert.ToDouble(((d as CanvasControl)!).GridSpacingHeight));
			}
			else
			{
				((d as CanvasControl)!).Background = Brushes.Black;
			}
		}

		#endregion DependencyProperty Callbacks

		/// <summary>
		/// The dispose method.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// The protected dispose method.
		/// </summary>
		/// <param name="disposing">Boolean indicating whether managed objects should be disposed.</param>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Free any other managed objects here.
				CompositionTarget.Rendering -= CompositionTarget_Rendering;
			}
		}

		/// <summary>
		/// The move handle drags the whole selection; its messages carry a null item instead of a
		/// single item.
		/// </summary>
		private void Move_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			// Capture the starting position to detect dragging.
			StartDrag(e, PART_Move_Multiselect);

			double wallXPixelSize = ((this.DataContext as WallEditorPageViewModel)!).CurrentVideoWall.WallXPixelSize;
			double wallYPixelSize = ((this.DataContext as WallEditorPageViewModel)!).CurrentVideoWall.WallYPixelSize;

			// Use the scaled-down click position point value.
			int wallPositionX = _appService.WallPixelsToCanvasPoints(_clickPosition.X, wallXPixelSize);
			int wallPositionY = _appService.WallPixelsToCanvasPoints(_clickPosition.Y, wallYPixelSize);

			_messenger?.Publish(new EditorItemPositionChangedMessage(this,
				null,
				PositionChangedAction.RecordInitial,
				wallPositionX, wallPositionY));

			// Handling the preview event stops the paired bubbling MouseLeftButtonDown. Without
			// it, the canvas handler would also run and could clear the selection.
			e.Handled = true;
		}

		private void Move_MouseMove(object sender, MouseEventArgs e)
		{
			//Did a message already signal to do Mousemove and set the _updateMouseMove bool to true
			if (!_updateMouseMove)
			{
				return;
			}

			_updateMouseMove = false;

			base.OnMouseMove(e);

			if (_isDragging)
			{
				// Get the necessary information relative to the drag.
				Point currentPosition = e.GetPosition(this);

				double wallXPixelSize = ((this.DataContext as WallEditorPageViewModel)!).CurrentVideoWall.WallXPixelSize;
				double wallYPixelSize = ((this.DataContext as WallEditorPageViewModel)!).CurrentVideoWall.WallYPixelSize;

				int wallPositionX = _appService.WallPixelsToCanvasPoints(currentPosition.X, wallXPixelSize);
				int wallPositionY = _appService.WallPixelsToCanvasPoints(currentPosition.Y, wallYPixelSize);

				double xDelta = Math.Abs(_clickPosition.X - currentPosition.X);
				double yDelta = Math.Abs(_clickPosition.Y - currentPosition.Y);

				// Determine if enough mouse movement has occurred to warrant running the message
				// when the control is sticking to the mouse to prevent flutter.
				if (!_isStuck || (xDelta > MinimumHorizontalDragDelta || yDelta > MinimumVerticalDragDelta))
				{
					// Notifiy the editor that the item has moved.
					_messenger?.Publish(new EditorItemPositionChangedMessage(this,
						null,
						PositionChangedAction.Update,
						wallPositionX, wallPositionY));

					e.Handled = true;
					_isStuck = false;
				}
			}
		}

		private void Move_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			base.OnMouseUp(e);

			// Both the handle and the canvas may hold capture, so both are released before
			// StopDrag is sent.
			_isDragging = false;
			PART_Move_Multiselect.ReleaseMouseCapture();

			ReleaseMouseCapture();

			// Notifiy the editor that the editor item was dropped.
			_messenger?.Publish(new EditorItemPositionChangedMessage(this, null, PositionChangedAction.Completed));
		}
	}
}
