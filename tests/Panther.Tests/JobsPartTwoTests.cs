using MvvmCross;
using MvvmCross.IoC;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using MvvmCross.Views;
using Panther.Core;
using Panther.Core.Configurations;
using Panther.Core.Devices;
using Panther.Core.Labels.ViewModels;
using Panther.Core.Model;
using Panther.Core.Providers;
using Panther.Core.Resources;
using Panther.Core.Services;
using Panther.Core.TimingFormulas;
using Panther.Core.ViewModels;
using Panther.Core.ViewModels.ConfigurationEditor;
using Panther.Core.ViewModels.Dialogs;
using Panther.WPF.Services;
using Xunit;

namespace Panther.Tests
{
    /// <summary>
    /// Jobs, part two: the view models the program shows, joined as the core App and the product variant join them.
    /// </summary>
    [Collection("Mvx.IoCProvider")]
    public class JobsPartTwoTests
    {
        private readonly RecordingPresenter _presenter = new RecordingPresenter();
        private readonly TestInteractionService _user = new TestInteractionService();

        public JobsPartTwoTests()
        {
            var ioc = new MvxIoCContainer();
            Mvx.IoCProvider = ioc;
            ioc.RegisterSingleton<IMvxIoCProvider>(ioc);
            ioc.RegisterSingleton<IMvxMessenger>(new MvxMessengerHub());
            ioc.RegisterSingleton<IMvxViewPresenter>(_presenter);
            ioc.RegisterSingleton<IMvxNavigationService>(new MvxNavigationService(ioc));
            ioc.RegisterSingleton<IInteractionService>(_user);
            ioc.ConstructAndRegisterSingleton<IApplicationService, ApplicationService>();
            new App().Initialize();
            ioc.Resolve<IVendorService>().Vendor = new Launcher.WPF.Vendor();
        }

        /// <summary>
        /// 14.5: the advanced resolution dialog of a VPS10 computes the published VESA CVT 1.2 timings of 1920x1080 at
        /// 60 Hz (standard: 173.00 MHz, 2576x1120; reduced blanking: 138.50 MHz, 2080x1111) and fits the LED output
        /// timing into the 148.5 MHz clock (2200x1125).
        /// </summary>
        [Fact]
        public void ResolutionDialog_CvtAndLedTimings_GivePublishedModes()
        {
            Mvx.IoCProvider.Resolve<IProductService>().SetupFor(LocalStrings.VPS10_ModelID);
            using var dialog = ObjectCreator.CreateAndStart<AddEditResolutionDialogViewModel>(new { resolution = new Resolution(), editing = false, autoSave = false });

            var cvt = dialog.TimingViewModels.OfType<CVTStandardTimingViewModel>().Single();
            dialog.SelectedTimingViewModel = cvt;
            (cvt.HorizontalPixels, cvt.VerticalLines, cvt.VerticalFrequency) = (1920, 1080, 60);
            Assert.Equal((173_000_000, 128, 200, 328, 3, 5, 32), Timing(dialog.Resolution));

            var rb = dialog.TimingViewModels.OfType<CVTReducedBlankingTimingViewModel>().Single();
            dialog.SelectedTimingViewModel = rb;
            rb.ReducedBlankingVersion = ReducedBlankingVersions.V1;
            Assert.Equal((138_500_000, 48, 32, 80, 3, 5, 23), Timing(dialog.Resolution));

            var led = dialog.TimingViewModels.OfType<LEDTimingViewModel>().Single();
            dialog.SelectedTimingViewModel = led;
            led.VerticalFrequency = 60;
            Assert.Equal((148_500_000, 216, 32, 32, 37, 4, 4), Timing(dialog.Resolution));
            Assert.True(dialog.CanExecuteAffirmative);
        }

        /// <summary>
        /// 14.2: the IP-stream browser's channel source (Panther.WPF's EZTV service, registered as Setup registers it and
        /// initialised as the IP-stream content provider does) stays off for the launcher's vendor.
        /// </summary>
        [Fact]
        public async Task LauncherVendor_KeepsEztvChannelsOff()
        {
            var eztv = Mvx.IoCProvider.ConstructAndRegisterSingleton<IEztvServerService, EztvServerService>();

            eztv.Initialise();

            Assert.False(await eztv.RefreshChannelListAsync());
            Assert.Empty(eztv.AllEztvChannels);
        }

        /// <summary>
        /// 14.10: with KioskMode.txt beside the program Setup takes its kiosk branch, and closing the kiosk application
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

        private static (int, int, int, int, int, int, int) Timing(Resolution r) =>
            (r.PixelClock, r.HFrontPorch, r.HSyncPulse, r.HBackPorch, r.VFrontPorch, r.VSyncPulse, r.VBackPorch);


        /// <summary>
        /// 14.3: the wall editor's labels list adds a text label through the label dialog and edits it.
        /// </summary>
        [Fact]
        public async Task Labels_AddAndEditTextLabel()
        {
            var configuration = await OpenVps10ConfigurationAsync();
            using var labels = ObjectCreator.CreateAndStart<LabelsViewModel>(new { Canvas = configuration.Canvases.First() });

            _user.OnDialog = d => ((AddEditLabelTemplateDialogViewModel)d).LabelText = "Reception";
            await labels.AddNewTextLabelAsync();

            var label = Assert.Single(labels.LabelViewModels);
            Assert.Equal("Reception", label.LabelText);
            _user.OnDialog = d => ((AddEditLabelTemplateDialogViewModel)d).Name = "Desk";
            label.EditLabel();
            Assert.Equal("Desk", configuration.Labels.Single(l => l.LabelType == LabelType.Text).Name);
        }

        // TEMP until the new-configuration path works: what accepting a new VPS10 configuration does.
        private static async Task<DeviceConfiguration> OpenVps10ConfigurationAsync()
        {
            var configuration = (DeviceConfiguration)new VPS10ConfigurationFactory().Create();
            Mvx.IoCProvider.Resolve<IProductService>().SetupFor(configuration.SystemSettings.ModelNumber);
            configuration.LoadingComplete();
            await Mvx.IoCProvider.Resolve<IConfigurationService>().LoadAsync(configuration);
            return configuration;
        }

        private class RecordingPresenter : IMvxViewPresenter
        {
            public List<IMvxViewModel> Shown { get; } = new List<IMvxViewModel>();

            public Task<bool> Show(IMvxViewModel viewModel)
            {
                Shown.Add(viewModel);
                (viewModel as IMvxPageViewModel)?.NavigatingTo();
                return Task.FromResult(true);
            }
        }
    }
}
