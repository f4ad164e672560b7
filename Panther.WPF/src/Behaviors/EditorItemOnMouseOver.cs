/*
 * Tracks mouse hover over a Border for an editor item. On enter, the EditorItemViewModel from the
 * DataContext of the element that raised the event is passed to EditorItemHighlightManager. On
 * leave, that item's IsHighlighted flag is cleared directly.
 */
using Microsoft.Xaml.Behaviors;
using Panther.Core.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace Panther.WPF.Behaviors; 

public class EditorItemOnMouseOver : Behavior<Border> { 
    protected override void OnAttached() {
        base.OnAttached();
        // Passing true makes the handler run even for events another handler has already marked
        // handled.
        this.AssociatedObject.AddHandler(UIElement.MouseEnterEvent, new RoutedEventHandler(MouseEntered), true);
        this.AssociatedObject.AddHandler(UIElement.MouseLeaveEvent, new RoutedEventHandler(MouseLeave), true);
    }

   protected override void OnDetaching() {
        this.AssociatedObject.RemoveHandler(UIElement.MouseEnterEvent, new RoutedEventHandler(MouseEntered));
        this.AssociatedObject.RemoveHandler(UIElement.MouseLeaveEvent, new RoutedEventHandler(MouseLeave));
        base.OnDetaching();
    }

   private void MouseEntered(object s, RoutedEventArgs e) {
       var vm = (e.OriginalSource as FrameworkElement)!.DataContext as EditorItemViewModel;
       // Elements whose DataContext is not an EditorItemViewModel are ignored.
       if (vm is not null) {
           EditorItemHighlightManager.SetHighlightedItem(vm);
       }
   }

   private void MouseLeave(object s, RoutedEventArgs e) {
       var vm = (e.OriginalSource as FrameworkElement)!.DataContext as EditorItemViewModel;
       if (vm is not null) {
           // Leaving clears the flag on the item itself rather than going through the manager.
           vm.IsHighlighted = false;
       }
    }
}
