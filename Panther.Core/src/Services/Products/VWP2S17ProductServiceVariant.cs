/*
 * Second-generation VWP variant built on the VWP1SXX setup. It adds layout and output-sync events,
 * swaps the system-settings serializer for a VP version, and adds output-sync and VWP2 front-panel
 * serializers and VWP2 metadata managers. It also adds its own resolution manager, a source-link
 * input service, and monitoring, sync, front-panel, alert and debug controllers. Marker and
 * guide-line controllers are added only when the connection is not serial. Setup hooks chain to
 * the base first; cleanup removes this class's additions and then calls the base.
 */
using Panther.Core.Devices;
using Panther.Core.Devices.Controllers;
using Panther.Core.Devices.Events;
using Panther.Core.Devices.Metadata;
using Panther.Core.Devices.XmlSerializers;
using Panther.Core.Networking;
using Panther.Core.Providers;
using Panther.Core.Resources;
using MvvmCross;

namespace Panther.Core.Services.Products
{
    public class VWP2S17ProductServiceVariant : VWP1SXXProductServiceVariant
    {
        //--------------------------------------------------------------
        #region Support Methods
        //--------------------------------------------------------------
        protected override void OnSetupEvents(DeviceController device)
        {
            //base events
            base.OnSetupEvents(device);

            //product specific
            device.EventManager.Register(ObjectCreator.Create<LayoutEvents>());
            device.EventManager.Register(ObjectCreator.Create<OutputsSyncEvents>());
        }

        protected override void OnAssignFileSerializers(DeviceConfigurationSerializer fs)
        {
            //base serializers
            base.OnAssignFileSerializers(fs);

            //product specific
            fs.Serializers.Unregister<SystemSettingsXmlSerializer>();
            // The entry stays keyed by SystemSettingsXmlSerializer but holds a
            // VPSystemSettingsXmlSerializer, so a lookup by that key gets the product version; the
            // Unregister just before it clears any existing entry under the key first.
            fs.Serializers.Register<SystemSettingsXmlSerializer>(ObjectCreator.Create<VPSystemSettingsXmlSerializer>());

            fs.Serializers.Register<OutputsSyncXmlSerializer>(ObjectCreator.Create<OutputsSyncXmlSerializer>());

            //product specific file serializers
            fs.Serializers.Register<VWP2FrontPanelXmlSerializer>(ObjectCreator.Create<VWP2FrontPanelXmlSerializer>());
        }

        /// <summary>
        /// Runs after the base has registered VWP1ResolutionManagerProvider for
        /// IResolutionManagerProvider, so the VWP2 provider is the later registration for that
        /// interface.
        /// </summary>
        protected override void OnSetupServices(DeviceController device)
        {
            //base services
            base.OnSetupServices(device);

            //product specific 
            Mvx.IoCProvider.ConstructAndRegisterSingleton<IResolutionManagerProvider, VWP2ResolutionManagerProvider>();
            Mvx.IoCProvider.ConstructAndRegisterSingleton<ISourceLinkInputProvider, SourceLinkInputProvider>();
        }

        protected override void OnSetupControllers(DeviceController device)
        {
            //base controllers
            base.OnSetupControllers(device);

            //product specific
            device.Controllers.Register<IMonitoringSystemController>(ObjectCreator.Create<MonitoringSystemController>());
            // The ILayoutsSyncController key is filled by an OutputsSyncController instance, and
            // cleanup removes it by that interface key.
            device.Controllers.Register<ILayoutsSyncController>(ObjectCreator.Create<OutputsSyncController>());

            //product specific - vwp front panel controller
            device.Controllers.Register<IVWP2FrontPanelController>(ObjectCreator.Create<VWP2FrontPanelController>());

            device.Controllers.Register<ISystemAlertsController>(ObjectCreator.Create<SystemAlertsController>());

            device.Controllers.Register<ISourceLinkDebugController>(ObjectCreator.Create<SourceLinkDebugController>());

            // Serial connections skip markers and guide lines, while the base OnCleanUp
            // unregisters both interfaces whatever the connection type.
            if ((false == (device.Connection is ISerialConnection)))
            {
                device.Controllers.Register<IMarkerController>(ObjectCreator.Create<MarkerController>());
                device.Controllers.Register<IGuideLineController>(ObjectCreator.Create<GuideLineController>());
            }
        }

        protected override void OnAssignFileSerializerMetaData(DeviceConfigurationSerializer fs)
        {
            // Replaces the VWP manager the base would assign, without calling the base.
            fs.MetaDataManager = new VWP2MetaDataManager();
        }

        protected override void OnAssignDeviceMetaData(DeviceController device)
        {
            device.MetaDataManager = new VWP2MetaDataManager();
        }

        /// <summary>
        /// Only the two providers this class adds are cleaned up here. IResolutionManagerProvider
        /// is also cleaned again by the base OnCleanUp that runs afterwards.
        /// </summary>
        protected override void OnCleanUp(DeviceController device)
        {
            //product specific
            if (Mvx.IoCProvider.CanResolve<IResolutionManagerProvider>())
            {
                Mvx.IoCProvider.Resolve<IResolutionManagerProvider>().CleanUp();
            }

            if (Mvx.IoCProvider.CanResolve<ISourceLinkInputProvider>())
            {
                Mvx.IoCProvider.Resolve<ISourceLinkInputProvider>().CleanUp();
            }

            device.Controllers.Unregister<ILayoutsSyncController>();
            
            device.Controllers.Unregister<IVWP2FrontPanelController>();

            device.Controllers.Unregister<ISystemAlertsController>();
            device.Controllers.Unregister<IMonitoringSystemController>();

            device.Controllers.Unregister<ISourceLinkDebugController>();
           
            // These event names are removed before the base removes PRESET and CANVAS.
            device.EventManager.Unregister("LAYOUT");
            device.EventManager.Unregister("OUTPUTS_SYNC");

            //base controllers
            base.OnCleanUp(device);
        }
        #endregion Support Methods

        //--------------------------------------------------------------
        #region Class Member Overrides
        //--------------------------------------------------------------
        public override string VisitHelpHome => LocalStrings.VWP2_VisitHelp_Home;
        public override string VisitHelpMedia4KInputModule => LocalStrings.VWP2_VisitHelp_Media4KInputModule;
        public override string VisitHelpEncoder100 => LocalStrings.VWP2_VisitHelp_Encoder100; 
        public override string VisitHelpSystemAlertsErrors => LocalStrings.VWP2_VisitHelp_SystemAlertsErrors;

        /// <summary>
        /// Requires device API 6.0 or later, compared with 4.11 in the VWP1SXX base, and uses the
        /// VWP2 file extension.
        /// </summary>
        public override System.Version MinimumSupportedAPIVersion { get; set; } = new System.Version("6.0");
        public override string FileExtension { get; set; } = LocalStrings.Vendor_VWP2_FileExtension;
        #endregion Class Member Overrides
    }
}
