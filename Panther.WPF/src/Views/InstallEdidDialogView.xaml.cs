/*
 * Keeps the EDID install dialog in control of the keyboard. When the page loads, focus moves to
 * FocusControl. Every key press reaching the page is marked handled so it goes no further. The
 * handlers are attached in the constructor and all three are removed together on unload.
 */
using System.Windows;
using System.Windows.Input;
using MvvmCross.Platforms.Wpf.Views;

namespace Panther.WPF.Views
{
    /// <summary>
    /// Interaction logic for InstallEdidDialogView.xaml
    /// </summary>
    public partial class InstallEdidDialogView : BasePageView
    {
        public InstallEdidDialogView()
        {
            InitializeComponent();

            this.KeyDown += ProgressDialogView_KeyDown;
            this.Loaded +=ProgressDialogView_Loaded;
            this.Unloaded += ProgressDialogView_Unloaded;
        }

        /// <summary>
        /// Detaching all handlers, this one included, means a reload of the same instance no longer
        /// refocuses or swallows keys.
        /// </summary>
        private void ProgressDialogView_Unloaded(object sender, RoutedEventArgs e)
        {
            this.KeyDown -= ProgressDialogView_KeyDown;
            this.Loaded -=ProgressDialogView_Loaded;
            this.Unloaded -= ProgressDialogView_Unloaded;
        }

        private void ProgressDialogView_Loaded(object sender, RoutedEventArgs e)
        {
            FocusControl.Focus();
        }

        private void ProgressDialogView_KeyDown(object sender, KeyEventArgs e)
        {
            // A handled KeyDown stops bubbling, so parent elements such as the hosting window
            // never act on keys pressed inside this dialog.
            e.Handled = true;
        }
    }
}
