using Panther.Core.Devices;
using Panther.Core.Devices.Controllers;
using Panther.Core.Devices.Scoping;
using Panther.Core.Devices.XmlSerializers;
using Panther.Core.Model;
using Panther.Core.Providers;
using Panther.Core.ViewModels.Dialogs;
using Panther.Core.Devices.Events;
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Panther.Core.Extensions;
using MvvmCross;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Configurations;
using System.Collections.Concurrent;
using MvvmCross.IoC;
using System.Runtime.CompilerServices;

namespace Panther.Core.Services.Products
{
    /// <summary>
    /// Product-specific base that builds the configuration and file serializer, prepares and cleans
    /// up the connected device, and handles waking a device from standby. Subclasses supply version
    /// limits, help links, the file extension and meta data, and override the virtual hooks.
    /// </summary>
    public abstract class ProductServiceVariantBase
    {
        /// <summary>
        /// Specify the minimum version the device needs to be in order to support Panther's API.
        /// </summary>
        public abstract Version MinimumSupportedAPIVersion { get; set; }

        /// <summary>
        /// BlueprintV2 version(s) that cannot be supported (e.g. 4001).
        /// </summary>
        public virtual int[] UnsupportedBPVersions { get; set; } = [];

        /// <summary>
        /// Gets the visit help home url appropriate to the device.
        /// </summary>
        public abstract string VisitHelpHome { get; }

        /// <summary>
        /// Gets the visit help Media 4K Input Module url appropriate to the device.
        /// </summary>
        public abstract string VisitHelpMedia4KInputModule { get; }

        /// <summary>
        /// Gets the visit help Encoder 100 module url appropriate to the device.
        /// </summary>
        public abstract string VisitHelpEncoder100 { get; }

        /// <summary>
        /// Gets the visit help system alerts/errors url appropriate to the device.
        /// </summary>
        public virtual string VisitHelpSystemAlertsErrors { get; }

        /// <summary>
        /// Gets the visit help choose operating mode url appropriate to the device.
        /// </summary>
        public virtual string VisitHelpChooseOperatingMode { get; }

        /// <summary>
        /// Gets or sets whether the wall editor is visible.
        /// </summary>
        public virtual bool ShowWallEditor { get; set; } = true;

        /// <summary>
        /// Gets or sets whether the user can choose the device's operating mode.
        /// </summary>
        public bool SupportsChoosingOperatingMode { get; set; }

        /// <summary>
        /// Gets the default file extension appropriate to the device.
        /// </summary>
        public abstract string FileExtension { get; set; }

        /// <summary>
        /// Gets the state service to operate on the device.
        /// </summary>
        [MvxInject]
        public ConfigurationService ConfigurationService { get; set; }

        /// <summary>
        /// Gets the device manager service to access the device.
        /// </summary>
        [MvxInject]
        public IDeviceManagerService DeviceManagerService { get; set; }

        /// <summary>
        /// Gets the application service for a centralise viewmodel access.
        /// </summary>
        [MvxInject]
        public IApplicationService ApplicationService { get; set; }

        /// <summary>
        /// One minute, expressed in milliseconds (60000) for the timeout extension.
        /// </summary>
        public int StandbyOperationTimeout { get; } = (int)TimeSpan.FromMinutes(1).TotalMilliseconds;

        #region Configuration

        /// <summary>
        /// Creates <see cref="IConfiguration"/> for current device.
        /// </summary>
        public IConfiguration CreateConfiguration()
        {
            return OnCreateConfiguration();
        }

        protected virtual IConfiguration OnCreateConfiguration()
        {
            // Default configuration type. A product overrides this hook to return its own
            // configuration.
            return ObjectCreator.Create<DeviceConfiguration>();
        }

        /// <summary>
        /// Defines the <see cref="DeviceConfigurationSerializer"/> to be used.
        /// </summary>
        public DeviceConfigurationSerializer CreateFileSerializer()
        {
            // The steps run in a fixed order: create, register section serializers, then apply
            // product meta data. Meta data is therefore assigned to a serializer that already
            // holds its sections.
            var result = OnCreateFileSerializer();
            OnAssignFileSerializers(result);
            OnAssignFileSerializerMetaData(result);
            return result;
        }

        protected virtual DeviceConfigurationSerializer OnCreateFileSerializer()
        {
            // Default serializer instance. Its section serializers and meta data are added
            // afterwards by CreateFileSerializer.
            return ObjectCreator.Create<DeviceConfigurationSerializer>();
        }

        protected virtual void OnAssignFileSerializers(DeviceConfigurationSerializer fs)
        {
            // Each section serializer is registered under its own type. Overrides can call the
            // base and add or replace entries.
            fs.Serializers.Register<SystemSettingsXmlSerializer>(ObjectCreator.Create<SystemSettingsXmlSerializer>());
            fs.Serializers.Register<SecuritySettingsXmlSerializer>(ObjectCreator.Create<SecuritySettingsXmlSerializer>());
            fs.Serializers.Register<EthernetSettingsXmlSerializer>(ObjectCreator.Create<EthernetSettingsXmlSerializer>());
            fs.Serializers.Register<TimeSettingsXmlSerializer>(ObjectCreator.Create<TimeSettingsXmlSerializer>());
            fs.Serializers.Register<NetworkClientsSettingsXmlSerializer>(ObjectCreator.Create<NetworkClientsSettingsXmlSerializer>());
            fs.Serializers.Register<SystemServicesSettingsXmlSerializer>(ObjectCreator.Create<SystemServicesSettingsXmlSerializer>());
            fs.Serializers.Register<ResourcesXmlSerializer>(ObjectCreator.Create<ResourcesXmlSerializer>());
            fs.Serializers.Register<SlotsXmlSerializer>(ObjectCreator.Create<SlotsXmlSerializer>());
            fs.Serializers.Register<WindowsXmlSerializer>(ObjectCreator.Create<WindowsXmlSerializer>());
            fs.Serializers.Register<LabelsXmlSerializer>(ObjectCreator.Create<LabelsXmlSerializer>());
            fs.Serializers.Register<StoryboardsXmlSerializer>(ObjectCreator.Create<StoryboardsXmlSerializer>());
        }

        public void ConfigurationLoaded(DeviceConfiguration configuration)
        {
            OnConfigurationLoaded(configuration);
        }

        protected virtual async Task OnConfigurationLoaded(DeviceConfiguration configuration)
        {
        }

        #endregion

        #region Device Setup and Cleanup

        /// <summary>
        /// Initialises the <see cref="IDeviceService"/> with appropriate product-specific services applied. Called after
        /// API has been determined by looking at version number.
        /// </summary>
        public void Initialise()
        {
            // The hooks run in this order, each on the same device instance: version limits, meta
            // data, services, events, controllers. Reordering changes what each hook can find
            // already set up.
            var device = DeviceManagerService.DeviceContext.Device;

            OnInitialise(device);

            OnAssignDeviceMetaData(device);

            OnSetupServices(device);

            OnSetupEvents(device);

            OnSetupControllers(device);
        }

        /// <summary>
        /// Assigns product-specific meta data to the file serializer.
        /// </summary>
        protected abstract void OnAssignFileSerializerMetaData(DeviceConfigurationSerializer fs);

        /// <summary>
        /// Assigns product-specific meta data to the device.
        /// </summary>
        protected abstract void OnAssignDeviceMetaData(DeviceController device);

        /// <summary>
        /// Assigns the supported API version limits to the device.
        /// </summary>
        protected virtual void OnInitialise(DeviceController device)
        {
            // The version limits are copied from this variant onto the device before any other
            // setup step runs.
            device.MinimumSupportedAPIVersion = MinimumSupportedAPIVersion;
            device.UnsupportedBPVersions = UnsupportedBPVersions;
        }

        /// <summary>
        /// Registers the controllers for a specific product.
        /// </summary>
        protected virtual void OnSetupControllers(DeviceController device)
        {
        }

        /// <summary>
        /// Registers and directs events from controllers and services.
        /// </summary>
        protected virtual void OnSetupEvents(DeviceController device)
        {
        }

        /// <summary>
        /// Registers services on the device controller.
        /// </summary>
        protected virtual void OnSetupServices(DeviceController device)
        {
        }

        /// <summary>
        /// Disconnects the product. Called when device service disconnected.
        /// </summary>
        public void CleanUp()
        {
            var device = DeviceManagerService.DeviceContext.Device;
            OnCleanUp(device);
        }

        /// <summary>
        /// Disconnects the product. Called when device service disconnected.
        /// </summary>
        protected virtual void OnCleanUp(DeviceController device)
        {
        }

        public async Task ConnectedAsync()
        {
            var device = DeviceManagerService.DeviceContext.Device;

            await OnConnectedAsync(device);
        }

        /// <summary>
        /// Connects the product. Called after device service has connected.
        /// </summary>
        protected virtual async Task OnConnectedAsync(DeviceController device)
        {
        }

        #endregion

        #region Navigation

        /// <summary>
        /// Gets the landing page for the given <see cref="UserRole"/>.
        /// </summary>
        public virtual Type GetLandingPageForUserRole(UserRole userRole)
        {
            // Null means this variant gives no landing page for the role.
            return null;
        }

        #endregion

        public async Task PreConnectedAsync()
        {
            var device = DeviceManagerService.DeviceContext.Device;

            // The version check runs before the subclass hook. If the check throws,
            // OnPreConnectedAsync is not reached.
            await device.Controllers.Get<ISystemController>().SnapshotCheckVersionSupported();

            await OnPreConnectedAsync(device);
        }

        /// <summary>
        /// Connects the product. Called after device service has connected.
        /// </summary>
        protected virtual async Task OnPreConnectedAsync(DeviceController device)
        {
        }

        /// <summary>
        /// Transitions the device out of standby, if the user agrees.
        /// </summary>
        public async Task CheckForStandbyAsync(DeviceController device)
        {
            // The messenger is resolved here so that the waiter below listens on the same channel
            // as the device power events.
            var messenger = Mvx.IoCProvider.Resolve<IMvxMessenger>();

            // The waiter subscribes before ExitStandbyAsync is requested, so a Resumed message
            // sent soon after the request is not missed. Moving this line below the exit call
            // would risk waiting for an event that has already passed. It is disposed on every
            // exit path, including the early return.
            using var resumingWaiter = new WaitForEvent<DevicePowerModeChangedMessage>(messenger, e => e.DevicePowerModes == DevicePowerModes.Resumed);

            var standbyMode = await device.Controllers.Get<ISystemController>().GetStandbyMode();

            // Only a device whose standby mode is On gets the prompt. Any other mode returns
            // without a dialog or a state change.
            if (standbyMode != StandbyMode.On)
                return;

            var standbyResult = await Mvx.IoCProvider.Resolve<IInteractionService>().ShowContentDialogAsync(
                "Device in standby mode",
                "Your device is in standby mode.\n\nWould you like to power on your device?", MessageDialogOptions.AffirmativeAndNegative,
                new DialogSettings() { AffirmativeButtonText = "Yes, power on", NegativeButtonText = "No, disconnect" });

            // Declining cancels the surrounding flow by throwing rather than returning, so the
            // caller stops. Standby is left unchanged.
            if (standbyResult == MessageDialogButtons.Negative)
                throw new OperationCanceledException();

            await DeviceManagerService.DeviceContext.State.ExitStandbyAsync();

            using var progressDialogViewModel = ObjectCreator.CreateAndStart<ProgressDialogViewModel>();
            progressDialogViewModel.Title = "Powering on";
            progressDialogViewModel.Message = "Your device is powering on.";
            progressDialogViewModel.Status = "Please wait...";

            Mvx.IoCProvider.Resolve<IInteractionService>().ShowProgressDialog(progressDialogViewModel);

            // The wait is capped at StandbyOperationTimeout (60000 ms). The message text goes with
            // the timeout if no Resumed message arrives in that time. The progress dialog stays up
            // until the method exits.
            await resumingWaiter.WaitAsync().TimeoutAsync(StandbyOperationTimeout, CancellationToken.None, "Timed out waiting for resuming event.");

            // The local configuration is updated to record standby as Off, matching the resumed
            // device. The update runs inside a SuspendImmediateMode scope on the device. The
            // null-conditionals skip it when the device, configuration or system settings is null.
            using var scopedMode = new SuspendImmediateMode(device);
            device?.Configuration?.SystemSettings?.SetPropertyFromString(nameof(SystemSettings.StandbyMode), StandbyMode.Off.ToString(), true);
        }
    }
}
