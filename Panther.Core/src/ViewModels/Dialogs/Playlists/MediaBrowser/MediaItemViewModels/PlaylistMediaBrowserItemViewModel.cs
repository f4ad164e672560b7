/*
 * Shows one device playlist in the media browser and keeps it in step with the device. Each change
 * (a dropped insert or move, an encoder add, an item edit or removal, a clear) goes to the device
 * state first. UpdatePlaylistItems then reads the device's list back, diffs it into the local
 * items and marks the playlist unsaved. Create must set Item before OnCreate subscribes to drag
 * messages and to the inner playlist's PropertyChanged, and OnDisposeManaged detaches both.
 * MaxPlayListItemsCount limits insertion and also decides whether drop targets are shown.
 */
using Panther.Core.Model.DragAndDrop;
using System.ComponentModel;
using System.Windows.Input;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Model;
using Panther.Core.Model.Playlists;
using Panther.Core.Model.Playlists.MediaBrowser;
using Panther.Core.Providers;
using Panther.Core.Resources;
using Panther.Core.ViewModels.Dialogs.Mediabrowser.MediaProviderViewModels;

namespace Panther.Core.ViewModels.Dialogs.Playlists.MediaBrowser.MediaItemViewModels;

public class PlaylistMediaBrowserItemViewModel : MediaBrowserItemViewModelBase<PlaylistItem>, ISupportsDragDrop
{
	#region Private Fields

	private MvxSubscriptionToken _isDragStartedChangedMessageToken;
	private IActiveQueueItem _selectedItem;
	private bool _showDropTagets;
	private MvxCommand<object> _PreviewDropCommand;

	#endregion

	#region Properties

	/// <summary>
	/// Upper limit on playlist entries: at 20 items CanInsertItems turns false, and
	/// AddActiveQueueItemToPlaylist returns without calling the device.
	/// </summary>
	public int MaxPlayListItemsCount { get; protected set; } = 20;

	public List<Type> DropUnSupportedItemTypes { get; set; } = new List<Type>();

	public List<Type> DragSupportedItemTypes { get; set; } = new List<Type>();

	#endregion

	#region Constructors and Destructor

	/// <summary>
	/// Drops from another playlist view model are refused, so OnDragStartedChanged hides drop
	/// targets when such a view model started the drag. DragSupportedItemTypes lists the three
	/// queue item kinds.
	/// </summary>
	public PlaylistMediaBrowserItemViewModel()
	{
		DropUnSupportedItemTypes.Add(typeof(PlaylistMediaBrowserItemViewModel));
		DragSupportedItemTypes.Add(typeof(ActiveQueueItemFile));
		DragSupportedItemTypes.Add(typeof(ActiveQueueItemIPStream));
		DragSupportedItemTypes.Add(typeof(ActiveQueueItemSyncGroup));
	}

	#endregion

	#region Private and protected methods

	protected override void OnCreate()
	{
		base.OnCreate();
		_isDragStartedChangedMessageToken = Messenger.Subscribe<DragStartedChangedMessage>(OnDragStartedChanged);

		Item.Item.PropertyChanged += Item_PropertyChanged;

		// In Sync_1x8 mode video items are refused as drops. Only a Media4KInputCard has an
		// operating mode; other card types are left unrestricted.
		if (Item.Channel.Card is Media4KInputCard inputCard && inputCard.OperatingMode == MediaInputCardOperatingMode.Sync_1x8)
			DropUnSupportedItemTypes.Add(typeof(VideoMediaBrowserItemViewModel));

		// CanInsertItems reads Item, which was unset before Create, so bindings are told to read
		// it again.
		this.RaisePropertyChanged(() => CanInsertItems);
	}

	private void Item_PropertyChanged(object sender, PropertyChangedEventArgs e)
	{
		// Any property change on the inner playlist counts as an unsaved edit and re-evaluates
		// whether the save command is enabled.
		HasUnsavedChanges = true;
		this.RaisePropertyChanged(() => CanPlaylistSave);
	}

	protected override void OnDisposeManaged()
	{
		// Releases what OnCreate attached, so a disposed view model no longer reacts to drags or
		// playlist changes.
		Messenger?.UnsubscribeGuarded(ref _isDragStartedChangedMessageToken);
		Item.Item.PropertyChanged -= Item_PropertyChanged;
		base.OnDisposeManaged();
	}

	private void OnDragStartedChanged(DragStartedChangedMessage obj)
	{
		// Example: a drag started by a PlaylistMediaBrowserItemViewModel gives false, because the
		// constructor refuses that type. A drag from any other sender shows targets only while the
		// playlist holds fewer than MaxPlayListItemsCount items.
		ShowDropTagets = obj.IsDragStarted && CanSupportDrop(obj.Sender.GetType()) && CanInsertItems;
	}

	#endregion

	#region Methods

	public async Task AddEncoder100ToPlaylist(Encoder100AddMessage encAddMessage)
	{
		// InsertIndex -1 means append: with 5 items dropIndex becomes 5, which
		// AddActiveQueueItemToPlaylist sends to the device as position 6.
		int dropIndex = encAddMessage.InsertIndex;

		if (encAddMessage.InsertIndex == -1)
			dropIndex = Item.NumberOfPlaylistItems;

		await AddActiveQueueItemToPlaylist(encAddMessage.Item, dropIndex);
		await UpdatePlaylistItems();
	}

	#endregion

	#region IPlaylistDropable implementation
	public bool IsPLaylistItem => true;

	#endregion

	#region Properties

	public IActiveQueueItem SelectedItem
	{
		get { return _selectedItem; }
		set
		{
			_selectedItem = value;
			this.RaiseAllPropertiesChanged();
		}
	}

	public bool ShowDropTagets
	{
		get => _showDropTagets;
		set
		{
			_showDropTagets = value;
			this.RaisePropertyChanged(() => ShowDropTagets);
		}
	}

	#endregion

	#region ISupportsDragDrop implementation

	public bool CanSupportDrop(Type dropItemType)
	{
		// Only the refused list is checked, so any type not on it is accepted, including types
		// missing from DragSupportedItemTypes.
		return !DropUnSupportedItemTypes.Contains(dropItemType);
	}

	#endregion

	#region Properties

	public bool HasUnsavedChanges
	{
		get { return Item.Item.HasUnsavedChanges; }
		private set { Item.Item.HasUnsavedChanges = value; }
	}

	public bool CanInsertItems => Item.Item.Items.Count < MaxPlayListItemsCount;

	public bool CanPlaylistLoad => true;

	public bool CanMoveItems => true;

	public bool CanPlaylistSave => HasUnsavedChanges;

	#endregion

	#region Methods

	public async Task UpdatePlaylistItems()
	{
		var playlist = Item.Item;

		var kitItems = await DeviceManagerService.DeviceContext.State.PlaylistGetItemsAsync(playlist);

		// Two-way diff against the device: local items missing on the device are removed, then
		// device items missing locally are inserted. Device indexes are 1-based, so Index 3 goes
		// to list position 2, capped at the count when empty slots leave gaps.
		foreach (var item in playlist.Items.Except(kitItems).ToList())
		{
			playlist.Items.Remove(item);
		}

		foreach (var item in kitItems.Except(playlist.Items).ToList())
		{
			playlist.Items.Insert(Math.Min(item.Index - 1, playlist.Items.Count), item);
		}

		// This is set after every refresh, even when the diff changed nothing, so the playlist
		// stays unsaved until PlaylistSave clears the flag.
		HasUnsavedChanges = true;
		this.RaiseAllPropertiesChanged();
	}

	/// <summary>
	/// async void because it is the command handler; any failure is caught and logged under the
	/// "IPS" tag.
	/// </summary>
	protected async void OnPreviewDrop(object dropItem)
	{
		try
		{
		// Anything other than an ActiveQueueDropContext that carries a queue item is ignored.
		if (dropItem is ActiveQueueDropContext dropContext)
		{
			if (dropContext.ActiveQueueItem != null)
			{
				// Refused types stop here, before conversion, and a null from
				// FromIPlaylistDroppable also ends the drop without a device call.
				if (DropUnSupportedItemTypes.Contains(dropContext.ActiveQueueItem.GetType()))
				{
					return;
				}

				var newItem = ActiveQueueItemBase.FromIPlaylistDroppable(dropContext.ActiveQueueItem);

				if (newItem == null)
				{
					return;
				}

				switch (dropContext.PlaylistItemDragBehviour)
				{
					case PlaylistItemDragBehviour.Insert:
						UsageReporting.ReportUsage("PlaylistMediaBrowser_Drop_Insert",
							$"{Item.Item.FullName} \"{newItem.Path}\" {dropContext.InsertIndex}");

						// InsertIndex is passed unchanged, and AddActiveQueueItemToPlaylist adds
						// one to get the device's 1-based position.
						await AddActiveQueueItemToPlaylist(newItem, dropContext.InsertIndex);
						break;

					case PlaylistItemDragBehviour.Move:
						int index = dropContext.InsertIndex;

						// Trace: an item at Index 4 dropped at InsertIndex 1 moves to 2, while an
						// item at Index 2 dropped at InsertIndex 4 keeps 4. Only upward moves are
						// shifted by one.
						if (dropContext.InsertIndex < newItem.Index)
							index = dropContext.InsertIndex + 1;

						UsageReporting.ReportUsage("PlaylistMediaBrowser_Drop_Move",
							$"{Item.Item.FullName} \"{newItem.Path}\" {newItem.Index} {index}");

						await DeviceManagerService.DeviceContext.State.PlaylistMoveItemAsync(Item.Item, newItem.Index, index);
						break;
				}

				// Runs after either branch, and also for any other drag behaviour value, which
				// changes nothing on the device.
				await UpdatePlaylistItems();
			}
		}
		}
		catch (Exception e)
		{
			MvxOldLog.TaggedError("IPS", $" {this}.OnPreviewDrop: {Item.Name} {Item.Slot} {e.Message}");
		}
	}

	private async Task AddActiveQueueItemToPlaylist(IActiveQueueItem activeQueueItem, int index)
	{
		// The check uses the local count, so once 20 items are held the request is skipped
		// silently.
		if (Item.Item.Items.Count >= MaxPlayListItemsCount)
			return;

		// Turns the zero-based index into the device's 1-based one, so 0 becomes 1.
		await DeviceManagerService.DeviceContext.State.PlaylistInsertItemAtAsync(Item.Item, activeQueueItem, index + 1);
	}

	public ICommand PreviewDropCommand
	{
		// Created on first read. The setter keeps only an MvxCommand<object>; any other ICommand
		// leaves the field null, so the next read builds the default command again.
		get => _PreviewDropCommand ?? (_PreviewDropCommand = new MvxCommand<object>(OnPreviewDrop));
		set
		{
			_PreviewDropCommand = value as MvxCommand<object>;
			this.RaisePropertyChanged(() => PreviewDropCommand);
		}
	}

	#endregion

	#region Commands

	[WCCommand]
	public async Task PlaylistEdit()
	{
		try
		{
			UsageReporting.ReportUsage("PlaylistMediaBrowser_PlaylistEdit", $"{Item.Name} {Item.Slot}");
			// The dialog receives the playlist's channel. On an affirmative result the name and
			// resolution are written back, the item is forced to report changes, and
			// PlaylistEditMessage is published.
			var vm = ObjectCreator.CreateAndStart<AddEditPlaylistDialogViewModel>(new { editing = true, channel = Item.Channel });
			vm.Name = Item.Name;
			vm.Resolution = Item.Resolution;

			await InteractionService.ShowContentDialogAsync(vm);

			if (vm.Result == MessageDialogButtons.Affirmative)
			{
				Item.Name = vm.Name;
				Item.Resolution = vm.Resolution;
				Item.ForceHasChanges();

				Messenger.Publish(new PlaylistEditMessage(this, Item));
			}
		}
		catch (Exception e)
		{
			MvxOldLog.TaggedError("IPS", $" {this}.PlaylistEdit: {Item.Name} {Item.Slot} {e.Message}");
		}
	}

	[WCCommand]
	public async Task PlaylistRemove()
	{
		try
		{
			UsageReporting.ReportUsage("PlaylistMediaBrowser_PlaylistRemove", $"{Item.Name} {Item.Slot}");

			var result = await InteractionService.ShowContentDialogAsync(LocalStrings.Playlist_Remove_Warning_Header,
				string.Format(LocalStrings.Playlist_Remove_Warning, Item.Item.Name), MessageDialogOptions.DestructiveAffirmativeAndNegative,
				new DialogSettings { AffirmativeButtonText = "Yes, remove playlist" });

			// Only a message is published here, and the device playlist is not removed by this
			// method.
			if (result == MessageDialogButtons.Affirmative)
			{
				UsageReporting.ReportUsage("PlaylistMediaBrowser_PlaylistRemove_Remove", $"{Item.Name} {Item.Slot}");
				Messenger.Publish(new PlaylistRemoveMessage(this, Item));
			}
			else
			{
				UsageReporting.ReportUsage("PlaylistMediaBrowser_PlaylistRemove_Cancel", $"{Item.Name} {Item.Slot}");
			}
		}
		catch (Exception e)
		{
			MvxOldLog.TaggedError("IPS", $" {this}.PlaylistRemove: {Item.Name} {Item.Slot} {e.Message}");
		}
	}

	[WCCommand]
	public void PlaylistShowDetails()
	{
		UsageReporting.ReportUsage("PlaylistMediaBrowser_ShowDetails", $"{Item.Name} {Item.Slot}");
		Messenger.Publish(new PlaylistShowDetailsMessage(this));
	}

	[WCCommand(nameof(PlaylistLoad), nameof(CanPlaylistLoad))]
	public async Task PlaylistLoad()
	{
		UsageReporting.ReportUsage("PlaylistMediaBrowser_PlaylistLoad", $"{Item.Name} {Item.Slot}");
		await LoadPlaylist();
	}

	[WCCommand(nameof(PlaylistLoadAndPlay), nameof(CanPlaylistLoad))]
	public async Task PlaylistLoadAndPlay()
	{
		UsageReporting.ReportUsage("PlaylistMediaBrowser_PlaylistLoadAndPlay", $"{Item.Name} {Item.Slot}");
		await LoadPlaylist(true);
	}

	/// <summary>
	/// Shared by both load commands: startPlayback is false for PlaylistLoad and true for
	/// PlaylistLoadAndPlay.
	/// </summary>
	private async Task LoadPlaylist(bool startPlayback = false)
	{
		UsageReporting.ReportUsage("PlaylistMediaBrowser_LoadPlaylist", $"{Item.Name} {Item.Slot} {startPlayback}");
		await DeviceManagerService.DeviceContext.State.PlaylistLoadAsync(Item.Item, Item.Channel, startPlayback);
	}

	[WCCommand]
	public async Task PlaylistClearItems()
	{
		UsageReporting.ReportUsage("PlaylistMediaBrowser_PlaylistClearItems", $"{Item.Name} {Item.Slot}");
		// Clears the playlist on the device, then refreshes so the local list empties to match.
		await DeviceManagerService.DeviceContext.State.PlaylistClearItemsAsync(Item.Item);
		await UpdatePlaylistItems();
	}

	[WCCommand(nameof(PlaylistSave), nameof(CanPlaylistSave))]
	public async Task PlaylistSave()
	{
		UsageReporting.ReportUsage("PlaylistMediaBrowser_PlaylistSave", $"{Item.Name} {Item.Slot}");

		// Resources are updated before the playlist is saved. Neither call is caught, so a failure
		// leaves HasUnsavedChanges true.
		await DeviceManagerService.DeviceContext.State.UpdateResourcesPlaylistsAsync();
		await DeviceManagerService.DeviceContext.State.PlaylistSaveAsync(Item.Item);
		HasUnsavedChanges = false;
		this.RaiseAllPropertiesChanged();
	}

	[WCCommand]
	public async Task PlaylistEditSelectedItem()
	{
		UsageReporting.ReportUsage("PlaylistMediaBrowser_PlaylistEditSelectedItem", $"{SelectedItem?.Name} {Item.Slot}");

		if (SelectedItem != null)
		{
			// Edits a shallow copy so that cancelling the dialog leaves SelectedItem unchanged.
			// The dialog view model is disposed when the using block ends.
			var updateItem = SelectedItem.ShallowCopy();

			using (var eivm = ObjectCreator.CreateAndStart<EditQueueItemDialogViewModel>(new { ActiveQueueItem = updateItem }))

				if ((await InteractionService.ShowContentDialogAsync(eivm)) == MessageDialogButtons.Affirmative)
				{
					await DeviceManagerService.DeviceContext.State.PlaylistEditItemAsync(Item.Item, updateItem);
					await UpdatePlaylistItems();
					// The selection is looked up again by Index in the refreshed list, and it
					// becomes null when no item has that index.
					SelectedItem = Item.Item.Items.FirstOrDefault(i => i.Index == updateItem.Index);
				}
		}
	}

	[WCCommand]
	public async Task PlaylistRemoveItem()
	{
		UsageReporting.ReportUsage("PlaylistMediaBrowser_PlaylistRemoveItem", $"{SelectedItem?.Name} {Item.Slot}");

		if (SelectedItem != null)
		{
			// The device removes the entry by the selected item's 1-based Index, and the refresh
			// then drops it from the local list.
			await DeviceManagerService.DeviceContext.State.PlaylistRemoveItemAtAsync(Item.Item, SelectedItem.Index);
			await UpdatePlaylistItems();
		}
	}

	#endregion
}
