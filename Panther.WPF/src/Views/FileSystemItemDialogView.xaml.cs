/*
 * Prepares the name field of the file system item dialog for typing on first load by focusing
 * Name_PART and placing the caret after its text.
 */
using System.Windows;
using MvvmCross.Platforms.Wpf.Views;

namespace Panther.WPF.Views
{
    /// <summary>
    /// Interaction logic for FileSystemItemDialogView.xaml
    /// </summary>
    public partial class FileSystemItemDialogView : BasePageView
    {
        public FileSystemItemDialogView()
        {
            InitializeComponent();
            this.Loaded += View_Loaded;
        }

        private void View_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribed immediately so the focus and caret are set only on the first load.
            this.Loaded -= View_Loaded;
            Name_PART.Focus();
            // For existing text "Playlist", SelectionStart becomes 8, which puts the caret at the
            // end so the user can append.
            Name_PART.SelectionStart = Name_PART.Text.Length;
        }
    }
}
