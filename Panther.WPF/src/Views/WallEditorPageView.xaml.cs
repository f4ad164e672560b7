/*
 * Code-behind for the wall editor page, shown in the "Middle" region. It turns keyboard, mouse,
 * ruler and guideline input into messenger messages and drives the zoom-and-pan control directly.
 * The messenger and application service are resolved from IoC only outside the designer. The two
 * zoom subscriptions made in the constructor are removed in OnNavigatingFrom. HasLoaded blocks
 * zoom messages until the scroll viewer has loaded. The mouse handlers share _canvasHandlingMode
 * and _contentMouseDownPoint: mouse-down sets a mode and captures the mouse, mouse-move acts on
 * that mode, and mouse-up resets it to None and releases capture.
 */
using MvvmCross.Plugin.Messenger;
using MvvmCross.Platforms.Wpf.Views;
using MvvmCross.ViewModels;
using Panther.Core.Model;
using Panther.Core.Services;
using Panther.Core.ViewModels;
using Panther.Core.ViewModels.GuideLines;
using Panther.WPF.Controls;
using Panther.WPF.Controls.Wall;
using Panther.WPF.Behaviors;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Panther.WPF.Views
{
    [Region("Middle")]
    public partial class WallEditorPageView : BasePageView
    {
        /// <summary>
        /// Null in design mode. Most uses go through ?. but MoveSelected and DeleteSelected use !,
        /// so they need a runtime messenger.
        /// </summary>
        private IMvxMessenger? _messenger;
        private IApplicationService? _appService;

        /// <summary>
        /// Kept so OnNavigatingFrom can unsubscribe. They stay null in design mode, where
        /// _messenger is also null and the unsubscribe calls are skipped.
        /// </summary>
        private MvxSubscriptionToken? _zoomToChangedMessageToken;
        private MvxSubscriptionToken? _zoomChangedMessageToken;

        /// <summary>
        /// Shared across the canvas and pan-button mouse handlers. Only mouse-down handlers set a
        /// non-None mode, and MouseUp resets it.
        /// </summary>
        private CanvasHandlingMode _canvasHandlingMode;
        /// <summary>
        /// Holds the press point in PART_MasterCanvas coordinates for middle-button panning, and in
        /// PART_PanButton coordinates for pan-button dragging.
        /// </summary>
        private Point _contentMouseDownPoint;
        private MouseButton _mouseButtonDown;

        /// <summary>
        /// Used during pan-button drags to pull the pointer back to where it was pressed after each
        /// move.
        /// </summary>
        [DllImport("User32.dll")]
        private static extern bool SetCursorPos(int x, int y);

        /// <summary>
        /// Set only when the scroll viewer has loaded. PerformZoomChanged and PerformZoomTo ignore
        /// messages until then.
        /// </summary>
        public bool HasLoaded { get; set; }

        public WallEditorPageView()
        {
            InitializeComponent();

            // The designer has no IoC container, so resolving and subscribing are skipped there.
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                _messenger = MvvmCross.Mvx.IoCProvider!.Resolve<IMvxMessenger>();
                _appService = MvvmCross.Mvx.IoCProvider!.Resolve<IApplicationService>();

                // Main-thread delivery is needed because the handlers touch WPF controls directly.
                _zoomToChangedMessageToken = _messenger.SubscribeOnMainThread<ZoomToChangedMessage>(PerformZoomTo);
                _zoomChangedMessageToken = _messenger.SubscribeOnMainThread<ZoomChangedMessage>(PerformZoomChanged);
            }

            // Loaded is hooked on the scroll viewer, so PageLoaded runs once that part of the tree
            // is ready.
            PART_WallEditorScrollViewer.Loaded += PART_WallEditorPageView_Loaded;
            Unloaded += WallEditorPageView_Unloaded;
        }

        /// <summary>
        /// Page teardown: disposes the master canvas, clears any highlighted item, and stops zoom
        /// messages from reaching this view.
        /// </summary>
        protected override void OnNavigatingFrom()
        {
            PART_MasterCanvas.Dispose();
            EditorItemHighlightManager.SetHighlightedItem(null);
            _messenger?.Unsubscribe<ZoomToChangedMessage>(_zoomToChangedMessageToken!);
            _messenger?.Unsubscribe<ZoomChangedMessage>(_zoomChangedMessageToken!);
        }

        /// <summary>
        /// Detaches both Loaded and Unloaded handlers, so a later reload of the scroll viewer will
        /// not call PageLoaded again.
        /// </summary>
        private void WallEditorPageView_Unloaded(object sender, RoutedEventArgs e)
        {
            PART_WallEditorScrollViewer.Loaded -= PART_WallEditorPageView_Loaded;
            Unloaded -= WallEditorPageView_Unloaded;
        }

        private void PART_WallEditorPageView_Loaded(object sender, RoutedEventArgs e)
        {
            // Marks the view ready for zoom messages before telling the view model the page has
            // loaded.
            HasLoaded = true;
            ((ViewModel as WallEditorPageViewModel)!).PageLoaded();
        }

        private void ItemsControl_KeyDown(object sender, KeyEventArgs e)
        {
            OnHandleKeyDown(sender, e);
        }

        private void OnHandleKeyDown(object sender, KeyEventArgs e)
        {
            // With nothing selected, the key is left unhandled so it can reach other handlers.
            if ((DataContext as WallEditorPageViewModel)!.CurrentVideoWall!.SelectedItems!.Count == 0)
            {
                return;
            }

            // While a TextBox has focus, arrow and Delete keys belong to the text box, not to
            // moving or deleting wall items.
            if (Keyboard.FocusedElement is TextBox)
            {
                e.Handled = false;
                return;
            }

            // Only the four arrows and Delete are consumed; any other key passes through
            // unhandled.
            switch (e.Key)
            {
                case Key.Up:
                {
                    MoveSelected(WallKeyHandler.Up);
                    e.Handled = true;
                    break;
                }
                case Key.Left:
                {
                    MoveSelected(WallKeyHandler.Left);
                    e.Handled = true;
                    break;
                }
                case Key.Right:
                {
                    MoveSelected(WallKeyHandler.Right);
                    e.Handled = true;
                    break;
                }
                case Key.Down:
                {
                    MoveSelected(WallKeyHandler.Down);
                    e.Handled = true;
                    break;
                }
                case Key.Delete:
                {
                    DeleteSelected();
                    e.Handled = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Each held modifier (Ctrl, Alt, Shift) multiplies the step by 10. Ctrl+Shift gives 100,
        /// and all three give 1000. Up and Right then flip the sign, so Ctrl+Up sends -10 while
        /// Ctrl+Down sends 10. The receiver of WallKeyboardHandlerMessage decides how the signed
        /// amount moves the selection.
        /// </summary>
        private void MoveSelected(WallKeyHandler keyHandler)
        {
            int multiple = 1;

            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                multiple *= 10;
            }

            if (Keyboard.IsKeyDown(Key.LeftAlt) || Keyboard.IsKeyDown(Key.RightAlt))
            {
                multiple *= 10;
            }

            if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
            {
                multiple *= 10;
            }

            switch (keyHandler)
            {
                case WallKeyHandler.Up:
                    multiple *= -1;
                    break;
                case WallKeyHandler.Right:
                    multiple *= -1;
                    break;
            }

            // Moving is done by whoever handles the message; this view only reports the direction
            // and signed amount.
            _messenger!.Publish(new WallKeyboardHandlerMessage(this, keyHandler, multiple));
        }

        private void DeleteSelected()
        {
            // Delete carries no amount, so null is passed in place of the multiplier.
            _messenger!.Publish(new WallKeyboardHandlerMessage(this, WallKeyHandler.Delete, null));
        }

        /// <summary>
        /// Without Ctrl, a Clear is published first, so a plain click replaces the selection and a
        /// Ctrl-click edits it.
        /// </summary>
        private void EditorItemButton_Click(object sender, RoutedEventArgs e)
        {
            if ((sender as FrameworkElement)!.DataContext is EditorItemViewModel)
            {
                var thing = (sender as FrameworkElement)!.DataContext as EditorItemViewModel;
                var metaKey = Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl);

                if (!metaKey)
                {
                    _messenger?.Publish(new EditorItemSelectionChangingMessage(this, SelectionChangedAction.Clear));
                }

                // An already-selected item is removed, and an unselected one is added only if
                // IsSelectable. The Remove list goes in the third argument and the Add list in the
                // fourth.
                if (thing!.IsSelected)
                {
                    _messenger?.Publish(new EditorItemSelectionChangingMessage(this,
                        SelectionChangedAction.Remove, new List<EditorItemViewModel> { thing }));
                }
                else if (thing.IsSelectable)
                {
                    _messenger?.Publish(new EditorItemSelectionChangingMessage(this,
                        SelectionChangedAction.Add, null, new List<EditorItemViewModel> { thing }));
                }
            }
        }

        /// <summary>
        /// The published message carries only the sender, not the item, and is sent only when the
        /// item's CanSelect is true.
        /// </summary>
        private void Button_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if ((sender as FrameworkElement)!.DataContext is EditorItemViewModel &&
                ((sender as FrameworkElement)!.DataContext as EditorItemViewModel)!.CanSelect)
            {
                _messenger?.Publish(new EditorItemDoubleClickMessage(this));
            }
        }

        /// <summary>
        /// Forwards the element and its EditorItemViewModel to the master canvas, which handles the
        /// right-click. Nothing happens if the sender has another DataContext.
        /// </summary>
        private void MoveHandle_TextBlock_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (sender is FrameworkElement element)
            {
                if (element.DataContext is EditorItemViewModel item)
                {
                    if (sender is UIElement fe)
                    {
                        PART_MasterCanvas.PerformEditorItemRightClick(fe, item);
                    }
                }
            }
        }

        /// <summary>
        /// ZoomIn divides the scale by 0.9 and ZoomOut multiplies by it, so one of each cancels
        /// out: 1.0 becomes about 1.111, then returns to 1.0.
        /// </summary>
        private void PerformZoomChanged(ZoomChangedMessage obj)
        {
            if (HasLoaded == false)
            {
                return;
            }

            switch (obj.Action)
            {
                case ZoomAction.ZoomIn:
                    PART_ZoomAndPanControl.ZoomTo(PART_ZoomAndPanControl.ContentScale / 0.9);
                    break;
                case ZoomAction.ZoomOut:
                    PART_ZoomAndPanControl.ZoomTo(PART_ZoomAndPanControl.ContentScale * 0.9);
                    break;
            }
        }

        /// <summary>
        /// Zooms to the message's scale while centring on its content point.
        /// </summary>
        private void PerformZoomTo(ZoomToChangedMessage obj)
        {
            if (HasLoaded == false)
            {
                return;
            }

            PART_ZoomAndPanControl.ZoomToContentPoint(obj.Zoom, obj.CenterX, obj.CenterY);
        }

        /// <summary>
        /// Capturing the mouse keeps move and up events coming to the map while dragging past its
        /// edge. The view is panned to the pressed point in map coordinates.
        /// </summary>
        private void PART_CanvasMap_MouseDown(object sender, MouseButtonEventArgs e)
        {
            PART_CanvasMap.CaptureMouse();

            var point = e.GetPosition(PART_CanvasMap);

            PART_ZoomAndPanControl.PanTo(point.X, point.Y);
        }

        private void PART_CanvasMap_MouseMove(object sender, MouseEventArgs e)
        {
            // Moves without the left button held, such as hovering, do not pan.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                var point = e.GetPosition(PART_CanvasMap);

                PART_ZoomAndPanControl.PanTo(point.X, point.Y);
            }
        }

        private void PART_CanvasMap_MouseUp(object sender, MouseButtonEventArgs e)
        {
            PART_CanvasMap.ReleaseMouseCapture();
        }

        /// <summary>
        /// Focusing the master canvas makes arrow and Delete keys reach OnHandleKeyDown after a
        /// click. Shift with the left or right button selects Zooming, and the middle button
        /// selects Panning. Other presses leave the mode unchanged.
        /// </summary>
        private void ZoomAndPan_MouseDown(object sender, MouseButtonEventArgs e)
        {
            PART_MasterCanvas.Focus();
            Keyboard.Focus(PART_MasterCanvas);

            _mouseButtonDown = e.ChangedButton;
            _contentMouseDownPoint = e.GetPosition(PART_MasterCanvas);

            if ((Keyboard.Modifiers & ModifierKeys.Shift) != 0 &&
                (e.ChangedButton == MouseButton.Left ||
                e.ChangedButton == MouseButton.Right))
            {
                _canvasHandlingMode = CanvasHandlingMode.Zooming;
            }
            else if (_mouseButtonDown == MouseButton.Middle)
            {
                _canvasHandlingMode = CanvasHandlingMode.Panning;
            }

            // Only while a mode is active is the mouse captured, the cursor changed and the event
            // handled. Otherwise the press continues to the items underneath.
            if (_canvasHandlingMode != CanvasHandlingMode.None)
            {
                PART_ZoomAndPanControl.CaptureMouse();

                Mouse.OverrideCursor = Cursors.ScrollAll;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Returns early if no mode is active, so ordinary clicks do not clear the cursor or
        /// release capture.
        /// </summary>
        private void ZoomAndPan_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (_canvasHandlingMode == CanvasHandlingMode.None)
            {
                return;
            }

            PART_ZoomAndPanControl.ReleaseMouseCapture();

            _canvasHandlingMode = CanvasHandlingMode.None;

            Mouse.OverrideCursor = null;
        }

        private void ZoomAndPan_MouseMove(object sender, MouseEventArgs e)
        {
            // Only Panning is acted on here. Other modes do nothing on move in this handler.
            if (_canvasHandlingMode == CanvasHandlingMode.Panning)
            {
                var relative = e.GetPosition(PART_MasterCanvas);
                // The offset shifts by the drag distance measured in canvas coordinates. For
                // example, dragging 20 units right lowers ContentOffsetX by 20, so the content
                // follows the pointer.
                var diff = relative - _contentMouseDownPoint;

                var offsetX = PART_ZoomAndPanControl.ContentOffsetX - diff.X;
                var offsetY = PART_ZoomAndPanControl.ContentOffsetY - diff.Y;

                PART_ZoomAndPanControl.PanContentOffsetTo(
                    offsetX,
                    offsetY);
            }
        }

        /// <summary>
        /// Ctrl+wheel scrolls vertically and Shift+wheel scrolls horizontally, one line per event.
        /// A plain wheel zooms about the pointer. Only the zoom branch marks the event handled.
        /// </summary>
        private void ZoomAndPan_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            var mousePos = e.GetPosition(PART_MasterCanvas);

            if (Keyboard.IsKeyDown(Key.LeftCtrl) ||
                Keyboard.IsKeyDown(Key.RightCtrl))
            {
                if (e.Delta > 0)
                {
                    PART_ZoomAndPanControl.LineUp();
                }
                else
                {
                    PART_ZoomAndPanControl.LineDown();
                }
            }
            else if (Keyboard.IsKeyDown(Key.LeftShift) ||
                     Keyboard.IsKeyDown(Key.RightShift))
            {
                if (e.Delta > 0)
                {
                    PART_ZoomAndPanControl.LineLeft();
                }
                else
                {
                    PART_ZoomAndPanControl.LineRight();
                }
            }
            else
            {
                // 1.1111111111111112 is 1/0.9, so one notch in and one out restore the scale: 2.0
                // goes to about 2.222, then back to 2.0.
                var zoom = PART_ZoomAndPanControl.ContentScale * (e.Delta > 0 ? 1.1111111111111112 : .9);

                PART_ZoomAndPanControl.ZoomAboutPoint(zoom, mousePos.X, mousePos.Y);

                e.Handled = true;
            }
        }

        /// <summary>
        /// The cursor is hidden and the button captures the mouse, so the drag acts like an endless
        /// joystick rather than being bounded by the button.
        /// </summary>
        private void PanButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
            PART_PanButton.CaptureMouse();
            PART_PanButton.Focus();
            Keyboard.Focus(PART_PanButton);
            _canvasHandlingMode = CanvasHandlingMode.PanningButton;

            _contentMouseDownPoint = e.GetPosition(PART_PanButton);
            Mouse.OverrideCursor = Cursors.None;

            e.Handled = true;
        }

        /// <summary>
        /// The pointer is warped back to the press point on every move, so each diff is the
        /// movement since the last event. Dividing by ContentScale turns that screen movement into
        /// content units. At scale 2, a 10-pixel move shifts the offset by 5.
        /// </summary>
        private void PanButton_MouseMove(object sender, MouseEventArgs e)
        {
            if (_canvasHandlingMode == CanvasHandlingMode.PanningButton)
            {
                var relative = e.GetPosition(PART_PanButton);
                var diff = relative - _contentMouseDownPoint;

                //Move Cursor back to original position 
                var screenPoint = PART_PanButton.PointToScreen(_contentMouseDownPoint);
                // The screen point is truncated to whole pixels for the Win32 call.
                SetCursorPos((int)screenPoint.X, (int)screenPoint.Y);

                var offsetX = PART_ZoomAndPanControl.ContentOffsetX - (diff.X / PART_ZoomAndPanControl.ContentScale);
                var offsetY = PART_ZoomAndPanControl.ContentOffsetY - (diff.Y / PART_ZoomAndPanControl.ContentScale);

                PART_ZoomAndPanControl.PanContentOffsetTo(
                    offsetX,
                    offsetY);

                e.Handled = true;
            }
        }

        /// <summary>
        /// Resets the mode unconditionally, ending pan-button dragging whatever state it was in.
        /// </summary>
        private void PanButton_MouseUp(object sender, MouseButtonEventArgs e)
        {
            _canvasHandlingMode = CanvasHandlingMode.None;
            PART_PanButton.ReleaseMouseCapture();

            Mouse.OverrideCursor = null;
            e.Handled = true;
        }

        /// <summary>
        /// The ruler click's Y pixel is converted to canvas points using the wall's Y pixel size.
        /// It is published as a horizontal guideline with 0 as the other coordinate.
        /// </summary>
        private void horizontalGuidelineControl_Click(object sender, GuideLineControlClickEventArgs e)
        {
            var y = _appService!.WallPixelsToCanvasPoints(e.CanvasClickPosition.Y, (DataContext as WallEditorPageViewModel)!.CurrentVideoWall!.WallYPixelSize);

            _messenger?.Publish(new GuideLineAddingMessage(this, LineOrientation.Horizontal, y, 0));
        }

        /// <summary>
        /// Mirrors the horizontal case: X uses the wall's X pixel size and goes in the last
        /// argument, with 0 in the Y slot.
        /// </summary>
        private void verticalGuidelineControl_Click(object sender, GuideLineControlClickEventArgs e)
        {
            var x = _appService!.WallPixelsToCanvasPoints(e.CanvasClickPosition.X, (DataContext as WallEditorPageViewModel)!.CurrentVideoWall!.WallXPixelSize);

            _messenger?.Publish(new GuideLineAddingMessage(this, LineOrientation.Vertical, 0, x));
        }

        /// <summary>
        /// Marks the mouse-up handled, so it stops bubbling above the popup.
        /// </summary>
        private void PART_Popup_MouseUp(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Once a ruler thumb drag finishes, the guideline's new position is published. Nothing is
        /// sent unless the thumb's DataContext is a GuideLineViewModel.
        /// </summary>
        private void RulerThumb_DragCompleted(object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs e)
        {
            if (sender is RulerThumb thumb)
            {
                if (thumb.DataContext is GuideLineViewModel vm)
                {
                    _messenger?.Publish(new GuideLinePositionChangedMessage(this, vm.GuideLine!));
                }
            }
        }
    }
}
