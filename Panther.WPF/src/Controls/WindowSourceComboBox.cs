/*
 * Combo box that takes its default style from a key of its own type and adds one bool dependency
 * property, IsSourceListVisible, which defaults to true.
 */
using System.Windows;
using System.Windows.Controls;

namespace Panther.WPF.Controls
{
    public class WindowSourceComboBox : ComboBox
    {
        #region Constructors
        public WindowSourceComboBox()
        {
            // Makes theme style lookup use the style keyed to WindowSourceComboBox instead of
            // ComboBox's.
            this.DefaultStyleKey = typeof(WindowSourceComboBox);
        }

        #endregion //Constructors

        public bool IsSourceListVisible
        {
            get { return (bool)GetValue(IsSourceListVisibleProperty); }
            set { SetValue(IsSourceListVisibleProperty, value); }
        }

        public static readonly DependencyProperty IsSourceListVisibleProperty = DependencyProperty.Register("IsSourceListVisible", typeof(bool), typeof(WindowSourceComboBox), new PropertyMetadata(true));

    }
}
