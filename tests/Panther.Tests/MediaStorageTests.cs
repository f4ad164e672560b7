using Device;
using Panther.Core.Model;
using Panther.Core.Model.DragAndDrop;
using Panther.Core.Model.Playlists;
using Panther.Core.Providers;
using Panther.Core.ViewModels.Dialogs;
using Panther.Core.ViewModels.Dialogs.Mediabrowser.MediaProviderViewModels;
using Panther.Core.ViewModels.Dialogs.Playlists.MediaBrowser.MediaItemViewModels;
using Xunit;
using static Panther.Tests.TestProgram;

namespace Panther.Tests
{
    /// <summary>
    /// The media browser of the manage-playlists dialog (ManagePlaylistsDialogViewModel) for the internal drive, the USB
    /// drive and the sync groups of the media card (stand-in unit, media card in slot 3, its drives folders of the unit's
    /// storage), joined as the core App and the launcher's vendor join it; the user is the test double.
    /// </summary>
    [Collection("Mvx.IoCProvider")]
    public class MediaStorageTests : DeviceTestBase, IAsyncLifetime
    {
        private ManagePlaylistsDialogViewModel _dialog;

        public MediaStorageTests() : base(new UnitOptions { MediaSlot = 3 })
        {
        }

        private string Internal => Files.MediaStorage.DrivePath("Local");

        private string Usb => Files.MediaStorage.DrivePath("USB");

        async Task IAsyncLifetime.DisposeAsync()
        {
            _dialog?.NavigatingFrom();
            await base.DisposeAsync();
        }

        /// <summary>
        /// Internal storage: a clip and a text file put on the internal drive are listed; a new folder is made, the clip
        /// renamed, and the folder deleted.
        /// </summary>
        [Fact]
        public async Task InternalStorage_NewFolderRenameAndDelete()
        {
            File.WriteAllBytes(Path.Combine(Internal, "clip.mp4"), new byte[100]);
            File.WriteAllText(Path.Combine(Internal, "notes.txt"), "Welcome");
            var drive = await ShowAsync<InternalStorageMediaProviderViewModel>();
            await Until(() => drive.Items.Count == 2);
            Assert.Single(drive.Items.OfType<TextMediaBrowserItemViewModel>());

            User.OnDialog = d => ((FileSystemItemDialogViewModel)d).Name = "Lobby";
            await drive.NewFolderAsync().WaitAsync(Patience);
            await Until(() => drive.Items.Count == 3);
            Assert.True(Directory.Exists(Path.Combine(Internal, "Lobby")));

            var clip = drive.Items.OfType<VideoMediaBrowserItemViewModel>().Single();
            User.OnDialog = d => ((FileSystemItemDialogViewModel)d).Name = "intro";
            clip.RenameItem();
            await Until(() => File.Exists(Path.Combine(Internal, "intro.mp4")) && drive.Items.Any(i => i.Item.Name == "intro.mp4"));

            var folder = Assert.IsType<FolderMediaBrowserItemViewModel>(drive.Items.First());
            folder.DeleteItem();
            await Until(() => !Directory.Exists(Path.Combine(Internal, "Lobby")) && drive.Items.Count == 2);
            Assert.Equal(new[] { "intro.mp4", "notes.txt" }, Directory.GetFiles(Internal).Select(Path.GetFileName).Order());
        }

        /// <summary>
        /// USB: a stick plugged in while the USB drive is shown is listed; a clip on it is copied to the internal
        /// drive, whose free space the program reads again.
        /// </summary>
        [Fact]
        public async Task Usb_PluggedInAndCopyToInternal()
        {
            var usb = await ShowAsync<USBMediaProviderViewModel>();
            var drive = _dialog.MediaBrowser.ProvidersViewModels.OfType<InternalStorageMediaProviderViewModel>().Single();
            Assert.False(usb.HasStorage);
            var stick = Directory.CreateDirectory(Path.Combine(Folder, "stick")).FullName;
            File.WriteAllBytes(Path.Combine(stick, "clip.mp4"), new byte[100]);
            Directory.Move(stick, Usb);
            await Until(() => usb.HasStorage && usb.Items.Count == 1);

            ((VideoMediaBrowserItemViewModel)usb.Items.Single()).CopyToInternal();

            await Until(() => drive.Free == MediaStorage.InternalSize - 100);
            Assert.Equal(100, new FileInfo(Path.Combine(Internal, "clip.mp4")).Length);
            Assert.True(File.Exists(Path.Combine(Usb, "clip.mp4")));
        }

        /// <summary>
        /// USB: the internal drive's items (three clips, a folder) are replaced by those of the stick.
        /// </summary>
        [Fact]
        public async Task Usb_ReplaceAllItemsOnInternal()
        {
            Directory.CreateDirectory(Path.Combine(Usb, "show"));
            File.WriteAllBytes(Path.Combine(Usb, "show", "clip.mp4"), new byte[100]);
            File.WriteAllBytes(Path.Combine(Usb, "logo.png"), new byte[10]);
            Directory.CreateDirectory(Path.Combine(Internal, "old"));
            foreach (var name in new[] { "a.mp4", "b.mp4", "c.mp4" })
            {
                File.WriteAllBytes(Path.Combine(Internal, name), new byte[10]);
            }

            var usb = await ShowAsync<USBMediaProviderViewModel>();
            await Until(() => usb.Items.Count == 2);
            User.OnDialog = d => ((ReplaceAllItemsDialogViewModel)d).HasConfirmed = true;

            usb.ReplaceAllItemsOnInternal();

            const string title = "Replace all items on the internal drive";
            // Asked, then told it is done.
            await Until(() => User.DialogTitles.Count(t => t == title) == 2);
            Assert.Equal(new[] { "logo.png", "show/clip.mp4" }, Directory.GetFiles(Internal, "*", SearchOption.AllDirectories).Select(f => Path.GetRelativePath(Internal, f)).Order());
        }

        /// <summary>
        /// Sync groups (the card in Sync_1x8 mode; one group on the drive): a group is added, a clip of the internal
        /// drive dragged onto it while the drive is browsed, and the group deleted.
        /// </summary>
        [Fact]
        public async Task SyncGroup_AddAddItemAndDelete()
        {
            lock (Unit.Lock)
            {
                Unit.State.Find("Slot3").Set("OperatingMode", "Sync_1x8");
            }

            File.WriteAllBytes(Path.Combine(Internal, "lobby clip.mp4"), new byte[100]);
            File.WriteAllText(Path.Combine(Internal, "Foyer.sfg"), "");
            var groups = await ShowAsync<SyncGroupMediaProviderViewModel>();
            await Until(() => groups.Items.Count == 1);
            Assert.True(groups.CanExecuteAddSyncGroup);
            User.OnDialog = d => ((AddEditSyncGroupDialogViewModel)d).Name = "Lobby";
            await groups.AddSyncGroup();
            var group = groups.SelectedItem;
            Assert.Equal("Lobby.sfg", group.Item.Name);
            Assert.True(File.Exists(Path.Combine(Internal, "Lobby.sfg")));

            var drive = _dialog.MediaBrowser.ProvidersViewModels.OfType<InternalStorageMediaProviderViewModel>().Single();
            _dialog.MediaBrowser.SelectedItem = drive;
            await Until(() => drive.Items.Count == 1);
            group.PreviewDropCommand.Execute(new ActiveQueueDropContext { ActiveQueueItem = (IPlaylistDroppableItem)drive.Items.Single(), InsertIndex = 0, PlaylistItemDragBehviour = PlaylistItemDragBehviour.Insert });
            await Until(() => group.Item.Items.Count == 1);
            Assert.Equal(("lobby clip.mp4", "lobby clip.mp4"), (group.Item.Items[0].Name, group.Item.Items[0].Path));
            Assert.StartsWith("8,\"lobby clip.mp4\",\"lobby clip.mp4\"", File.ReadAllText(Path.Combine(Internal, "Lobby.sfg")));

            _dialog.MediaBrowser.SelectedItem = groups;
            await group.SyncGroupRemove();
            await Until(() => !File.Exists(Path.Combine(Internal, "Lobby.sfg")) && groups.Items.Count == 1);
            Assert.Equal("Foyer.sfg", groups.Items.Single().Item.Name);
        }

        /// <summary>
        /// A folder name the internal drive already has: the unit answers the new folder with result 11, the program
        /// shows its message and asks for the name again; another name is made.
        /// </summary>
        [Fact]
        public async Task NewFolder_NameTaken_ShowsTheMessageAndAsksAgain()
        {
            Directory.CreateDirectory(Path.Combine(Internal, "Lobby"));
            var drive = await ShowAsync<InternalStorageMediaProviderViewModel>();
            var names = new Queue<string>(new[] { "Lobby", "Foyer" });
            User.OnDialog = d => ((FileSystemItemDialogViewModel)d).Name = names.Dequeue();

            await drive.NewFolderAsync().WaitAsync(Patience);

            Assert.Equal(new[] { "New Folder", "New Folder", "New Folder" }, User.DialogTitles);
            await Until(() => drive.Items.Count == 2);
            Assert.Equal(new[] { "Foyer", "Lobby" }, Directory.GetDirectories(Internal).Select(Path.GetFileName).Order());
        }

        #region Helpers

        /// <summary>
        /// Logs in, reads the unit, opens the manage-playlists dialog of the media card's first player and shows the
        /// media provider of the type given, as picking it in the dialog's list does.
        /// </summary>
        private async Task<T> ShowAsync<T>() where T : class, IMediaProviderViewModel
        {
            await ConnectAndReadAsync();
            var configuration = Configurations.Configuration;
            var channel = (Media4KInputConnector)configuration.Slots.Single(s => s.Number == 3).Card.GetConnectors().First();
            _dialog = ObjectCreator.CreateAndStart<ManagePlaylistsDialogViewModel>(new { channel });
            var provider = _dialog.MediaBrowser.ProvidersViewModels.OfType<T>().Single();
            _dialog.MediaBrowser.SelectedItem = provider;
            return provider;
        }

        #endregion
    }
}
