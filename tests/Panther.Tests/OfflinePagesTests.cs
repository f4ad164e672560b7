using MvvmCross;
using Panther.Core;
using Panther.Core.Model;
using Panther.Core.Model.Equipment;
using Panther.Core.Providers;
using Panther.Core.Services;
using Panther.Core.Stores.IO;
using Panther.Core.TimingFormulas;
using Panther.Core.ViewModels;
using Panther.Core.ViewModels.Dialogs;
using Panther.Core.ViewModels.Equipment;
using Panther.Core.ViewModels.Settings;
using Panther.WPF.Services;
using Xunit;
using static Panther.Tests.TestProgram;

namespace Panther.Tests
{
    /// <summary>
    /// Resolutions, channels, kiosk mode, labels and equipment: the view models the program shows, joined as the core App, Setup's later services and
    /// the launcher's vendor join them, with Panther.WPF's application service; the user answers dialogs through the
    /// shared interaction double; no unit (the settings pages and tools on a unit are in UnitSettingsAndToolsTests).
    /// </summary>
    [Collection("Mvx.IoCProvider")]
    public class OfflinePagesTests
    {
        private readonly TestInteractionService _user = new TestInteractionService();

        public OfflinePagesTests()
        {
            Join(_user);
        }

        /// <summary>
        /// The resolution editor page of a new VPS10 configuration adds a custom resolution with the CVT formula,
        /// edits it to CVT reduced blanking, adds an LED output resolution and deletes a resolution. The formulas give the
        /// published VESA CVT 1.2 timings of 1920x1080 at 60 Hz (173.00 MHz, 2576x1120; reduced blanking 138.50 MHz,
        /// 2080x1111); the LED output formula fits 1600x1200 at 60 Hz into the 148.5 MHz clock (1980x1250).
        /// </summary>
        [Fact]
        public async Task ResolutionsPage_AddEditDelete_WithPublishedCvtTimings()
        {
            await NewConfigurationAsync("Atrium wall");
            var page = (await ShowSettingsAsync(SettingTypes.ResolutionEditor)).ResolutionEditorSettingsViewModel.ViewModel;
            var listed = page.Resolutions.Count;
            _user.OnDialog = d =>
            {
                var dialog = (AddEditResolutionDialogViewModel)d;
                var cvt = dialog.TimingViewModels.OfType<CVTStandardTimingViewModel>().Single();
                dialog.SelectedTimingViewModel = cvt;
                (cvt.HorizontalPixels, cvt.VerticalLines, cvt.VerticalFrequency) = (1920, 1080, 60);
            };

            await page.AddAdvancedAsync();

            var added = page.SelectedItem.Resolution;
            Assert.Equal((173_000_000, 128, 200, 328, 3, 5, 32), Timing(added));
            _user.OnDialog = d =>
            {
                var dialog = (AddEditResolutionDialogViewModel)d;
                var rb = dialog.TimingViewModels.OfType<CVTReducedBlankingTimingViewModel>().Single();
                dialog.SelectedTimingViewModel = rb;
                rb.ReducedBlankingVersion = ReducedBlankingVersions.V1;
            };
            page.SelectedItem.EditAdvancedAsync();
            Assert.Equal((138_500_000, 48, 32, 80, 3, 5, 23), Timing(added));

            _user.OnDialog = d => ((AddNewResolutionDialogViewModel)d).HorizontalPixels = 1600;
            _user.OnDialog += d => ((AddNewResolutionDialogViewModel)d).VerticalLines = 1200;
            await page.AddNewOutputAsync();
            Assert.Equal((148_500_000, 316, 32, 32, 42, 4, 4), Timing(page.SelectedItem.Resolution));

            await page.SelectedItem.DeleteAsync();
            Assert.Equal(listed + 1, page.Resolutions.Count);
        }

        private static (int, int, int, int, int, int, int) Timing(Resolution r) =>
            (r.PixelClock, r.HFrontPorch, r.HSyncPulse, r.HBackPorch, r.VFrontPorch, r.VSyncPulse, r.VBackPorch);

        /// <summary>
        /// The IP-stream browser's channel source (Panther.WPF's EZTV service, registered as Setup registers it and
        /// initialised as the IP-stream content provider does) stays off for the launcher's vendor.
        /// </summary>
        [Fact]
        public async Task LauncherVendor_KeepsEztvChannelsOff()
        {
            var eztv = Mvx.IoCProvider.Resolve<IEztvServerService>();

            eztv.Initialise();

            Assert.False(await eztv.RefreshChannelListAsync());
            Assert.Empty(eztv.AllEztvChannels);
        }

        /// <summary>
        /// With KioskMode.txt beside the program Setup takes its kiosk branch, and closing the kiosk application
        /// asks for the exit password; going back to work keeps the program open. (Setup's KioskSerivce hooks WPF's
        /// Application when it is made, so the password check itself runs only on Windows.)
        /// </summary>
        [Fact]
        public async Task KioskMode_ClosingAsksForTheExitPassword()
        {
            File.WriteAllText(KioskSerivce.FilePath, "ExitPassword=lobby\r\n");
            try
            {
                Assert.True(KioskSerivce.ShouldEnable);
                ApplicationExitDialogViewModel asked = null;
                _user.OnDialog = d => asked = d as ApplicationExitDialogViewModel;
                _user.Answer = MessageDialogButtons.Negative;

                Assert.False(await Mvx.IoCProvider.IoCConstruct<KioskApplicationService>().RequestCloseAsync());
                Assert.True(asked?.ShowPassword);
            }
            finally
            {
                File.Delete(KioskSerivce.FilePath);
            }
        }

        /// <summary>
        /// The wall editor's labels list adds a text label through the label dialog and edits it; the label editor
        /// quick-adds another, which lands on the canvas as a window.
        /// </summary>
        [Fact]
        public async Task Labels_AddEditAndPlaceTextLabels()
        {
            var configuration = await NewConfigurationAsync("Atrium wall");
            var wall = (await ShowAsync<WallEditorPageViewModel>()).CurrentVideoWall;
            var labels = wall.LabelsViewModel;

            _user.OnDialog = d => ((AddEditLabelTemplateDialogViewModel)d).LabelText = "Reception";
            await labels.AddNewTextLabelAsync();

            var label = Assert.Single(labels.LabelViewModels);
            Assert.Equal("Reception", label.LabelText);
            _user.OnDialog = d => ((AddEditLabelTemplateDialogViewModel)d).Name = "Desk";
            label.EditLabel();
            Assert.Equal("Desk", configuration.Labels.Single(l => l.LabelType == LabelType.Text).Name);

            wall.LabelsEditorViewModel.Open();
            _user.OnDialog = d => ((AddEditLabelTemplateDialogViewModel)d).LabelText = "Exit";
            wall.LabelsEditorViewModel.QuickAddTextLabel(new PortablePoint(100, 100));
            var placed = Assert.Single(wall.WallCanvas.WindowList).Input;
            Assert.Equal("Exit", labels.LabelViewModels.Single(l => l.Label == placed).LabelText);
        }

        /// <summary>
        /// Choosing equipment for an output of the wall editor adds a display through its details dialog and assigns
        /// it; deleting the display from the inventory takes it off the output. Inputs get a new source the same way.
        /// </summary>
        [Fact]
        public async Task Equipment_AddAndAssignDisplayAndSource()
        {
            await NewConfigurationAsync("Atrium wall");
            var wall = (await ShowAsync<WallEditorPageViewModel>()).CurrentVideoWall;
            var (output, input) = (wall.AvailableOutputs.First(), wall.Inputs.First());
            var name = "Foyer " + Guid.NewGuid().ToString("N")[..6];
            _user.OnDialog = d =>
            {
                switch (d)
                {
                    case EquipmentDisplaySelectionDialogViewModel selection:
                        selection.AddNewEquipmentAsync().GetAwaiter().GetResult();
                        selection.SelectedEquipmentDisplay = selection.DisplaysInventory.Single(v => v.Item.DeviceName == name);
                        break;
                    case EquipmentDisplayDetailsViewModel details:
                        details.Item.DeviceName = name;
                        break;
                    case EquipmentSourceSelectionDialogViewModel selection:
                        selection.AddNewEquipmentAsync().GetAwaiter().GetResult();
                        selection.SelectedEquipmentSource = selection.SourcesInventory.Single(v => v.Item.DeviceName == name);
                        break;
                    case EquipmentSourceDetailsViewModel details:
                        details.Item.DeviceName = name;
                        break;
                }
            };

            output.ChooseEquipment();
            input.ChooseEquipment();

            Assert.Equal(name, output.ItemT.Equipment);
            Assert.Equal(name, input.Input.Equipment);
            var equipment = Mvx.IoCProvider.Resolve<IEquipmentManagerService>();
            equipment.RemoveSource(equipment.SourcesInventory.Single(s => s.DeviceName == name));
            var display = ObjectCreator.Create<EquipmentDisplayViewModel>();
            display.Item = equipment.DisplaysInventory.Single(d => d.DeviceName == name);
            display.Delete();
            Assert.Equal("Off", output.ItemT.Equipment);
        }

        /// <summary>
        /// A new source's details dialog cannot be saved once its name is cleared (the user cancels), and a
        /// display renamed from the inventory is kept once, under its new name, listed and in Displays.xml; a rename
        /// the user cancels is not kept.
        /// </summary>
        [Fact]
        public async Task Equipment_ANamelessSourceCannotBeSavedAndARenamedDisplayIsKeptOnce()
        {
            await NewConfigurationAsync("Atrium wall");
            var wall = (await ShowAsync<WallEditorPageViewModel>()).CurrentVideoWall;
            var couldSave = true;
            _user.Answer = MessageDialogButtons.Negative;
            _user.OnDialog = d =>
            {
                switch (d)
                {
                    case EquipmentSourceSelectionDialogViewModel selection:
                        selection.AddNewEquipmentAsync().GetAwaiter().GetResult();
                        break;
                    case EquipmentSourceDetailsViewModel details:
                        details.Item.DeviceName = "";
                        couldSave = details.CanExecuteAffirmative;
                        break;
                }
            };
            wall.Inputs.First().ChooseEquipment();
            Assert.False(couldSave);

            var equipment = Mvx.IoCProvider.Resolve<IEquipmentManagerService>();
            var name = "Foyer " + Guid.NewGuid().ToString("N")[..6];
            equipment.AddDisplay(new EquipmentDisplay { DeviceName = name });
            var display = ObjectCreator.Create<EquipmentDisplayViewModel>();
            display.Item = equipment.DisplaysInventory.Single(d => d.DeviceName == name);
            _user.Answer = MessageDialogButtons.Affirmative;
            _user.OnDialog = d => ((EquipmentDisplayDetailsViewModel)d).Item.DeviceName = name + " left";
            await display.EditAsync();

            Assert.Single(equipment.DisplaysInventory, d => d.DeviceName.StartsWith(name));
            var saved = new EquipmentManagerService(Mvx.IoCProvider.Resolve<IFileStore>()).DisplaysInventory;
            Assert.Equal(new[] { name + " left" }, saved.Select(d => d.DeviceName).Where(n => n.StartsWith(name)));

            display.Item = equipment.DisplaysInventory.Single(d => d.DeviceName == name + " left");
            _user.Answer = MessageDialogButtons.Negative;
            _user.OnDialog = d => ((EquipmentDisplayDetailsViewModel)d).Item.DeviceName = name + " right";
            await display.EditAsync();
            Assert.Equal(name + " left", equipment.DisplaysInventory.Single(d => d.DeviceName.StartsWith(name)).DeviceName);
        }

        /// <summary>
        /// A new output resolution added while every custom slot is in use asks which slot to replace; when the user
        /// cancels that, the output keeps its resolution.
        /// </summary>
        [Fact]
        public async Task NewOutputResolution_CancellingTheSlotToReplaceKeepsTheOutputResolution()
        {
            var configuration = await NewConfigurationAsync("Atrium wall");
            foreach (var slot in configuration.Resources.Resolutions.Where(r => r.IsCustom))
                slot.PixelClock = 148_500_000;
            var output = configuration.AllVideoOutputs.First();
            var resolution = output.Resolution;
            _user.OnDialogAsync = d => d is SelectResolutionToReplaceDialogViewModel ? d.NegativeAsync() : Task.CompletedTask;

            await Mvx.IoCProvider.Resolve<IResolutionManagerProvider>().ShowAddNewResolutionEditor(output, 1600, 1200);

            Assert.Contains("Replace custom resolution", _user.DialogTitles);
            Assert.Same(resolution, output.Resolution);
        }
    }
}
