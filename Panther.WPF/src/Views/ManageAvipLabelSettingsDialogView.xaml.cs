/*
 * Lets the AVIP label settings dialog commit a text box edit with the Return key by pushing the
 * text to its binding source on key up.
 */
using System.Windows.Controls;
using System.Windows.Input;
using MvvmCross.Platforms.Wpf.Views;

namespace Panther.WPF.Views
{
    /// <summary>
    /// Interaction logic for ManageAvipLabelSettingsDialogView.xaml
    /// </summary>
    public partial class ManageAvipLabelSettingsDialogView : BasePageView
    {
        public ManageAvipLabelSettingsDialogView()
        {
            InitializeComponent();
        }

        private void TextBox_KeyUp( object sender, KeyEventArgs e )
        {
            // UpdateSource writes the text to the bound property at once, without waiting for the
            // binding's own update trigger. The null checks skip senders that are not text boxes
            // and text boxes with no Text binding.
            if( e.Key == Key.Return )
            {
                ( sender as TextBox )?.GetBindingExpression( TextBox.TextProperty )?.UpdateSource();
            }
        }
    }
}
