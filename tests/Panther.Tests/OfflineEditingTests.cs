using System.Text;
using iTextSharp.text.pdf;
using MvvmCross;
using MvvmCross.Plugin.Messenger;
using Panther.Core;
using Panther.Core.Model;
using Panther.Core.Model.Cards;
using Panther.Core.Model.DragAndDrop;
using Panther.Core.Resources;
using Panther.Core.Services;
using Panther.Core.ViewModels;
using Panther.Core.ViewModels.ConfigurationEditor;
using Panther.Core.ViewModels.Dialogs;
using Xunit;
using static Panther.Tests.TestProgram;

namespace Panther.Tests
{
    /// <summary>
    /// The jobs that need no unit: each driven through the view model the program shows, joined as
    /// the core App, Setup's services and the launcher's vendor join it. The platform's parts are test doubles:
    /// presenter (as MainView places pages), dialogs (the user's answers), application service (settings in memory).
    /// </summary>
    [Collection("Mvx.IoCProvider")]
    public class OfflineEditingTests : IDisposable
    {
        private readonly string _folder = Directory.CreateTempSubdirectory("jobs1").FullName;
        private readonly TestPresenter _presenter = new TestPresenter();
        private readonly TestInteractionService _interaction = new TestInteractionService();

        public OfflineEditingTests()
        {
            Join(_interaction, _presenter, new TestApplicationService());
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        private static IConfigurationService Configurations => Mvx.IoCProvider.Resolve<IConfigurationService>();

        private static IApplicationService Application => Mvx.IoCProvider.Resolve<IApplicationService>();

        /// <summary>
        /// The home page (HomePageViewModel) loads a file saved from a new configuration, keeps it among the
        /// recent files (pin, remove) and opens the configuration editor for a new one; no unit.
        /// </summary>
        [Fact]
        public async Task HomePage_LoadsAFileKeepsItAsRecentAndOpensTheEditorForANewOne()
        {
            var file = await SaveConfigurationAsync("Foyer wall");
            var home = await ShowAsync<HomePageViewModel>();
            _interaction.LoadFileName = file;

            await home.ConfigurationLoad();

            Assert.Equal("Foyer wall", Configurations.Configuration.Name);
            Assert.IsAssignableFrom<IDashboardPageViewModel>(_presenter.Page);
            home = await ShowAsync<HomePageViewModel>();
            var recent = Assert.Single(home.RecentFileViewModels);
            recent.IsPinned = true;
            Assert.True(Application.ApplicationSettings.RecentFiles.Single(r => r.FilePath == file).IsPinned);
            recent.RemoveItem();
            Assert.Empty(home.RecentFiles);

            await home.ConfigurationNew();

            Assert.IsType<ConfigurationEditorPageViewModel>(_presenter.Page);
        }

        /// <summary>
        /// The configuration editor the home page opens (ConfigurationEditorPageViewModel with its VPS10ViewModel and
        /// VPS7ViewModel), no unit.
        /// </summary>
        [Fact]
        public async Task ConfigurationEditor_ChangesCardsCopiesTheCodeExportsCancelsAndAccepts()
        {
            var editor = await OpenConfigurationEditorAsync();
            var vps10 = Assert.IsType<VPS10ViewModel>(editor.Current);
            var slot = vps10.SlotViewModels.Single(s => s.Number == 11);

            slot.Card = slot.SupportedCards.OfType<HDMI4K4InputCard>().Single();
            var codeWithCard = vps10.ProductCode;
            slot.Card = slot.SupportedCards.OfType<NoCard>().Single();
            vps10.CopyProductCodeToClipboard();
            editor.CancelNewConfiguration();

            Assert.NotEqual(codeWithCard, vps10.ProductCode);
            Assert.Equal(vps10.ProductCode, Mvx.IoCProvider.Resolve<ClipboardService>().GetText());
            Assert.IsType<HomePageViewModel>(_presenter.Page);
            editor = await OpenConfigurationEditorAsync();
            var loaded = Assert.IsType<VPS10ViewModel>(editor.Current);
            loaded.ProductCode = codeWithCard;
            Assert.IsType<HDMI4K4InputCard>(loaded.SlotViewModels.Single(s => s.Number == 11).Card);
            var vps7 = Assert.IsType<VPS7ViewModel>(editor.Current = editor.Configurations[1]);
            Assert.False(vps7.HasErrors);
            editor.ConfigurationName = "Side wall";
            _interaction.SaveFileName = Path.Combine(_folder, "vps7.pdf");
            await vps7.ExportNewConfiguration(BlankPng, BlankPng);
            var pdf = new PdfReader(_interaction.SaveFileName);
            Assert.Contains("Side wall", string.Concat(Enumerable.Range(1, pdf.NumberOfPages).Select(p => Encoding.Latin1.GetString(pdf.GetPageContent(p)))));
            await editor.AcceptNewConfiguration();
            Assert.Equal(("Side wall", LocalStrings.VPS7_ModelID), (Configurations.Configuration.Name, Configurations.Configuration.SystemSettings.ModelNumber));
        }

        /// <summary>
        /// Offline: the wall editor page (WallEditorPageViewModel), its second canvas's VideoWallViewModel and the
        /// view models of its panels, driven as the view drives them (clicks and keys by message, drags through the
        /// editor item service); no unit.
        /// </summary>
        [Fact]
        public async Task WallEditor_PlacesAndEditsWindowsOutputsGuideLinesAndMarkersUndoesAndSaves()
        {
            await NewConfigurationAsync("Lobby wall");
            var page = await ShowAsync<WallEditorPageViewModel>();
            await page.SelectCanvas(page.VideoWalls[1]);
            var wall = page.CurrentVideoWall;
            var items = Mvx.IoCProvider.Resolve<IEditorItemService>();
            var undo = Configurations.Configuration.Undo;

            await wall.Inputs[0].AddFlexibleWindow(null);
            await wall.Inputs[1].AddFlexibleWindow(null);
            var item = wall.WindowsViewModel.Sources[0];
            item.ItemT.Input = wall.Inputs[2].Item;
            Click(item);
            Publish(new WallKeyboardHandlerMessage(this, WallKeyHandler.Down, 10));
            items.SetCanvasWidth(item, 1920, true);
            item.Rotation = 90;
            await item.BringToFront();
            item.StartCropping();
            items.SetSize(item, item.Left + 100, item.Top + 100, item.Width - 200, item.Height - 200);
            item.FinishCropping();
            wall.AvailableOutputs[0].AddViewportToCanvas(null);
            var output = (VideoOutputConnectorEditorItemViewModel)wall.OutputsViewModel.Displays.Single();
            output.Resolution = output.ItemT.Resolutions.First(r => r.Name.StartsWith("1920x1080"));
            Click(output);
            wall.EdgeBlendPropertiesViewModel.SCurve = 1.5;
            await wall.GuideLinesViewModel.AddHorizontalGuidelineAsync(500, wall.EditorCanvasWidth);
            await wall.MarkersViewModel.AddRectangleAsync();
            undo.Undo();
            Assert.Empty(wall.MarkersViewModel.MarkerViewModels);
            undo.Redo();
            _interaction.SaveFileName = Path.Combine(_folder, "lobby.VP");
            await page.SaveConfiguration();

            await Configurations.LoadAsync(_interaction.SaveFileName, new Progress<string>());
            var canvas = Configurations.Configuration.Canvases.Single(c => c.Number == 2);
            Assert.Equal(new[] { "Window2", "Window1" }, canvas.WindowList.OrderBy(w => w.Zorder).Select(w => w.FullName));
            var window = canvas.WindowList.Single(w => w.FullName == "Window1");
            Assert.Equal((wall.Inputs[2].Item.FullName, 10, 90, 200), (window.Input.FullName, window.CenterY, window.Rotation, window.SourceCropLeft));
            var saved = (VideoOutputConnector)canvas.LayoutList.Single().OutputList.Single();
            Assert.Equal(("1920x1080p60", 1.5), (saved.Resolution.Name, saved.SCurve));
            Assert.Equal((1, 1), (Configurations.Configuration.AllGuideLines.Count(), Configurations.Configuration.AllMarkers.Count()));
        }

        /// <summary>
        /// Offline: a mouse drag on the wall editor's canvas (the position messages its CanvasControl sends) moves
        /// the selected window as far as the pointer went; no unit.
        /// </summary>
        [Fact]
        public async Task WallEditor_DraggingWithTheMouseMovesTheSelectedWindow()
        {
            var wall = await OpenWallEditorWithAWindowAsync();
            var window = wall.WallCanvas.WindowList.Single();
            var (x, y) = (window.CanvasCenterX, window.CanvasCenterY);
            Click(wall.WindowsViewModel.Sources[0]);

            Publish(new EditorItemPositionChangedMessage(this, window, PositionChangedAction.RecordInitial, 500, 500));
            Publish(new EditorItemPositionChangedMessage(this, window, PositionChangedAction.Update, 650, 420));
            Publish(new EditorItemPositionChangedMessage(this, window, PositionChangedAction.Update, 700, 400));
            Publish(new EditorItemPositionChangedMessage(this, window, PositionChangedAction.Completed));

            Assert.Equal((x + 200, y - 100), (window.CanvasCenterX, window.CanvasCenterY));
        }

        /// <summary>
        /// Offline: a window dragged onto another in the windows list (its tree's drop command) takes its place in
        /// the z-order.
        /// </summary>
        [Fact]
        public async Task WallEditor_DroppingAWindowBeforeAnotherInTheListReordersThem()
        {
            var wall = await OpenWallEditorWithAWindowAsync();
            await wall.Inputs[1].AddFlexibleWindow(null);
            var (first, second) = (wall.WindowsViewModel.Sources[0], wall.WindowsViewModel.Sources[1]);

            wall.WindowsViewModel.Commands["WindowDropped"].Execute(new TreeViewDropInfo(second, first, true));

            Assert.Equal(new[] { second.ItemT, first.ItemT }, wall.WallCanvas.WindowList.OrderBy(w => w.Zorder));
        }

        /// <summary>
        /// Offline: leaving the wall editor while a window is being cropped finishes the crop.
        /// </summary>
        [Fact]
        public async Task WallEditor_LeavingWhileCroppingFinishesTheCrop()
        {
            var wall = await OpenWallEditorWithAWindowAsync();
            var item = wall.WindowsViewModel.Sources[0];
            Click(item);
            item.StartCropping();
            Assert.True(wall.WindowSourceCropEditorViewModel.IsEditing);

            wall.NavigatingFrom();

            Assert.False(wall.WindowSourceCropEditorViewModel.IsEditing);
        }

        /// <summary>
        /// The output mapper (ManagePackagedOutputDialogViewModel): two overlapping maps are both flagged and Apply is
        /// disabled; an empty map with an alias error does not count as valid.
        /// </summary>
        [Fact]
        public async Task OutputMaps_OverlappingMapsAreBothFlaggedAndAnEmptyMapIsNotValid()
        {
            var output = (await NewConfigurationAsync("Lobby wall")).AllVideoOutputs.First();
            using var dialog = Panther.Core.Providers.ObjectCreator.CreateAndStart<ManagePackagedOutputDialogViewModel>(new { channel = output, layout = Layout.NoLayout });
            var (a, b, c) = (dialog.MapViewModels[0], dialog.MapViewModels[1], dialog.MapViewModels[2]);

            (a.X, a.Y, a.Width, a.Height) = (0, 0, 100, 100);
            (b.X, b.Y, b.Width, b.Height) = (50, 50, 100, 100);
            c.Alias = a.Alias;

            Assert.True(a.HasInvalidMapCoordinates && b.HasInvalidMapCoordinates);
            Assert.False(dialog.CanExecuteAffirmative);
            Assert.True(c.HasErrors);
            Assert.False(c.IsValid);
        }

        /// <summary>
        /// Offline: the presets panel (VWPStoryboardsViewModel) of the wall editor's current canvas, no unit.
        /// </summary>
        [Fact]
        public async Task Presets_AddCopyOverwriteEditRenameLocalLoadAndDelete()
        {
            var wall = await OpenWallEditorWithAWindowAsync();
            var window = wall.WallCanvas.WindowList.Single();
            var presets = wall.StoryboardsViewModel;
            presets.ViewAppeared();
            _interaction.OnDialog = d => ((AddEditPresetDialogViewModel)d).Name = "Opening";

            await presets.AddNewAsync();
            var opening = Assert.Single(presets.StoryboardViewModels);
            await presets.CopyPresetAsync(opening);
            window.CanvasCenterX = 100;
            await presets.OverwritePresetAsync(opening);
            await presets.EditPresetdAsync(opening);
            window.CanvasCenterX = 200;
            await presets.FinishEditingPresetAsync(opening);
            _interaction.OnDialog = d => ((AddEditPresetDialogViewModel)d).Name = "Closing";
            await presets.RenameStoryboardAsync(presets.StoryboardViewModels[1]);
            window.CanvasCenterX = 300;
            await presets.LocalTakeAsync(opening);

            Assert.Equal(200, window.CanvasCenterX);
            Assert.Contains("Unsaved changes for preset 1", _interaction.DialogTitles);
            await presets.DeleteStoryboardAsync(opening);
            Assert.Equal(new[] { "Closing" }, presets.StoryboardViewModels.Select(s => s.Storyboard.Name));
        }

        /// <summary>
        /// The main menu (MainMenuViewModel) moves between pages; the settings page, with an unsaved change on its
        /// general page, asks to stay ("No, stay on this page" keeps it, "Yes, discard changes" leaves); no unit.
        /// </summary>
        [Fact]
        public async Task MainMenu_MovesBetweenPagesButASettingsPageWithUnsavedChangesAsksToStay()
        {
            var menu = Mvx.IoCProvider.IoCConstruct<MainMenuViewModel>();
            menu.Start();
            await NewConfigurationAsync("Lobby wall");
            await menu.GoSettings();
            var settings = Assert.IsType<SettingsPageViewModel>(_presenter.Page);
            settings.GeneralSettingsViewModel.DeviceName = "Lobby left";

            await menu.GoWall();

            Assert.Same(settings, _presenter.Page);
            Assert.Equal("Unsaved changes", _interaction.LastDialogTitle);
            _interaction.Answer = MessageDialogButtons.Negative;
            await menu.GoWall();
            Assert.IsType<WallEditorPageViewModel>(_presenter.Page);
        }

        #region Helpers

        private void Click(EditorItemViewModel item)
        {
            Publish(new EditorItemSelectionChangingMessage(this, SelectionChangedAction.Clear));
            Publish(new EditorItemSelectionChangingMessage(this, SelectionChangedAction.Add, null, new List<EditorItemViewModel> { item }));
        }

        private static void Publish<T>(T message) where T : MvxMessage => Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(message);

        private async Task<string> SaveConfigurationAsync(string name)
        {
            await NewConfigurationAsync(name);
            var file = Path.Combine(_folder, name + "." + Mvx.IoCProvider.Resolve<IProductService>().Product.FileExtension);
            await Configurations.SaveAsync(file);
            await Configurations.LoadBlankAsync();
            return file;
        }

        private static async Task<VideoWallViewModel> OpenWallEditorWithAWindowAsync()
        {
            await NewConfigurationAsync("Lobby wall");
            var wall = (await ShowAsync<WallEditorPageViewModel>()).CurrentVideoWall;
            await wall.Inputs[0].AddFlexibleWindow(null);
            return wall;
        }

        #endregion
    }
}
