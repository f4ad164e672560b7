/*
 * Picks an item's DataTemplate by resource key, built from the item's type name with every
 * "ViewModel" replaced by "View", then Suffix appended. A "Selected" prefix is added when the
 * container's templated parent is the ComboBox itself.
 */
using System.Windows;
using System.Windows.Controls;

namespace Panther.WPF.Controls;

public class ComboBoxItemTemplateSelector : DataTemplateSelector
{
    public string Suffix { get; set; }
    public override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
        if (container is FrameworkElement element)
        {
            var containerContent = container as FrameworkElement;
            // For example, a FooViewModel with Suffix "Template" gives "SelectedFooViewTemplate"
            // or "FooViewTemplate". A null item leaves just the prefix and suffix.
            string key = (containerContent?.TemplatedParent is ComboBox ? "Selected" : "") + item?.GetType().Name.Replace("ViewModel", "View") + Suffix;
            if (element.TryFindResource(key) is DataTemplate template)
                return template;
        }

        return null;
    }
}
