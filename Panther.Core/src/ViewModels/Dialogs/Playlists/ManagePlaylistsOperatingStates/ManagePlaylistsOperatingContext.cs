/*
 * Picks how the manage-playlists dialog behaves from the channel card's operating mode. The chosen
 * state's settings are exposed as the context's own properties for binding.
 */
using Panther.Core.Contexts;
using Panther.Core.Model;
using Panther.Core.Model.Playlists.MediaBrowser;
using System.Collections.Generic;

namespace Panther.Core.ViewModels.Dialogs.Playlists.ManagePlaylistsOperatingStates
{
    public class ManagePlaylistsOperatingContext : ContextBase<ManagePlaylistsOperatingStateBase> 
    {
        public ManagePlaylistsOperatingState ManagePlaylistsOperatingState => base.State.ManagePlaylistsOperatingState;

        public ManagePlaylistsDialogViewModel ViewModel { get; private set; }

        public ManagePlaylistsOperatingContext()
		{

		}

		public void Create(ManagePlaylistsDialogViewModel viewmodel)
		{
            // Assigned before any state is built, because the state constructors read
            // ViewModel.Channel through this context.
            ViewModel = viewmodel;
            Name = $"Manage playlists operating mode";
			
            // Standard and Sync_1x8 each get their own state. For any other mode no transition
            // runs and State keeps its current value, which is null on a fresh context.
            switch ((ViewModel.Channel.Card as Media4KInputCard).OperatingMode)
            {
                case MediaInputCardOperatingMode.Standard:
                    ChangeStateAsync(new ManagePlaylistsOperatingStandardState(this)).Wait();
                    break;

                case MediaInputCardOperatingMode.Sync_1x8:
                    ChangeStateAsync(new ManagePlaylistsOperatingSynchronisedState(this)).Wait();
                    break;
            }
        }
        /// <summary>
        /// Each of these reads the current state on every get. The State setter raises all
        /// properties, so bindings refresh after a transition.
        /// </summary>
        public List<System.Type> ActiveQueueDragSupportedItemTypes => State.ActiveQueueDragSupportedItemTypes;
        public List<System.Type> ActiveQueueDropUnSupportedItemTypes => State.ActiveQueueDropUnSupportedItemTypes;
        public bool ShowPlaylistDetails => State.ShowPlaylistDetails;
        public bool ShowSyncGroupDetails => State.ShowSyncGroupDetails;
        public ItemTypes AllItemTypes => State.AllItemTypes;
        public string DialogTitle => State.DialogTitle;
        public IEnumerable<Resolution> Resolutions => State.Resolutions;
		public bool IsSyncGroupEditorVisible => State.IsSyncGroupEditorVisible;
		public bool CanDragFromUSBMediaProvider => State.CanDragFromUSBMediaProvider;
    }
}
