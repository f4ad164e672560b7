/*
 * View model for one sync group in the media browser. It shows the group's items, accepts drops of
 * active queue items to insert or reorder them on the device, and publishes messages for the edit,
 * remove and show-details commands. Edits go through the device context's current state;
 * afterwards the local items are cleared and reloaded from the device so the list matches it.
 * Drag-start messages decide whether drop targets are shown. OnCreate and OnDisposeManaged pair
 * up: the first attaches the subscription and the collection handler, the second removes both.
 */
using Panther.Core.Model.DragAndDrop;
using MvvmCross;
using MvvmCross.Commands;
using Panther.Core.Model.Playlists;
using Panther.Core.Model.Playlists.MediaBrowser;
using MvvmCross.Plugin.Messenger;
using Panther.Core.ViewModels.Dialogs.Mediabrowser.MediaProviderViewModels;
using Panther.Core.Providers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Panther.Core.MVVM;

namespace Panther.Core.ViewModels.Dialogs.Playlists.MediaBrowser.MediaItemViewModels
{
	public class SyncGroupMediaBrowserItemViewModel : MediaBrowserItemViewModelBase<SynchronisedGroupItem>, ISupportsDragDrop
	{
		/// <summary>
		/// Upper bound used by CanInsertItems and AddActiveQueueItemToSyncGroup. Its setter is
		/// protected, so a subclass can change it.
		/// </summary>
		public int MaxSyncGroupItemsCount { get; protected set; } = 8;
		public List<Type> DropUnSupportedItemTypes { get; set; } = new List<Type>();
        public List<Type> DragSupportedItemTypes { get; set; } = new List<Type>();

        public SyncGroupMediaBrowserItemViewModel()
		{
			// Playlists, other sync groups and the sync group provider cannot be dropped on a
			// group.
			DropUnSupportedItemTypes.Add(typeof(PlaylistMediaBrowserItemViewModel));
			DropUnSupportedItemTypes.Add(typeof(SyncGroupMediaBrowserItemViewModel));
			DropUnSupportedItemTypes.Add(typeof(SyncGroupMediaProviderViewModel));

            DragSupportedItemTypes.Add(typeof(ActiveQueueItemFile));
        }

        MvxSubscriptionToken? _isDragStartedChangedMessageToken;
		
        protected override void OnCreate()
        {
            base.OnCreate();

            // The token is kept in a field so the subscription stays alive for this view model and
            // can be removed on dispose.
            _isDragStartedChangedMessageToken = Messenger.Subscribe<DragStartedChangedMessage>(OnDragStartedChanged);
			Item.Items.CollectionChanged += Items_CollectionChanged;
			// CanInsertItems depends on Item.Items, so bindings are told to read it again once the
			// handler is attached.
			RaisePropertyChanged(nameof(CanInsertItems));

        }

		private void Items_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
			// Any change the item list reports sets the flag; nothing in this class clears it.
			HasUnsavedChanges = true;
        }

        protected override void OnDisposeManaged()
        {
            Messenger?.UnsubscribeGuarded(ref _isDragStartedChangedMessageToken);
			Item.Items.CollectionChanged -= Items_CollectionChanged;
            base.OnDisposeManaged();
        }

        void OnDragStartedChanged(DragStartedChangedMessage obj)
        {
            // Targets appear only while a drag is running, the message sender's type is not
            // refused, and the group still has room. A message saying the drag has ended hides
            // them.
            ShowDropTagets = obj.IsDragStarted && CanSupportDrop(obj.Sender.GetType()) && CanInsertItems;
        }

        IActiveQueueItem? _selectedItem;
        public IActiveQueueItem? SelectedItem
        {
            get { return _selectedItem; }
            // Raises every property, not just SelectedItem, so anything that depends on the
            // selection refreshes.
            set { _selectedItem = value; RaiseAllPropertiesChanged(); }
        }

        bool _showDropTagets = false;
        public bool ShowDropTagets
        {
            get { return _showDropTagets; }
            set { _showDropTagets = value; RaisePropertyChanged(nameof(ShowDropTagets)); }
        }

        public bool CanSupportDrop(Type dropItemType)
        {
            return !DropUnSupportedItemTypes.Contains(dropItemType);
        }

        public bool HasUnsavedChanges
        {
            get => Item.HasUnsavedChanges;
            private set => Item.HasUnsavedChanges = value;
        }

		/// <summary>
		/// With the default limit of 8, a group holding 8 items still reports true and one holding
		/// 9 reports false.
		/// </summary>
		public bool CanInsertItems => Item.Items.Count <= MaxSyncGroupItemsCount;
		public bool CanMoveItems => true;

        public async Task UpdateSynchGroupItems(bool forceUpdate = false)
		{
			// forceUpdate empties the local copy so the device is asked again. Without it, cached
			// items are kept and only an empty group is loaded.
			if(forceUpdate)
            {
				Item.Clear();
			}
			if (Item.IsSyncGroupItemsEmpty)
			{
				// Items come from the device context's current state, keyed by the group's card
				// and editable name.
				var items = await DeviceManagerService.DeviceContext.State.SyncGroupGetItemsAsync(Item.Card, Item.EditableName);
				foreach (var activeQueueItem in items)
				{
					Item.Items.Add(activeQueueItem);
				}
			}
			RaiseAllPropertiesChanged();
		}

		protected async void OnPreviewDrop(object dropItem)
		{ 
            // Only drops that carry an active queue item are handled; anything else is ignored.
            if (dropItem is ActiveQueueDropContext activeQueueDropContext && activeQueueDropContext.ActiveQueueItem != null)
			{
                if (DropUnSupportedItemTypes.Contains(activeQueueDropContext.ActiveQueueItem.GetType()))
                {
                    return;
                }

                // Converts the dropped item. A null result ends the drop without any device call
                // or reload.
                var activeQueueItem = ActiveQueueItemBase.FromIPlaylistDroppable(activeQueueDropContext.ActiveQueueItem);

                if (activeQueueItem == null)
                {
                    return;
                }

                switch (activeQueueDropContext.PlaylistItemDragBehviour)
                {
                    case PlaylistItemDragBehviour.Insert:
                        {
                            UsageReporting.ReportUsage("SyncGroupMediaBrowserItemViewModel_Drop_Insert",
                                $"{Item.Name} \"{activeQueueItem.Path}\" {activeQueueDropContext.InsertIndex}");

                            // The target position is one past the drop index: a drop at
                            // InsertIndex 2 writes to position 3.
                            var bottomIndex = activeQueueDropContext.InsertIndex + 1;
                            await AddActiveQueueItemToSyncGroup(activeQueueItem, bottomIndex);
                        }
                        break;

                    case PlaylistItemDragBehviour.Move:
                        {
                            var bottomIndex = activeQueueDropContext.InsertIndex + 1;
                            UsageReporting.ReportUsage("SyncGroupMediaBrowserItemViewModel_Drop_Move",
                                $"{Item.Name} \"{activeQueueItem.Path}\" {activeQueueItem.Index} {bottomIndex}");

							// Swaps the dragged item's current index with the target position on
							// the device instead of inserting a new item.
							await DeviceManagerService.DeviceContext.State.SyncGroupSwapItemsAsync(Item.Card,
								Item.EditableName, activeQueueItem.Index, bottomIndex);
						}
                        break;
                }
                // Reloads from the device after both insert and move, so the shown order is the
                // device's order.
                await UpdateSynchGroupItems(true);
            }
		}

        private async Task AddActiveQueueItemToSyncGroup(IActiveQueueItem activeQueueItem, int index)
        {
            // Above the limit nothing is sent to the device.
            if (Item.Items.Count > MaxSyncGroupItemsCount)
            {
                return;
            }
            // The item's own Index is set to the target before it replaces whatever sits at that
            // position.
            activeQueueItem.Index = index;
			await DeviceManagerService.DeviceContext.State.SyncGroupReplaceItemAtAsync(Item.Card,
	                Item.EditableName, activeQueueItem, index);
		}

		private MvxCommand<object>? _PreviewDropCommand;
		public System.Windows.Input.ICommand? PreviewDropCommand
        {
            // Created on first read. Assigning anything that is not an MvxCommand<object> stores
            // null, and the next read creates the default command again.
            get => _PreviewDropCommand ??= new MvxCommand<object>(OnPreviewDrop);
            set { _PreviewDropCommand = value as MvxCommand<object>; RaisePropertyChanged(nameof(PreviewDropCommand)); }
        }

        // Do not remove - used for the WCCommand's
        [WCCommand("SyncGroupEdit")]
		public async Task SyncGroupEdit()
        {
            try
            {
                UsageReporting.ReportUsage("SyncGroupMediaBrowserItemViewModel_SyncGroupEdit", $"{Item.Name}");
                // Hands the group to whoever handles SyncGroupEditMessage. A failure is logged
                // with the group name rather than thrown.
                Messenger.Publish(new SyncGroupEditMessage(this, Item));
            }
            catch (Exception ex)
            {
                MvxOldLog.TaggedError("IPS", $" {this}.SyncGroupEdit: {Item.Name} {ex.Message}");
            }
        }

        // Do not remove - used for the WCCommand's
        [WCCommand("SyncGroupRemove")]
		public async Task SyncGroupRemove()
        {
            try
            {
                UsageReporting.ReportUsage("SyncGroupMediaBrowserItemViewModel_SyncGroupRemove", $"{Item.Name}");
                // Removal itself is left to the handler of SyncGroupRemoveMessage; this method
                // only reports usage and publishes.
                Messenger.Publish(new SyncGroupRemoveMessage(this, Item));
            }
            catch (Exception ex)
            {
                MvxOldLog.TaggedError("IPS", $" {this}.SyncGroupRemove: {Item.Name} {ex.Message}");
            }
        }

        // Do not remove - used for the WCCommand's
        [WCCommand("SyncGroupShowDetails")]
        public void SyncGroupShowDetails()
        {
            UsageReporting.ReportUsage("SyncGroupMediaBrowserItemViewModel_SyncGroupShowDetails", $"{Item.Name}");
            // Unlike edit and remove, this message carries only this view model as its sender, not
            // the group.
            Messenger.Publish(new SyncGroupShowDetailsMessage(this));
        }

        // Do not remove - used for the WCCommand's
        [WCCommand("SyncGroupEditSelectedItem")]
		public async Task SyncGroupEditSelectedItem()
        {

        }

        // Do not remove - used for the WCCommand's
        [WCCommand("SyncGroupRemoveItem")]
		public async Task SyncGroupRemoveItem()
        {
            // Usage is reported even when nothing is selected. The device removal and the reload
            // run only when an item is selected.
            UsageReporting.ReportUsage("SyncGroupMediaBrowserItemViewModel_SyncGroupRemoveItem", $"{SelectedItem?.Name}");
            if (SelectedItem != null)
            {
                await DeviceManagerService.DeviceContext.State.SyncGroupRemoveItemAtAsync(Item.Card,
	                    Item.EditableName, SelectedItem.Index);
			    await UpdateSynchGroupItems(true);
			}
        }
    }
}
