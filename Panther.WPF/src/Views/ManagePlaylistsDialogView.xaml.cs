using System.Windows;
using System.Windows.Controls;
using MvvmCross.Platforms.Wpf.Views;
using Panther.Core.Model.Playlists;
using Panther.Core.ViewModels.Dialogs.Playlists;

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

        /// <summary>
        /// The entries selected in the play queue are the ones its Edit and Remove act on.
        /// </summary>
        private void PlayQueue_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var selectedItems = ((ActiveQueueViewModel)PlayQueue.DataContext).SelectedItems;
            foreach (IActiveQueueItem item in e.RemovedItems)
            {
                selectedItems.Remove(item);
            }
            foreach (IActiveQueueItem item in e.AddedItems)
            {
                selectedItems.Add(item);
            }
        }
    }
}
