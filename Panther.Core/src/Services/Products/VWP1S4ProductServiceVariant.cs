/*
 * Extends the VWP1SXX product setup with front-panel support: an event set, an XML file
 * serializer, a controller and a window-preset analyser service. Each setup override calls the
 * base first, so the shared registrations exist before the product-specific ones are added.
 * Cleanup runs the other way round, removing the front-panel items before handing off to the base.
 */
using Panther.Core.Devices;
using Panther.Core.Devices.Controllers;
using Panther.Core.Devices.Events;
using Panther.Core.Devices.XmlSerializers;
using Panther.Core.Providers;
using MvvmCross;

namespace Panther.Core.Services.Products
{
    public class VWP1S4ProductServiceVariant : VWP1SXXProductServiceVariant
    {
        //--------------------------------------------------------------
        #region Support Methods
        //--------------------------------------------------------------
        protected override void OnSetupEvents(DeviceController device)
        {
            //base events
            base.OnSetupEvents(device);

            //product specific
            device.EventManager.Register(ObjectCreator.Create<FrontPanelEvents>());
        }

        protected override void OnAssignFileSerializers(DeviceConfigurationSerializer fs)
        {
            //base serializers
            base.OnAssignFileSerializers(fs);

            //product specific
            fs.Serializers.Register<FrontPanelXmlSerializer>(ObjectCreator.Create<FrontPanelXmlSerializer>());
        }

        /// <summary>
        /// The base call already registers IWindowPresetAnalyserProvider with the same
        /// WindowPresetAnalyserProvider type, so this runs a second registration for that interface
        /// after the base returns.
        /// </summary>
        protected override void OnSetupServices(DeviceController device)
        {
            //base controllers
            base.OnSetupServices(device);

            //product specific
            Mvx.IoCProvider.ConstructAndRegisterSingleton<IWindowPresetAnalyserProvider, WindowPresetAnalyserProvider>();
        }

        protected override void OnSetupControllers(DeviceController device)
        {
            //base controllers
            base.OnSetupControllers(device);

            //product specific
            device.Controllers.Register<IFrontPanelController>(ObjectCreator.Create<FrontPanelController>());
        }

        /// <summary>
        /// Cleanup order mirrors setup in reverse: the product's own controller and events go
        /// first, then the base removes its registrations.
        /// </summary>
        protected override void OnCleanUp(DeviceController device)
        {
            //product specific
            device.Controllers.Unregister<IFrontPanelController>();
            // Event sets are removed by a name string rather than by type, unlike controllers,
            // which are unregistered by interface.
            device.EventManager.Unregister("FRONTPANEL");

            //base controllers
            base.OnCleanUp(device);
        }
        #endregion Support Methods

        //--------------------------------------------------------------
        #region Support Methods - Override
        //--------------------------------------------------------------
        protected override System.Threading.Tasks.Task OnPreConnectedAsync(DeviceController device)
        {
            // Before a connection completes, this variant only checks for standby and does not
            // call base.OnPreConnectedAsync.
            return CheckForStandbyAsync(device);
        }
        #endregion Support Methods - Override
    }
}
