using System.Windows;
using MvvmCross.Platforms.Wpf.Views;

namespace Panther.WPF.Views
{
    /// <summary>
    /// Interaction logic for ManagePlaylistsDialogView.xaml
    /// </summary>
    public partial class ManagePlaylistsDialogView : BasePageView
    {
        public ManagePlaylistsDialogView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Resetting Handled to false lets later handlers along the route still receive this
        /// PreviewDragLeave.
        /// </summary>
        private void PlayQueue_PART_PreviewDragLeave(object sender, DragEventArgs e)
        {
            //prevent drag leave on tab controls from being handled
            e.Handled = false;
        }
    }
}
