/*
 * Code-behind that builds its XAML content and, once on first load, focuses the Name_PART text box
 * with the caret after its existing text.
 */
using Panther.Core.ViewModels.Dialogs;
using System.Windows;

namespace Panther.WPF.Views
{
    /// <summary>
    /// Interaction logic for SaveQueueAsPlaylistDialogView.xaml
    /// </summary>
    public partial class SaveQueueAsPlaylistDialogView : BasePageView
    {
        #region Construction

        public SaveQueueAsPlaylistDialogView()
        {
            InitializeComponent();
            Loaded += View_Loaded;
        }

        private void View_Loaded(object sender, RoutedEventArgs e)
        {
            // Detached first so a later reload doesn't rerun the focus and caret placement.
            Loaded -= View_Loaded;
            Name_PART.Focus();
            // Caret goes after the last character without selecting anything; for text of length
            // 5, SelectionStart becomes 5.
            Name_PART.SelectionStart = Name_PART.Text.Length;
        }             

        #endregion
    }
}
