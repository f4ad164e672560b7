/*
 * Shared base for the VWP product variants. It fills a device controller and its
 * configuration-file serializer with preset and canvas events, canvas, layout, marker and
 * guide-line serializers, VWP metadata managers, a set of IoC-registered providers, and
 * monitoring, messages and storyboard controllers. Each setup hook calls the base hook first, so
 * shared registrations are in place before these are added. OnCleanUp works in the reverse order:
 * it cleans up each provider that can be resolved, unregisters controllers and events, and calls
 * the base last. The landing page is chosen by user role and defaults to the wall editor.
 */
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
using MvvmCross;

namespace Panther.Core.Services.Products
{
    public abstract class VWP1SXXProductServiceVariant : ProductServiceVariantBase
    {
        //--------------------------------------------------------------
        #region Support Methods
        //--------------------------------------------------------------
        protected override void OnSetupEvents(DeviceController device)
        {
            //base events
            base.OnSetupEvents(device);

            device.EventManager.Register(ObjectCreator.Create<PresetEvents>());
            device.EventManager.Register(ObjectCreator.Create<CanvasEvents>());
        }

        protected override void OnAssignFileSerializers(DeviceConfigurationSerializer fs)
        {
            //base serializers
            base.OnAssignFileSerializers(fs);

            fs.Serializers.Register<CanvasesXmlSerializer>(ObjectCreator.Create<CanvasesXmlSerializer>());
            fs.Serializers.Register<LayoutsXmlSerializer>(ObjectCreator.Create<LayoutsXmlSerializer>());
            fs.Serializers.Register<MarkersXmlSerializer>(ObjectCreator.Create<MarkersXmlSerializer>());
            fs.Serializers.Register<GuideLinesXmlSerializer>(ObjectCreator.Create<GuideLinesXmlSerializer>());
        }

        protected override void OnAssignFileSerializerMetaData(DeviceConfigurationSerializer fs)
        {
            // Metadata managers are assigned directly rather than chained to the base; VWP2S17
            // replaces both with a VWP2 manager in the same way.
            fs.MetaDataManager = new VWPMetaDataManager();
        }

        protected override void OnAssignDeviceMetaData(DeviceController device)
        {
            device.MetaDataManager = new VWPMetaDataManager();
        }

        protected override void OnSetupServices(DeviceController device)
        {
            //base controllers
            base.OnSetupServices(device);

            //Product specific 
            Mvx.IoCProvider.ConstructAndRegisterSingleton<IUndoRedoProvider, UndoRedoProvider>();
            // Unlike its neighbours, this is a type registration rather than a constructed
            // singleton, so MvvmCross builds a new DashboardPageViewModel on each resolve.
            Mvx.IoCProvider.RegisterType<IDashboardPageViewModel, DashboardPageViewModel>();
            // ConstructAndRegisterSingleton builds each provider at once, so their constructors
            // run during setup in this order; subclasses run after this and may register another
            // type for the same interface.
            Mvx.IoCProvider.ConstructAndRegisterSingleton<IAudioProvider, CanvasAudioProvider>();
            Mvx.IoCProvider.ConstructAndRegisterSingleton<IPresetManagerProvider, PresetManagerProvider>();
            Mvx.IoCProvider.ConstructAndRegisterSingleton<IResolutionManagerProvider, VWP1ResolutionManagerProvider>();
            Mvx.IoCProvider.ConstructAndRegisterSingleton<IClonedOutputProvider, VWPClonedOutputProvider>();
            Mvx.IoCProvider.ConstructAndRegisterSingleton<IBandwidthProvider, VWPBandwidthProvider>();
            Mvx.IoCProvider.ConstructAndRegisterSingleton<IWindowPresetAnalyserProvider, WindowPresetAnalyserProvider>();
            Mvx.IoCProvider.ConstructAndRegisterSingleton<IMigrationProvider, VWPMigrationProvider>();
        }

        protected override void OnSetupControllers(DeviceController device)
        {
            //base controllers
            base.OnSetupControllers(device);

            //Product specific 
            device.Controllers.Register<IMonitoringSlotController>(ObjectCreator.Create<MonitoringSlotController>());
            device.Controllers.Register<IMessagesController>(ObjectCreator.Create<MessagesController>());
            device.Controllers.Register<IStoryboardController>(ObjectCreator.Create<StoryboardController>());
        }

        protected override void OnCleanUp(DeviceController device)
        {
            //Product specific 
            if (Mvx.IoCProvider.CanResolve<IUndoRedoProvider>())
            {
                // Each provider is cleaned up only if it can be resolved, so cleanup does not
                // depend on every registration having happened.
                Mvx.IoCProvider.Resolve<IUndoRedoProvider>().CleanUp();
            }

            if (Mvx.IoCProvider.CanResolve<IAudioProvider>())
            {
                Mvx.IoCProvider.Resolve<IAudioProvider>().CleanUp();
            }

            if (Mvx.IoCProvider.CanResolve<IPresetManagerProvider>())
            {
                Mvx.IoCProvider.Resolve<IPresetManagerProvider>().CleanUp();
            }

            if (Mvx.IoCProvider.CanResolve<IResolutionManagerProvider>())
            {
                Mvx.IoCProvider.Resolve<IResolutionManagerProvider>().CleanUp();
            }

            if (Mvx.IoCProvider.CanResolve<IClonedOutputProvider>())
            {
                // This interface names its method Cleanup, unlike the CleanUp used by the other
                // providers.
                Mvx.IoCProvider.Resolve<IClonedOutputProvider>().Cleanup();
            }

            if (Mvx.IoCProvider.CanResolve<IWindowPresetAnalyserProvider>())
            {
                Mvx.IoCProvider.Resolve<IWindowPresetAnalyserProvider>().CleanUp();
            }

            if (Mvx.IoCProvider.CanResolve<IMigrationProvider>())
            {
                Mvx.IoCProvider.Resolve<IMigrationProvider>().CleanUp();
            }

            if (Mvx.IoCProvider.CanResolve<IBandwidthProvider>())
            {
                Mvx.IoCProvider.Resolve<IBandwidthProvider>().CleanUp();
            }

            device.Controllers.Unregister<IMonitoringSlotController>();
            device.Controllers.Unregister<IMessagesController>();
            device.Controllers.Unregister<IStoryboardController>();
            // Markers and guide lines are not registered in this class; VWP2S17 adds them only for
            // non-serial connections, and they are unregistered here for every connection type.
            device.Controllers.Unregister<IMarkerController>();
            device.Controllers.Unregister<IGuideLineController>();
            // Events are removed by name string, after the providers and controllers.
            device.EventManager.Unregister("PRESET");
            device.EventManager.Unregister("CANVAS");

            //base controllers
            base.OnCleanUp(device);
        }
        #endregion Support Methods

        //--------------------------------------------------------------
        #region Support Methods - Override
        //--------------------------------------------------------------

        public override Type GetLandingPageForUserRole(UserRole userRole)
        {
            // Wall editor is the default, so any role not matched below also lands there.
            Type type = typeof(WallEditorPageViewModel);
            switch (userRole) 
            {
                // Only administrators get the dashboard, returned as the IDashboardPageViewModel
                // interface that OnSetupServices registers; the other roles get the concrete
                // WallEditorPageViewModel type.
                case UserRole.Administrator:
                    type = typeof(IDashboardPageViewModel);
                    break;
                case UserRole.PowerUser:
                    type = typeof(WallEditorPageViewModel);
                    break;
                case UserRole.User:
                    type = typeof(WallEditorPageViewModel);
                    break;
            }
             return type;
        }
        #endregion Support Methods - Override

        //--------------------------------------------------------------
        #region Class Member Overrides
        //--------------------------------------------------------------
        public override Version MinimumSupportedAPIVersion { get; set; } = new Version("4.11");
        /// <summary>
        /// Settable auto-properties are initialised here; VWP2S17 overrides them with its own
        /// initialisers, such as API version 6.0 instead of 4.11.
        /// </summary>
        public override string FileExtension { get; set; } = LocalStrings.Vendor_VWP_FileExtension;

        /// <summary>
        /// Help links point at VWP resource strings; VWP2S17 overrides all four with VWP2 strings.
        /// </summary>
        public override string VisitHelpHome => LocalStrings.VWP_VisitHelp_Home;
        public override string VisitHelpMedia4KInputModule => LocalStrings.VWP_VisitHelp_Media4KInputModule;
        public override string VisitHelpEncoder100 => LocalStrings.VWP_VisitHelp_Encoder100;
        public override string VisitHelpSystemAlertsErrors => LocalStrings.VWP_VisitHelp_SystemAlertsErrors;
        #endregion Class Member Overrides
    }
}
