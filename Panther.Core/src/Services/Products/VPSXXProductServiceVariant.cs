/*
 * Shared setup and teardown for the VPS product family: it layers VP-specific event handlers, file
 * serializers, metadata managers, MvvmCross services and device controllers on top of the base
 * variant, and OnCleanUp undoes them. The setup overrides call the base first and add afterwards,
 * while OnCleanUp releases its own providers, controllers and events and calls the base last.
 * Services go into the global Mvx.IoCProvider container, so they are shared across the app rather
 * than held per device. The landing page depends on UserRole, and administrators are sent to the
 * dashboard view model registered here.
 */
using Panther.Core.Providers;
using System;
using Panther.Core.Resources;
using Panther.Core.Model;
using Panther.Core.ViewModels;
using MvvmCross;
using System.IO;
using Panther.Core.Devices;
using Panther.Core.Devices.Controllers;
using Panther.Core.Devices.XmlSerializers;
using Panther.Core.Model.Cards;
using Panther.Core.Devices.Events;
using Panther.Core.Extensions;
using MvvmCross.IoC;
using Panther.Core.Devices.Metadata;
using Panther.Core.Networking;
using Panther.Core.Services;
using Panther.Core.Model.DragAndDrop;

namespace Panther.Core.Services.Products
{
	public abstract class VPSXXProductServiceVariant : ProductServiceVariantBase
	{
		public override string VisitHelpHome => LocalStrings.VP_VisitHelp_Home;
		public override string VisitHelpMedia4KInputModule => LocalStrings.VP_VisitHelp_Media4KInputModule;
		public override string VisitHelpEncoder100 => LocalStrings.VP_VisitHelp_Encoder100;
		public override string VisitHelpSystemAlertsErrors => LocalStrings.VP_VisitHelp_SystemAlertsErrors;

		/// <summary>
		/// These are settable properties with defaults, so code holding the variant can replace the
		/// minimum API version, the list of unsupported build numbers or the file extension after
		/// construction.
		/// </summary>
		public override Version MinimumSupportedAPIVersion { get; set; } = new Version("1.3.1");
		public override int[] UnsupportedBPVersions { get; set; } = new int[] { 9680, 9733, 9835, 9837 };
		public override string FileExtension { get; set; } = LocalStrings.Vendor_VP_FileExtension;

		/// <summary>
		/// Base handlers are registered first, then the VP event sets, each built through
		/// ObjectCreator.
		/// </summary>
		protected override void OnSetupEvents(DeviceController device)
		{
			base.OnSetupEvents(device);

			device.EventManager.Register(ObjectCreator.Create<PresetEvents>());
			device.EventManager.Register(ObjectCreator.Create<CanvasEvents>());
			device.EventManager.Register(ObjectCreator.Create<LayoutEvents>());
			device.EventManager.Register(ObjectCreator.Create<OutputsSyncEvents>());
			device.EventManager.Register(ObjectCreator.Create<CanvasOptionsEvents>());
			device.EventManager.Register(ObjectCreator.Create<MediaStorageEvents>());
			device.EventManager.Register(ObjectCreator.Create<MediaPlayerEvents>());
			device.EventManager.Register(ObjectCreator.Create<ModuleCoreTemperatureEvents>());
		}

		protected override void OnAssignFileSerializers(DeviceConfigurationSerializer fs)
		{
			base.OnAssignFileSerializers(fs);
			fs.Serializers.Register(ObjectCreator.Create<CanvasesXmlSerializer>());
			fs.Serializers.Register(ObjectCreator.Create<LayoutsXmlSerializer>());
			fs.Serializers.Register(ObjectCreator.Create<MarkersXmlSerializer>());
			fs.Serializers.Register(ObjectCreator.Create<GuideLinesXmlSerializer>());

			// The entry keyed by SystemSettingsXmlSerializer is removed first and the VP subclass
			// is registered under that same key, so code asking for the system settings serializer
			// gets the VP version.
			fs.Serializers.Unregister<SystemSettingsXmlSerializer>();
			fs.Serializers.Register<SystemSettingsXmlSerializer>(ObjectCreator.Create<VPSystemSettingsXmlSerializer>());

			fs.Serializers.Register(ObjectCreator.Create<OutputsSyncXmlSerializer>());
			fs.Serializers.Register(ObjectCreator.Create<CanvasOptionsXmlSerializer>());

			fs.Serializers.Register(ObjectCreator.Create<VPFrontPanelXmlSerializer>());
		}

		/// <summary>
		/// Base is not called; the serializer gets its own VPMetaDataManager instance, separate
		/// from the one OnAssignDeviceMetaData gives the device.
		/// </summary>
		protected override void OnAssignFileSerializerMetaData(DeviceConfigurationSerializer fs)
		{
			fs.MetaDataManager = new VPMetaDataManager();
		}

		protected override void OnAssignDeviceMetaData(DeviceController device)
		{
			device.MetaDataManager = new VPMetaDataManager();
		}

		/// <summary>
		/// ConstructAndRegisterSingleton builds each provider at once and keeps one instance in the
		/// global container; these are the providers OnCleanUp later resolves and cleans up.
		/// </summary>
		protected override void OnSetupServices(DeviceController device)
		{
			base.OnSetupServices(device);
			Mvx.IoCProvider.ConstructAndRegisterSingleton<IUndoRedoProvider, UndoRedoProvider>();
			// Registered as a type, not a singleton, so each resolve of IDashboardPageViewModel
			// creates a new view model; GetLandingPageForUserRole returns this interface for
			// administrators.
			Mvx.IoCProvider.RegisterType<IDashboardPageViewModel, DashboardPageViewModel>();
			Mvx.IoCProvider.ConstructAndRegisterSingleton<IAudioProvider, CanvasAudioProvider>();
			Mvx.IoCProvider.ConstructAndRegisterSingleton<ICanvasCutToBlackProvider, CanvasCutToBlackProvider>();
			Mvx.IoCProvider.ConstructAndRegisterSingleton<IPresetManagerProvider, PresetManagerProvider>();
			Mvx.IoCProvider.ConstructAndRegisterSingleton<ILabelManagerProvider, LabelManagerProvider>();
			Mvx.IoCProvider.ConstructAndRegisterSingleton<IClonedOutputProvider, VWPClonedOutputProvider>();
			Mvx.IoCProvider.ConstructAndRegisterSingleton<IBandwidthProvider, VWPBandwidthProvider>();
			Mvx.IoCProvider.ConstructAndRegisterSingleton<IWindowParentPropertyProvider, WindowParentPropertyProvider>();
			Mvx.IoCProvider.ConstructAndRegisterSingleton<IWindowPresetAnalyserProvider, WindowPresetAnalyserProvider>();
			Mvx.IoCProvider.ConstructAndRegisterSingleton<IMigrationProvider, VWPMigrationProvider>();
			Mvx.IoCProvider.ConstructAndRegisterSingleton<IResolutionManagerProvider, VWP2ResolutionManagerProvider>();
			Mvx.IoCProvider.ConstructAndRegisterSingleton<ISourceLinkInputProvider, SourceLinkInputProvider>();
		}

		/// <summary>
		/// Base controllers are registered first, then the VP controllers, each keyed by its
		/// interface.
		/// </summary>
		protected override void OnSetupControllers(DeviceController device)
		{
			base.OnSetupControllers(device);
			device.Controllers.Register<IMonitoringSlotController>(ObjectCreator.Create<MonitoringSlotController>());
			device.Controllers.Register<IMessagesController>(ObjectCreator.Create<MessagesController>());
			device.Controllers.Register<IStoryboardController>(ObjectCreator.Create<StoryboardController>());
			device.Controllers.Register<IMonitoringSystemController>(ObjectCreator.Create<MonitoringSystemController>());
			device.Controllers.Register<ILayoutsSyncController>(ObjectCreator.Create<OutputsSyncController>());
			device.Controllers.Register<ICanvasesOptionsController>(ObjectCreator.Create<CanvasOptionsController>());
			device.Controllers.Register<IFrontPanelController>(ObjectCreator.Create<FrontPanelController>());
			device.Controllers.Register<ISystemAlertsController>(ObjectCreator.Create<SystemAlertsController>());
			device.Controllers.Register<ISourceLinkDebugController>(ObjectCreator.Create<SourceLinkDebugController>());
			// Only register Markers and Guide Lines if not a serial connection.
			if (!(device.Connection is ISerialConnection))
			{
				// These two are the only conditional registrations; OnCleanUp still unregisters
				// both without checking the connection type.
				device.Controllers.Register<IMarkerController>(ObjectCreator.Create<MarkerController>());
				device.Controllers.Register<IGuideLineController>(ObjectCreator.Create<GuideLineController>());
			}
		}

		/// <summary>
		/// Teardown runs in the reverse order of setup: providers first, then controllers, then
		/// events, and the base cleanup last.
		/// </summary>
		protected override void OnCleanUp(DeviceController device)
		{
			// Each provider is resolved only when CanResolve reports it registered, so cleanup
			// does not throw when none or only some of them were registered.
			if (Mvx.IoCProvider.CanResolve<IUndoRedoProvider>())
				Mvx.IoCProvider.Resolve<IUndoRedoProvider>().CleanUp();

			if (Mvx.IoCProvider.CanResolve<IAudioProvider>())
				Mvx.IoCProvider.Resolve<IAudioProvider>().CleanUp();
			if (Mvx.IoCProvider.CanResolve<ICanvasCutToBlackProvider>())
				Mvx.IoCProvider.Resolve<ICanvasCutToBlackProvider>().CleanUp();
			if (Mvx.IoCProvider.CanResolve<IPresetManagerProvider>())
				Mvx.IoCProvider.Resolve<IPresetManagerProvider>().CleanUp();
			if (Mvx.IoCProvider.CanResolve<ILabelManagerProvider>())
				Mvx.IoCProvider.Resolve<ILabelManagerProvider>().CleanUp();
			if (Mvx.IoCProvider.CanResolve<IResolutionManagerProvider>())
				Mvx.IoCProvider.Resolve<IResolutionManagerProvider>().CleanUp();
			if (Mvx.IoCProvider.CanResolve<IClonedOutputProvider>())
				Mvx.IoCProvider.Resolve<IClonedOutputProvider>().Cleanup();
			if (Mvx.IoCProvider.CanResolve<IWindowPresetAnalyserProvider>())
				Mvx.IoCProvider.Resolve<IWindowPresetAnalyserProvider>().CleanUp();
			if (Mvx.IoCProvider.CanResolve<IMigrationProvider>())
				Mvx.IoCProvider.Resolve<IMigrationProvider>().CleanUp();
			if (Mvx.IoCProvider.CanResolve<IBandwidthProvider>())
				Mvx.IoCProvider.Resolve<IBandwidthProvider>().CleanUp();
			if (Mvx.IoCProvider.CanResolve<ISourceLinkInputProvider>())
				Mvx.IoCProvider.Resolve<ISourceLinkInputProvider>().CleanUp();
			if (Mvx.IoCProvider.CanResolve<IWindowParentPropertyProvider>())
				Mvx.IoCProvider.Resolve<IWindowParentPropertyProvider>().CleanUp();

			device.Controllers.Unregister<IMonitoringSlotController>();
			device.Controllers.Unregister<IMessagesController>();
			device.Controllers.Unregister<IStoryboardController>();
			device.Controllers.Unregister<IMarkerController>();
			device.Controllers.Unregister<IGuideLineController>();
			device.Controllers.Unregister<ILayoutsSyncController>();
			device.Controllers.Unregister<ICanvasesOptionsController>();
			device.Controllers.Unregister<IFrontPanelController>();
			device.Controllers.Unregister<ISystemAlertsController>();
			device.Controllers.Unregister<IMonitoringSystemController>();
			device.Controllers.Unregister<ISourceLinkDebugController>();

			// Event sets are removed by string name here, while setup registered them as objects.
			device.EventManager.Unregister("PRESET");
			device.EventManager.Unregister("CANVAS");
			device.EventManager.Unregister("LAYOUT");
			device.EventManager.Unregister("OUTPUTS_SYNC");
			device.EventManager.Unregister("CANVAS_OPTIONS");

			// Base cleanup runs last, after the VP-specific parts added on top of it are gone.
			base.OnCleanUp(device);
		}

		/// <summary>
		/// Administrator maps to IDashboardPageViewModel; PowerUser, User and any other role keep
		/// the default WallEditorPageViewModel. For example, UserRole.User hits the empty case and
		/// returns typeof(WallEditorPageViewModel).
		/// </summary>
		public override Type GetLandingPageForUserRole(UserRole userRole)
		{
			var type = typeof(WallEditorPageViewModel);
			switch (userRole)
			{
				case UserRole.Administrator:
					// An interface type is returned here; resolving it relies on the RegisterType
					// call in OnSetupServices.
					type = typeof(IDashboardPageViewModel);
					break;
				case UserRole.PowerUser:
				case UserRole.User:
					break;
			}
			return type;
		}
	}
}
