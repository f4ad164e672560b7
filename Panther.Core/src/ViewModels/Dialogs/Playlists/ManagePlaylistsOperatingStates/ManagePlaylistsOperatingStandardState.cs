/*
 * Settings for the standard operating mode. The active queue accepts drags of file and IP stream
 * items, playlist details are shown, all file types are listed and the channel's own resolutions
 * are offered.
 */
using Panther.Core.Model.Playlists;
using Panther.Core.Model.Playlists.MediaBrowser;
using Panther.Core.ViewModels.Dialogs.Playlists.MediaBrowser.MediaItemViewModels;

namespace Panther.Core.ViewModels.Dialogs.Playlists.ManagePlaylistsOperatingStates
{
    public class ManagePlaylistsOperatingStandardState : ManagePlaylistsOperatingStateBase
    { 
		public ManagePlaylistsOperatingStandardState(ManagePlaylistsOperatingContext context) : base(context)
		{
			ActiveQueueDragSupportedItemTypes.Add(typeof(ActiveQueueItemFile));
			ActiveQueueDragSupportedItemTypes.Add(typeof(ActiveQueueItemIPStream));
			ShowPlaylistDetails = true;
			ShowSyncGroupDetails = false;
			// The title names the channel by its alias and its full name.
			DialogTitle = $"Manage Media Player for {ManagePlaylistsOperatingContext.ViewModel.Channel.Alias} ({ManagePlaylistsOperatingContext.ViewModel.Channel.FullName})";
			AllItemTypes = ItemTypes.AllFiles;
			Resolutions = ManagePlaylistsOperatingContext.ViewModel.Channel.Resolutions;
		}

		public override ManagePlaylistsOperatingState ManagePlaylistsOperatingState => ManagePlaylistsOperatingState.Standard;
	}

}
