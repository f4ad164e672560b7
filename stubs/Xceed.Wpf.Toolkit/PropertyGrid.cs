// Stand-in for Xceed.Wpf.Toolkit (Extended WPF Toolkit, not served here): PropertyGrid, its namespace imported by the project's debug page.
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Xceed.Wpf.Toolkit.PropertyGrid
{
    /// <summary>
    /// One public property of the selected object; <see cref="Value"/> reads and writes it as text through the
    /// property's type converter.
    /// </summary>
    public class PropertyItem
    {
        private readonly object _instance;
        private readonly PropertyDescriptor _descriptor;

        public PropertyItem(object instance, PropertyDescriptor descriptor)
        {
            _instance = instance;
            _descriptor = descriptor;
        }

        public string DisplayName => _descriptor.DisplayName;

        public bool IsReadOnly => _descriptor.IsReadOnly || !_descriptor.Converter.CanConvertFrom(typeof(string));

        public string Value
        {
            get => _descriptor.Converter.ConvertToInvariantString(_descriptor.GetValue(_instance));
            set => _descriptor.SetValue(_instance, _descriptor.Converter.ConvertFromInvariantString(value));
        }
    }

    /// <summary>
    /// Lists the browsable public properties of <see cref="SelectedObject"/> with an editor for each writable one.
    /// </summary>
    public class PropertyGrid : Control
    {
        public static readonly DependencyProperty SelectedObjectProperty =
            DependencyProperty.Register(nameof(SelectedObject), typeof(object), typeof(PropertyGrid),
                new PropertyMetadata(null, (d, e) => ((PropertyGrid)d).OnSelectedObjectChanged(e.NewValue)));

        private static readonly DependencyPropertyKey PropertiesPropertyKey =
            DependencyProperty.RegisterReadOnly(nameof(Properties), typeof(IReadOnlyList<PropertyItem>), typeof(PropertyGrid),
                new PropertyMetadata(Array.Empty<PropertyItem>()));

        public static readonly DependencyProperty PropertiesProperty = PropertiesPropertyKey.DependencyProperty;

        static PropertyGrid()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PropertyGrid), new FrameworkPropertyMetadata(typeof(PropertyGrid)));
        }

        public object SelectedObject
        {
            get => GetValue(SelectedObjectProperty);
            set => SetValue(SelectedObjectProperty, value);
        }

        public IReadOnlyList<PropertyItem> Properties => (IReadOnlyList<PropertyItem>)GetValue(PropertiesProperty);

        private void OnSelectedObjectChanged(object selected)
        {
            var items = selected == null
                ? new List<PropertyItem>()
                : TypeDescriptor.GetProperties(selected).Cast<PropertyDescriptor>()
                    .Where(p => p.IsBrowsable)
                    .OrderBy(p => p.DisplayName)
                    .Select(p => new PropertyItem(selected, p))
                    .ToList();
            SetValue(PropertiesPropertyKey, items);
        }
    }
}
