/*
 * Hosts an editor for one object held in the Item dependency property, plus a Groups object
 * created once per control instance. Text boxes hooked to the handlers write their text to the
 * bound source on Enter or on focus loss. Unlike the general item editor, the constructor marks
 * the "Label" entry of Groups true.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Panther.WPF.Controls
{
    /// <summary>
    /// Interaction logic for MWPMeetingItemPropertiesControl.xaml
    /// </summary>
    public partial class MWPMeetingItemPropertiesControl : UserControl
    {
        public static readonly DependencyProperty ItemProperty = DependencyProperty.Register(
            nameof(Item),
            typeof(Object), typeof(MWPMeetingItemPropertiesControl),
            new PropertyMetadata(null));

        public PropertyExpanderGroup Groups { get; } = new PropertyExpanderGroup();

        public MWPMeetingItemPropertiesControl()
        {
            InitializeComponent();

            // Runs after InitializeComponent on every new instance. Other entries stay as a fresh
            // PropertyExpanderGroup leaves them.
            Groups["Label"] = true;
        }

        private void TextBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                (sender as TextBox)?.GetBindingExpression(TextBox.TextProperty)?.UpdateSource();
            }
        }

        /// <summary>
        /// Re-reads the bound value into the box, then writes the box's text back to the source.
        /// </summary>
        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            (sender as TextBox)?.GetBindingExpression(TextBox.TextProperty)?.UpdateTarget();
            (sender as TextBox)?.GetBindingExpression(TextBox.TextProperty)?.UpdateSource();
        }

        public object Item
        {
            get => GetValue(ItemProperty);
            set => SetValue(ItemProperty, value);
        }
    }
}
