/*
 * Configures the application for the meeting product variant. It requires API version 4.9 or later
 * and supplies help strings and the file extension. Setup hooks run base logic first, then add
 * serializers, metadata managers, events, IoC services and device controllers. OnCleanUp undoes
 * these registrations and calls the base last. Connection hooks check standby before connecting
 * and check messages afterwards.
 */
using System;
using MvvmCross;
using MvvmCross.IoC;
using Panther.Core.Devices;
using Panther.Core.Devices.Controllers;
using Panther.Core.Devices.Events;
using Panther.Core.Devices.Metadata;
using Panther.Core.Devices.XmlSerializers;
using Panther.Core.ViewModels;
using Panther.Core.Providers;
using Panther.Core.Resources;
using System.Threading.Tasks;
using Panther.Core.Model;

namespace Panther.Core.Services.Products
{
    public class MWPMeetingProductServiceVariant : ProductServiceVariantBase
    {
        public override Version MinimumSupportedAPIVersion { get; set; } = new Version("4.9");

        public override string VisitHelpHome => LocalStrings.MWPD_VisitHelp_Home;
        public override string VisitHelpMedia4KInputModule => LocalStrings.MWPD_VisitHelp_Media4KInputModule;
        public override string VisitHelpEncoder100 => LocalStrings.MWPD_VisitHelp_Encoder100;
        public override string VisitHelpChooseOperatingMode => LocalStrings.MWPD_VisitHelp_ChooseOperatingMode;
        public override string VisitHelpSystemAlertsErrors => LocalStrings.MWPD_VisitHelp_SystemAlertsErrors;

        public override string FileExtension { get; set; } = LocalStrings.Vendor_MWP_FileExtension;

        #region DeviceController Setup

        protected override void OnInitialise(DeviceController device)
        {
            base.OnInitialise(device);

            // Set after base initialisation so these values are the ones that remain.
            ShowWallEditor = false;
            SupportsChoosingOperatingMode = true;
        }

        protected override void OnAssignFileSerializers(DeviceConfigurationSerializer fs)
        {
            base.OnAssignFileSerializers(fs);

            // Added after the base serializers, extending the base set.
            fs.Serializers.Register(ObjectCreator.Create<MWPMControlXmlSerializer>());
            fs.Serializers.Register(ObjectCreator.Create<CanvasesXmlSerializer>());
            fs.Serializers.Register(ObjectCreator.Create<LayoutsXmlSerializer>());
            fs.Serializers.Register(ObjectCreator.Create<FrontPanelXmlSerializer>());
        }

        protected override void OnAssignFileSerializerMetaData(DeviceConfigurationSerializer fs)
        {
            // File serializer and device each get their own metadata manager instance.
            fs.MetaDataManager = new MWPMeetingMetaDataManager();
        }

        protected override void OnAssignDeviceMetaData(DeviceController device)
        {
            device.MetaDataManager = new MWPMeetingMetaDataManager();
        }

        protected override void OnSetupEvents(DeviceController device)
        {
            base.OnSetupEvents(device);

            // Registered by type here but unregistered by the "FRONTPANEL" and "CONTROL" keys in
            // OnCleanUp.
            device.EventManager.Register(ObjectCreator.Create<FrontPanelEvents>());
            device.EventManager.Register(ObjectCreator.Create<MeetingControlEvents>());
        }

        protected override void OnSetupServices(DeviceController device)
        {
            base.OnSetupServices(device);
            // Registrations go into the global Mvx container, so they stay until replaced;
            // OnCleanUp only calls Cleanup/CleanUp on them.
            Mvx.IoCProvider.RegisterType<IDashboardPageViewModel, MWPMeetingDashboardPageViewModel>();
            Mvx.IoCProvider.ConstructAndRegisterSingleton<IClonedOutputProvider, MWPClonedOutputProvider>();
            Mvx.IoCProvider.ConstructAndRegisterSingleton<IMWPMeetingService, MWPMeetingService>();
            Mvx.IoCProvider.ConstructAndRegisterSingleton<IResolutionManagerProvider, ResolutionManagerProvider>();
        }

        protected override void OnSetupControllers(DeviceController device)
        {
            base.OnSetupControllers(device);

            device.Controllers.Register<IMonitoringSlotController>(ObjectCreator.Create<MonitoringSlotController>());
            device.Controllers.Register<ICheckMessagesController>(ObjectCreator.Create<MWPCheckMessagesController>());

            // The meeting storyboard controller loads regions only and adds no post-push step.
            device.Controllers.Register<IStoryboardController>(ObjectCreator.Create<MWPMeetingStoryboardController>());

            device.Controllers.Register<IFrontPanelController>(ObjectCreator.Create<FrontPanelController>());
            device.Controllers.Register<IMeetingControlController>(ObjectCreator.Create<MeetingControlController>());
        }

        protected override void OnCleanUp(DeviceController device)
        {
            // Each CanResolve check skips the cleanup of a service that was never registered.
            if (Mvx.IoCProvider.CanResolve<IClonedOutputProvider>())
            {
                Mvx.IoCProvider.Resolve<IClonedOutputProvider>().Cleanup();
            }
            if (Mvx.IoCProvider.CanResolve<IMWPMeetingService>())
            {
                Mvx.IoCProvider.Resolve<IMWPMeetingService>().Cleanup();
            }
            if (Mvx.IoCProvider.CanResolve<IResolutionManagerProvider>())
            {
                Mvx.IoCProvider.Resolve<IResolutionManagerProvider>().CleanUp();
            }

            // Unregisters every controller interface that OnSetupControllers registered.
            device.Controllers.Unregister<IMonitoringSlotController>();
            device.Controllers.Unregister<ICheckMessagesController>();

            device.Controllers.Unregister<IStoryboardController>();
            device.Controllers.Unregister<IFrontPanelController>();
            device.Controllers.Unregister<IMeetingControlController>();

            device.EventManager.Unregister("FRONTPANEL");
            device.EventManager.Unregister("CONTROL");

            // The base is cleaned last, the reverse of setup, where the base runs first.
            base.OnCleanUp(device);
        }

        public override Type GetLandingPageForUserRole(UserRole userRole)
        {
            // The role is ignored; every user lands on the dashboard.
            Type landingPageViewModelType = typeof(IDashboardPageViewModel);

            return landingPageViewModelType;
        }
        #endregion

        protected override Task OnPreConnectedAsync(DeviceController device)
        {
            // Runs before the connection completes, so a device in standby is handled first.
            return CheckForStandbyAsync(device);
        }

        protected override Task OnConnectedAsync(DeviceController device)
        {
            // Needs the ICheckMessagesController registered in OnSetupControllers.
            return device.Controllers.Get<ICheckMessagesController>().CheckMessagesAsync();
        }
    }
}
