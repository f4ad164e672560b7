/*
 * Attached properties that turn a UI element into a drop target for connector drags. CanDrop's
 * change callback sets AllowDrop from the element's DataContext. Setting PreviewDropCommand
 * enables dropping and subscribes tunnelling drag handlers. On a drop whose first data format
 * holds a ConnectorDragContext, the handler stamps the drop position, relative to the element,
 * onto that context and runs the command with it.
 */
using System.Windows;
using System.Windows.Input;

using Panther.Core.ViewModels.Dialogs.Playlists;
using Panther.Core.Model;
using Panther.Core.Model.DragAndDrop;
using Panther.WPF.Controls.Playlists;

namespace Panther.WPF.Behaviors.DragDrop
{
    public static class ConnectorItemsDropBehaviour
    {
        /// <summary>
        /// The callback reads the DataContext, not the new value, and runs only when the stored
        /// value changes; with the bool default of false, setting false the first time does
        /// nothing.
        /// </summary>
        public static readonly DependencyProperty CanDropProperty = DependencyProperty.RegisterAttached("CanDrop", typeof(bool), typeof(ConnectorItemsDropBehaviour), new
                PropertyMetadata(CanDropPropertyChangedCallBack));

        public static void SetCanDrop(this UIElement inUIElement, bool value)
        {
            inUIElement.SetValue(CanDropProperty, value);
        }

        public static bool GetCanDrop(UIElement inUIElement)
        {
            return (bool)inUIElement.GetValue(CanDropProperty);
        }

        static void CanDropPropertyChangedCallBack(DependencyObject inDependencyObject, DependencyPropertyChangedEventArgs inEventArgs)
        {
            if (inDependencyObject is not FrameworkElement element)
                return;  // Silent ignore if not a UIElement

            // A PlaylistBaseViewModel whose CanInsertItems is false blocks drops; any other
            // DataContext, null included, allows them. A later DataContext change is not
            // re-evaluated here.
            if (element.DataContext is PlaylistBaseViewModel && !(element.DataContext as PlaylistBaseViewModel).CanInsertItems)
            {
                element.AllowDrop = false;
            }
            else
            {
                element.AllowDrop = true;
            }
        }

        /// <summary>
        /// Static, so one adorner slot is shared by every element that uses this behaviour.
        /// </summary>
        static InsertAdorner _insertAdorner;
        static readonly DependencyProperty PreviewDropCommandProperty = DependencyProperty.RegisterAttached("PreviewDropCommand", typeof(ICommand), typeof(ConnectorItemsDropBehaviour), new
                PropertyMetadata(PreviewDropCommandPropertyChangedCallBack));

        public static void SetPreviewDropCommand(this UIElement inUIElement, ICommand inCommand)
        {
            inUIElement.SetValue(PreviewDropCommandProperty, inCommand);
        }

        public static ICommand GetPreviewDropCommand(UIElement inUIElement)
        {
            return (ICommand)inUIElement.GetValue(PreviewDropCommandProperty);
        }

        static void PreviewDropCommandPropertyChangedCallBack(DependencyObject inDependencyObject, DependencyPropertyChangedEventArgs inEventArgs)
        {
            if (inDependencyObject is not UIElement element)
                return;  // Silent ignore if not a UIElement

            element.AllowDrop = true;

            element.PreviewDrop += (sender, args) =>
            {

                // Only the first format offered by the drag data is consulted.
                var data = args.Data.GetData(args.Data.GetFormats()[0]);

                // Other payloads leave the event unhandled, so it keeps routing to other handlers.
                if (!(data is ConnectorDragContext)) return;

                var dragContext = data as ConnectorDragContext;

                var dropLoocation = args.GetPosition(element);
                dragContext.DropLocation = new PortablePoint(dropLoocation.X, dropLoocation.Y);

                // The command is read at drop time, so the value bound at that moment is the one
                // executed.
                var command = GetPreviewDropCommand(element);
                command.Execute(dragContext);


                DetachAdorners();
                // Marking the event handled stops later handlers on the route, including those of
                // the paired bubbling Drop event, from processing this drop.
                args.Handled = true;
            };

            element.PreviewDragOver += (sender, args) =>
            {
                var data = args.Data.GetData(args.Data.GetFormats()[0]);

                var location = args.GetPosition(element);

                args.Handled = true;
            };

            element.PreviewDragEnter += (sender, args) =>
            {
                args.Handled = true;
            };

            element.PreviewDragLeave += (sender, args) =>
            {
                DetachAdorners();
                args.Handled = true;
            };
        }

        private static void DetachAdorners()
        {
            if (_insertAdorner != null)
            {
                _insertAdorner.Destroy();
                _insertAdorner = null;
            }
        }
    }
}
