/*
 * Chooses one template for a ComboBox's selected item in the closed box and another for the
 * entries in its dropdown.
 */
using System.Windows;
using System.Windows.Controls;

namespace Panther.WPF.Controls
{
    public class WindowSourceComboBoxItemTemplateSelector : DataTemplateSelector
    {
        public DataTemplate SelectedItemTemplate { get; set; }
        public DataTemplate DropdownItemsTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var contentPresenter = container as FrameworkElement;
            // A presenter whose TemplatedParent is the ComboBox gets SelectedItemTemplate. Any
            // other container, including a null or non-FrameworkElement one, gets
            // DropdownItemsTemplate.
            if (contentPresenter?.TemplatedParent is ComboBox)
            {
                return SelectedItemTemplate;
            }

            return DropdownItemsTemplate;
        }
    }
}
