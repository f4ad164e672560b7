/*
 * Code-behind that builds its XAML content, gives keyboard focus to FocusControl once loaded, and
 * marks every key press reaching the view as handled; on unload it detaches all three handlers it
 * attached.
 */
using System.Windows;
using System.Windows.Input;

namespace Panther.WPF.Views
{
    /// <summary>
    /// Interaction logic for ProgressDialogView.xaml
    /// </summary>
    public partial class ProgressDialogView : BasePageView
    {
        #region Construction
        
        public ProgressDialogView()
        {            
            InitializeComponent();
            KeyDown += ProgressDialogView_KeyDown;
            Loaded += ProgressDialogView_Loaded;
            Unloaded += ProgressDialogView_Unloaded;
        }

        private void ProgressDialogView_Unloaded(object sender, RoutedEventArgs e)
        {
            this.KeyDown -= ProgressDialogView_KeyDown;
            this.Loaded -= ProgressDialogView_Loaded;
            this.Unloaded -= ProgressDialogView_Unloaded;
        }

        private void ProgressDialogView_Loaded(object sender, RoutedEventArgs e)
        {
            FocusControl.Focus();
        }

        private void ProgressDialogView_KeyDown(object sender, KeyEventArgs e)
        {
            // Marking the event handled stops it bubbling further, so ancestors such as the
            // hosting window don't act on keys while this view is shown.
            e.Handled = true;
        }

        #endregion
    }
}
