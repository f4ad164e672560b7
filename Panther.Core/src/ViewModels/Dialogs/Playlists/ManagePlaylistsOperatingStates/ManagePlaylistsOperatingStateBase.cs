/*
 * Holds the settings an operating state exposes to the manage-playlists dialog. Subclasses fill
 * them in their constructors and the context forwards them. Unless a subclass changes them, both
 * type lists start empty, the USB drag and AVIP label flags start true, and the remaining values
 * start false or null.
 */
using Panther.Core.Contexts;
using Panther.Core.Model;
using Panther.Core.Model.Playlists.MediaBrowser;
using System;
using System.Collections.Generic;

namespace Panther.Core.ViewModels.Dialogs.Playlists.ManagePlaylistsOperatingStates
{
    public abstract class ManagePlaylistsOperatingStateBase : StateBase
    {
        public ManagePlaylistsOperatingStateBase(ManagePlaylistsOperatingContext context)
        {
            ManagePlaylistsOperatingContext = context;
        }

        /// <summary>
        /// Getter-only and virtual: unless a subclass overrides it, it returns the enum's default
        /// value.
        /// </summary>
        public virtual ManagePlaylistsOperatingState ManagePlaylistsOperatingState { get; }

        public List<Type> ActiveQueueDragSupportedItemTypes { get; protected set; } = new List<Type>();
        public List<Type> ActiveQueueDropUnSupportedItemTypes { get; protected set; } = new List<Type>();
        public bool CanDragFromUSBMediaProvider { get; protected set; } = true;
		public bool CanShowAvipLabels { get; protected set; } = true;

		public ManagePlaylistsOperatingContext ManagePlaylistsOperatingContext { get; protected set; }
        public bool ShowPlaylistDetails { get; protected set; }
		public bool ShowSyncGroupDetails { get; protected set; }
        public string DialogTitle { get; protected set; }
        public ItemTypes AllItemTypes { get; protected set; }
        public IEnumerable<Resolution> Resolutions { get; protected set; }
        public bool IsSyncGroupEditorVisible { get; protected set; }
    }
}
