using MvvmCross;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Model;
using Panther.Core.ViewModels;
using Panther.Core.ViewModels.Dialogs;
using Xunit;
using static Panther.Tests.TestProgram;

namespace Panther.Tests
{
    /// <summary>
    /// The label kinds other than text in the wall editor of a new VPS10 configuration (no unit): the labels list
    /// (LabelsViewModel), the label tools (LabelsEditorViewModel) and the placed labels' own commands, each through the
    /// add/edit label dialog that the user fills in.
    /// </summary>
    [Collection("Mvx.IoCProvider")]
    public class LabelTemplatesTests
    {
        private readonly TestPresenter _presenter = new TestPresenter();
        private readonly TestInteractionService _user = new TestInteractionService();

        public LabelTemplatesTests()
        {
            Join(_user, _presenter);
        }

        /// <summary>
        /// An image label larger than 1024 takes one of the high-resolution slots at the front of the list, a small one a
        /// standard slot; placed, the window takes the label's size. Editing the large label keeps it in its slot.
        /// </summary>
        [Fact]
        public async Task ImageLabels_ALargeOneTakesAHighResolutionSlotAndKeepsItWhenEdited()
        {
            var configuration = await NewConfigurationAsync("Atrium wall");
            var wall = (await ShowAsync<WallEditorPageViewModel>()).CurrentVideoWall;
            _user.OnDialog = d => Template<ImageLabelViewModel>(d).Width = 1920;
            await wall.LabelsViewModel.AddNewImageLabelAsync();

            wall.LabelsEditorViewModel.Open();
            _user.OnDialog = d => (Template<ImageLabelViewModel>(d).Width, Template<ImageLabelViewModel>(d).Height) = (200, 100);
            wall.LabelsEditorViewModel.QuickAddImageLabel(new PortablePoint(100, 100));
            _user.OnDialog = d => ((AddEditLabelTemplateDialogViewModel)d).Name = "Logo";
            wall.LabelsViewModel.LabelViewModels.Single(l => l.Name == "ImageLabel1").EditLabel();

            Assert.Equal(new[] { ("Logo", 1), ("ImageLabel2", configuration.SystemSettings.Max4KLabels + 1) },
                configuration.Labels.Where(l => l.IsDefined).Select(l => (l.Name, configuration.Labels.IndexOf(l) + 1)));
            var placed = Assert.IsType<ImageLabelEditorItemViewModel>(wall.WindowsViewModel.Sources.Single()).ItemT;
            Assert.Equal(("ImageLabel2", 200, 100), (((Label)placed.Input).Name, placed.CanvasWidth, placed.CanvasHeight));
        }

        /// <summary>
        /// A live source label crops a live input: a crop past the input's edge cannot be added. Placed from the labels
        /// list, the window shows the whole input; editing the placed label applies the new crop to the window.
        /// </summary>
        [Fact]
        public async Task LiveSourceLabel_AddPlaceAndEditItsCrop()
        {
            await NewConfigurationAsync("Atrium wall");
            var wall = (await ShowAsync<WallEditorPageViewModel>()).CurrentVideoWall;
            bool? couldAddPastTheEdge = null;
            _user.OnDialog = d =>
            {
                var label = Template<LiveSourceLabelViewModel>(d);
                label.SelectedLiveSource = label.AvailableSources.First(s => s.SetResolution?.HActive == 3840);
                (label.Source_CropX, label.Source_CropY, label.Source_CropWidth, label.Source_CropHeight) = (100, 50, 3800, 600);
                couldAddPastTheEdge = d.CanExecuteAffirmative;
                label.Source_CropWidth = 800;
            };
            await wall.LabelsViewModel.AddNewLiveSourceLabelAsync();

            wall.LabelsEditorViewModel.Open();
            wall.LabelsViewModel.LabelViewModels.Single().AddLabelToCanvas(null);
            var item = Assert.IsType<LiveSourceLabelEditorItemViewModel>(wall.WindowsViewModel.Sources.Single());
            var window = item.ItemT;
            Assert.Equal((3840, 2160), (window.CanvasWidth, window.CanvasHeight));
            _user.OnDialog = d => Template<LiveSourceLabelViewModel>(d).Source_CropWidth = 400;
            item.EditLabel();

            Assert.False(couldAddPastTheEdge);
            Assert.Equal((400, 600, 100, 50), (window.CanvasWidth, window.CanvasHeight, window.SourceCropLeft, window.SourceCropTop));
        }

        /// <summary>
        /// A configuration has one timecode label: the first "Create" makes it through the dialog, later ones place the
        /// same label again without asking. Editing it changes its format and the border of every placed copy; deleting a
        /// placed copy keeps the label while another window shows it.
        /// </summary>
        [Fact]
        public async Task TimecodeLabel_CreatedOncePlacedAgainEditedEverywhere()
        {
            var configuration = await NewConfigurationAsync("Atrium wall");
            var wall = (await ShowAsync<WallEditorPageViewModel>()).CurrentVideoWall;
            var editor = wall.LabelsEditorViewModel;
            editor.Open();
            Assert.Equal("Create", editor.AddCreateTimeCodeLabelText);
            editor.QuickAddTimecodeLabel(null);
            Assert.Equal("Add", editor.AddCreateTimeCodeLabelText);
            editor.QuickAddTimecodeLabel(null);

            _user.OnDialog = d =>
            {
                var timecode = Template<TimeCodeLabelViewModel>(d);
                timecode.SelectedTimeFormat = timecode.TimeFormats.Single(f => f.Format == "hh mm ss");
                timecode.Label.BorderThickness = 2;
            };
            editor.EditTimeCodeLabel(null);

            Assert.Equal(new[] { "Add label", "Edit label" }, _user.DialogTitles);
            var label = Assert.Single(configuration.Labels, l => l.IsDefined);
            Assert.Equal("{yyyy-MM-dd} [hh:mm:ss.fff t]M", label.DateTimeFormat);
            Assert.All(wall.WallCanvas.WindowList, w => Assert.Equal((label, 2), (w.Input, w.BdrPixWidth)));
            Assert.Equal(2, wall.WallCanvas.WindowList.Count);
            ((LabelEditorItemViewModel)wall.WindowsViewModel.Sources[0]).DeleteLabel();
            Assert.Same(label, Assert.Single(wall.WallCanvas.WindowList).Input);
            Assert.True(label.IsDefined);
        }

        /// <summary>
        /// The selected window gets a source alias label: it shows the alias of the window's input, is the window's child,
        /// and is edited and removed from the window's tools; removing it leaves the window on the canvas and offers the
        /// add again.
        /// </summary>
        [Fact]
        public async Task SourceTextLabel_AddEditAndRemoveOnTheSelectedWindow()
        {
            var configuration = await NewConfigurationAsync("Atrium wall");
            var wall = (await ShowAsync<WallEditorPageViewModel>()).CurrentVideoWall;
            await wall.Inputs[0].AddFlexibleWindow(null);
            wall.Inputs[0].ItemT.Alias = "Lectern";
            var window = wall.WindowsViewModel.Sources.Single();
            Select(window);
            var editor = wall.LabelsEditorViewModel;
            editor.Open();
            editor.AddSourceTextLabel(null);

            var labelItem = Assert.IsType<SourceTextLabelEditorItemViewModel>(wall.WindowsViewModel.Sources.Last());
            Assert.Equal(("SrcLbl_Window1", "Lectern"), (window.SourceTextChildLabel?.Name, labelItem.LabelText));
            Assert.False(editor.CanAddSourceTextLabel);
            _user.OnDialog = d => ((AddEditLabelTemplateDialogViewModel)d).Label.BorderThickness = 4;
            editor.EditSourceTextLabel(null);
            Assert.Equal(4, window.ItemT.BdrPixWidth);
            var add = editor.Commands["AddSourceTextLabel"];
            var addRefreshed = false;
            add.CanExecuteChanged += (s, e) => addRefreshed = true;
            editor.RemoveSourceTextLabel(null);

            Assert.Equal(new[] { window.ItemT }, wall.WallCanvas.WindowList);
            Assert.Null(window.SourceTextChildLabel);
            Assert.DoesNotContain(configuration.Labels, l => l.IsDefined);
            Assert.True(addRefreshed && add.CanExecute(null));
        }

        /// <summary>
        /// The label view model of the add/edit label dialog: the kind's own fields the user fills in.
        /// </summary>
        private static T Template<T>(MessageDialogViewModel dialog) where T : LabelViewModel => (T)((AddEditLabelTemplateDialogViewModel)dialog).LabelViewModel;

        /// <summary>
        /// A click on the item in the editor: the selection becomes that item.
        /// </summary>
        private static void Select(EditorItemViewModel item)
        {
            var messenger = Mvx.IoCProvider.Resolve<IMvxMessenger>();
            messenger.Publish(new EditorItemSelectionChangingMessage(item, SelectionChangedAction.Clear));
            messenger.Publish(new EditorItemSelectionChangingMessage(item, SelectionChangedAction.Add, null, new List<EditorItemViewModel> { item }));
        }
    }
}
