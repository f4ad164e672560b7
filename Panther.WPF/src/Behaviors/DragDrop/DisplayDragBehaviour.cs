/*
 * Drag source for an items control that shows asset viewports: a left press over an item records
 * an OutputDragContext tagged with the control's Guid, and mouse moves reach the base drag logic
 * only while that item may still be added to the layout.
 */
using System;

using System.Windows;
using System.Windows.Input;


using Panther.Core.Model.DragAndDrop;
using Panther.Core.Model;
using Panther.Core.ViewModels;
using Panther.WPF.Helpers;

namespace Panther.WPF.Behaviors.DragDrop
{
    public class DisplayDragBehaviour : ItemsControlDragBehaviour
    {

        protected override void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var mousePosition = e.GetPosition(AssociatedObject);
            var data = Helper.GetDataObjectFromItemsControl(AssociatedObject, mousePosition);
            if (data != null)
            {
                // AssociatedObject.Tag must hold a Guid, or the unboxing cast throws.
                Data = new OutputDragContext(data) { Guid = (Guid)AssociatedObject.Tag };
                _isMouseDown = true;
                _dragStartPosition = mousePosition;
            }
        }

        protected override void OnPreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (_isMouseDown)
            {

                // Check to see if the item is allready in the layout, then it cannot be added
                var datacontext = Data as OutputDragContext;
                if (datacontext != null)
                {
                    var vm = datacontext.Data as AssetViewportViewModel;
                    if (vm != null)
                    {
                        var item = vm.Item;
                        // If the data isn't an AssetViewportViewModel or its item can't be added,
                        // the base move handler never runs, so no drag starts.
                        if (item != null && item.CanAddToLayout)
                        {                            
                            base.OnPreviewMouseMove(sender, e);
                        }
                    }
                }
                
            }
        }
    }
}
