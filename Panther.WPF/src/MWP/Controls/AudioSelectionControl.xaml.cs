/*
 * Code-behind for a control that shows one audio source with a mute toggle and a selected look.
 * SourceNumber, SourceName, IsMuted and IsSelected are dependency properties for binding from
 * XAML. A change to IsSelected switches the control between its "Selected" and "UnSelected" visual
 * states without transitions. The mute button flips IsMuted. The source button selects the
 * ListBoxItem that hosts the control, so selection goes through the surrounding list.
 */
using Panther.WPF.Helpers;
using System.Windows;
using System.Windows.Controls;

namespace Panther.WPF.MWP.Controls
{
    /// <summary>
    /// Interaction logic for AudioSelectionControl.xaml
    /// </summary>
    public partial class AudioSelectionControl : UserControl
    {
        public AudioSelectionControl()
        {
            this.InitializeComponent();
        }

        #region Properties

        public static readonly DependencyProperty SourceNumberProperty = DependencyProperty.Register(nameof(SourceNumber), typeof(int), typeof(AudioSelectionControl), new PropertyMetadata(0));

        public int SourceNumber
        {
            get { return (int)this.GetValue(SourceNumberProperty); }
            set { SetValue(SourceNumberProperty, value); }
        }

        public static readonly DependencyProperty SourceNameProperty = DependencyProperty.Register(nameof(SourceName), typeof(string), typeof(AudioSelectionControl), new PropertyMetadata(""));

        public string SourceName
        {
            get { return (string)this.GetValue(SourceNameProperty); }
            set { SetValue(SourceNameProperty, value); }
        }

        public static readonly DependencyProperty IsMutedProperty = DependencyProperty.Register(nameof(IsMuted), typeof(bool), typeof(AudioSelectionControl), new PropertyMetadata(false));

        public bool IsMuted
        {
            get { return (bool)this.GetValue(IsMutedProperty); }
            set { SetValue(IsMutedProperty, value); }
        }


        /// <summary>
        /// Only this property has a change callback, so it is the only one that drives visual
        /// states.
        /// </summary>
        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register(nameof(IsSelected), typeof(bool), typeof(AudioSelectionControl), new PropertyMetadata(false, OnIsSelectedChanged));

        public bool IsSelected
        {
            get { return (bool)this.GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        /// <summary>
        /// WPF calls this only on real changes, so the default false sets no state at first.
        /// GoToState does nothing when the named state is missing from the XAML.
        /// </summary>
        static void OnIsSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
                VisualStateManager.GoToState(d as AudioSelectionControl, "Selected", false);
            else
                VisualStateManager.GoToState(d as AudioSelectionControl, "UnSelected", false);

        }

        #endregion

        #region Events

        void MuteButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The property itself is flipped, so bindings and triggers on IsMuted see the new
            // value.
            this.IsMuted = !this.IsMuted;
        }
        void SourceButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Button button = sender as Button;
            // This walks up the visual tree to the containing ListBoxItem. Outside a ListBox item
            // it finds none, and the next line then throws.
            System.Windows.Controls.ListBoxItem itm = UIHelper.FindVisualParent<ListBoxItem>(button);
            itm.IsSelected = true;
        }

        #endregion

    }
}
