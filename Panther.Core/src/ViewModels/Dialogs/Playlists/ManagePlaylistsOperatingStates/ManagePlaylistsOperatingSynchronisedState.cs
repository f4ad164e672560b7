/*
 * Settings for the synchronised 1x8 mode. The active queue works with sync groups, drops of
 * ordinary browser items are refused, the sync group editor is shown, USB drags and AVIP labels
 * are off, and only video files are listed. The offered resolutions are the configured ones whose
 * names appear in a fixed list of 3840x2160 formats.
 */
using Panther.Core.Model.Playlists;
using Panther.Core.Model.Playlists.MediaBrowser;
using Panther.Core.ViewModels.Dialogs.Playlists.MediaBrowser.MediaItemViewModels;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Panther.Core.ViewModels.Dialogs.Playlists.ManagePlaylistsOperatingStates
{
	public class ManagePlaylistsOperatingSynchronisedState : ManagePlaylistsOperatingStateBase
    { 
        List<string> _validResolutions = new List<string>();

        public ManagePlaylistsOperatingSynchronisedState(ManagePlaylistsOperatingContext context) : base(context)
		{
			// Fills the allowed-name list that the Resolutions filter below reads.
			CreateSupportedResolutionList();
			ActiveQueueDragSupportedItemTypes.Add(typeof(ActiveQueueItemSyncGroup));
            // These browser item types are refused as drops on the active queue in this mode.
            ActiveQueueDropUnSupportedItemTypes.Add(typeof(Encoder100MediaBrowserItemViewModel));
            ActiveQueueDropUnSupportedItemTypes.Add(typeof(EztvChannelMediaBrowserItemViewModel));
            ActiveQueueDropUnSupportedItemTypes.Add(typeof(FolderMediaBrowserItemViewModel));
            ActiveQueueDropUnSupportedItemTypes.Add(typeof(ImageMediaBrowserItemViewModel));
            ActiveQueueDropUnSupportedItemTypes.Add(typeof(IPStreamMediaBrowserItemViewModel));
            ActiveQueueDropUnSupportedItemTypes.Add(typeof(UnknownMediaBrowserItemViewModel));
            ActiveQueueDropUnSupportedItemTypes.Add(typeof(VideoMediaBrowserItemViewModel));
            ShowPlaylistDetails = false;
			ShowSyncGroupDetails = true;
			CanDragFromUSBMediaProvider = false;
			IsSyncGroupEditorVisible = true;
			CanShowAvipLabels = false;

			DialogTitle = "Manage Media Player for synchronized playback (" + ManagePlaylistsOperatingContext.ViewModel.Channel.Card.FullName + ")";
			AllItemTypes = ItemTypes.VideoFile;
			// Where is deferred, so the configuration's list is filtered again each time
			// Resolutions is enumerated, and later changes to that list show up.
			Resolutions = ManagePlaylistsOperatingContext.ViewModel.ConfigurationService.Configuration.Resources.Resolutions.Where(r=> IsSupportedResolution(r));
		}

		private bool IsSupportedResolution(Model.Resolution resolution)
		{
			// Exact, case-sensitive name match: a resolution named "3840x2160p25" is offered,
			// while any name not in the list is left out.
			return _validResolutions.Contains(resolution.Name);
		}

		private void CreateSupportedResolutionList()
		{
			_validResolutions.Add("3840x2160p23.98");
			_validResolutions.Add("3840x2160p24");
			_validResolutions.Add("3840x2160p25");
			_validResolutions.Add("3840x2160p29.97");
			_validResolutions.Add("3840x2160p30");
		}

		public override ManagePlaylistsOperatingState ManagePlaylistsOperatingState => ManagePlaylistsOperatingState.Synchronised;
	}

}
