/*
 * Configures a device controller for the MWP product by filling in the base variant's hooks: help
 * texts, minimum API version, file extension, serializers, metadata managers, events, IoC services
 * and controllers. Setup hooks call the base first and then add MWP pieces, while OnCleanUp
 * removes them and calls the base last, reversing that order. Providers registered in
 * OnSetupServices live in the shared MvvmCross container, so cleanup reaches them by resolving
 * from it. A connection first runs the standby check, then asks the registered check-messages
 * controller for messages.
 */
using MvvmCross;
using MvvmCross.IoC;
using Panther.Core.Devices;
using Panther.Core.Devices.Controllers;
using Panther.Core.Devices.Events;
using Panther.Core.Devices.Metadata;
using Panther.Core.Devices.XmlSerializers;
using Panther.Core.Model;
using Panther.Core.Providers;
using Panther.Core.Resources;
using Panther.Core.ViewModels;
using System;
using System.Threading.Tasks;

namespace Panther.Core.Services.Products
{
    public class MWPProductServiceVariant : ProductServiceVariantBase
    {
        #region Properties
        public override string VisitHelpHome => LocalStrings.MWP_VisitHelp_Home;
        public override string VisitHelpMedia4KInputModule => LocalStrings.MWP_VisitHelp_Media4KInputModule;
        public override string VisitHelpEncoder100 => LocalStrings.MWP_VisitHelp_Encoder100;
        public override string VisitHelpChooseOperatingMode => LocalStrings.MWP_VisitHelp_ChooseOperatingMode;
        public override string VisitHelpSystemAlertsErrors => LocalStrings.MWP_VisitHelp_SystemAlertsErrors;

        /// <summary>
        /// Parsed from "4.9", so it compares as major 4, minor 9.
        /// </summary>
        public override Version MinimumSupportedAPIVersion { get; set; } = new Version("4.9");

        public override string FileExtension { get; set; } = LocalStrings.Vendor_MWP_FileExtension;
        #endregion

        #region Methods

        protected override void OnInitialise(DeviceController device)
        {
            base.OnInitialise(device);

            // Runs after the base so these values override whatever the base initialisation set.
            ShowWallEditor = false;
            SupportsChoosingOperatingMode = true;
        }

        protected override void OnAssignFileSerializers(DeviceConfigurationSerializer fs)
        {
            base.OnAssignFileSerializers(fs);

            // These four are added on top of the serializers the base registers.
            fs.Serializers.Register(ObjectCreator.Create<CanvasesXmlSerializer>());
            fs.Serializers.Register(ObjectCreator.Create<LayoutsXmlSerializer>());
            fs.Serializers.Register(ObjectCreator.Create<RegionsXmlSerializer>());
            fs.Serializers.Register(ObjectCreator.Create<FrontPanelXmlSerializer>());
        }

        protected override void OnAssignFileSerializerMetaData(DeviceConfigurationSerializer fs)
        {
            // The base is not called, so this manager replaces rather than extends any base setup;
            // the device gets its own separate instance in OnAssignDeviceMetaData.
            fs.MetaDataManager = new MWPMetaDataManager();
        }

        protected override void OnAssignDeviceMetaData(DeviceController device)
        {
            device.MetaDataManager = new MWPMetaDataManager();
        }

        protected override void OnSetupEvents(DeviceController device)
        {
            base.OnSetupEvents(device);

            device.EventManager.Register(ObjectCreator.Create<PresetEvents>());
            device.EventManager.Register(ObjectCreator.Create<FrontPanelEvents>());
            device.EventManager.Register(ObjectCreator.Create<RegionEvents>());
        }

        protected override void OnSetupServices(DeviceController device)
        {
            base.OnSetupServices(device);

            // RegisterType yields a new view model on each resolve, unlike the providers below.
            Mvx.IoCProvider.RegisterType<IDashboardPageViewModel, MWPDashboardPageViewModel>();
            // ConstructAndRegisterSingleton builds the instance now, so these providers exist once
            // per registration and are shared until cleaned up.
            Mvx.IoCProvider.ConstructAndRegisterSingleton<IMWPRegionProvider, MWPRegionProvider>();
            Mvx.IoCProvider.ConstructAndRegisterSingleton<IPresetProvider, MWPPresetProvider>();
            Mvx.IoCProvider.ConstructAndRegisterSingleton<IClonedOutputProvider, MWPClonedOutputProvider>();
            Mvx.IoCProvider.ConstructAndRegisterSingleton<IResolutionManagerProvider, ResolutionManagerProvider>();
        }

        protected override void OnSetupControllers(DeviceController device)
        {
            base.OnSetupControllers(device);

            device.Controllers.Register<IMonitoringSlotController>(ObjectCreator.Create<MonitoringSlotController>());
            device.Controllers.Register<ICheckMessagesController>(ObjectCreator.Create<MWPCheckMessagesController>());
            device.Controllers.Register<IStoryboardController>(ObjectCreator.Create<MWPStoryboardController>());
            device.Controllers.Register<IRegionController>(ObjectCreator.Create<RegionController>());
            device.Controllers.Register<IFrontPanelController>(ObjectCreator.Create<FrontPanelController>());
        }

        protected override void OnCleanUp(DeviceController device)
        {
            // Each CanResolve guard lets cleanup run when a provider was never registered.
            if (Mvx.IoCProvider.CanResolve<IMWPRegionProvider>())
            {
                Mvx.IoCProvider.Resolve<IMWPRegionProvider>().Cleanup();
            }

            if (Mvx.IoCProvider.CanResolve<IPresetProvider>())
            {
                Mvx.IoCProvider.Resolve<IPresetProvider>().Cleanup();
            }

            if (Mvx.IoCProvider.CanResolve<IClonedOutputProvider>())
            {
                Mvx.IoCProvider.Resolve<IClonedOutputProvider>().Cleanup();
            }

            if (Mvx.IoCProvider.CanResolve<IResolutionManagerProvider>())
            {
                Mvx.IoCProvider.Resolve<IResolutionManagerProvider>().CleanUp();
            }

            // Controllers are removed by interface type, matching the keys used in
            // OnSetupControllers.
            device.Controllers.Unregister<IMonitoringSlotController>();
            device.Controllers.Unregister<ICheckMessagesController>();
            device.Controllers.Unregister<IStoryboardController>();
            device.Controllers.Unregister<IRegionController>();
            device.Controllers.Unregister<IFrontPanelController>();

            // Events are removed by string name, unlike registration, which passed instances.
            device.EventManager.Unregister("PRESET");
            device.EventManager.Unregister("FRONTPANEL");
            device.EventManager.Unregister("REGION");

            // The base is called last so MWP parts are torn down before base-level state.
            base.OnCleanUp(device);
        }

        /// <summary>
        /// The role is ignored: every user lands on the dashboard, which the container maps to
        /// MWPDashboardPageViewModel.
        /// </summary>
        public override Type GetLandingPageForUserRole(UserRole userRole)
        {
            var pageToNavigateTo = typeof(IDashboardPageViewModel);
            return pageToNavigateTo;
        }

        protected override Task OnPreConnectedAsync(DeviceController device)
        {
            // CheckForStandbyAsync comes from the base class, so its task is returned without
            // added work.
            return CheckForStandbyAsync(device);
        }

        protected override Task OnConnectedAsync(DeviceController device)
        {
            // Requires the check-messages controller registered in OnSetupControllers, so setup
            // must run before connection completes.
            return device.Controllers.Get<ICheckMessagesController>().CheckMessagesAsync();
        }
        #endregion
    }
}
