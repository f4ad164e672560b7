/*
 * Keeps one MeetingContext built from the device manager's DeviceContext. The constructor stores
 * its services and then calls Initialise to create the context. Cleanup disposes the context and
 * clears it, so Initialise must run again before MeetingContext is used.
 */
using MvvmCross.IoC;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Contexts;
using Panther.Core.MVVM;
using Panther.Core.Services;

namespace Panther.Core.Providers
{
    public class MWPMeetingService: ObservableObject, IMWPMeetingService
    {
        [MvxInject]
        public IDeviceManagerService DeviceManagerService { get; set; }

        [MvxInject]
        public IConfigurationService ConfigurationService { get; set; }

        [MvxInject]
        public IMvxMessenger Messenger { get; set; }

        public MWPMeetingService(IDeviceManagerService deviceManagerService, IConfigurationService configurationService, IMvxMessenger messenger)
        {
            DeviceManagerService = deviceManagerService;
            ConfigurationService = configurationService;
            Messenger = messenger;
            Initialise();
        }

        public MeetingContext MeetingContext { get; set; }

        public void Initialise()
        {
            // The anonymous object carries one member, DeviceContext, read at this moment. If the
            // device manager later swaps its DeviceContext, this context does not see it until
            // Initialise runs again.
            MeetingContext = ObjectCreator.Create<MeetingContext>(new { DeviceManagerService.DeviceContext });
        }
        public void Cleanup()
        {
            // Cleanup assumes Initialise has run. A second call with no Initialise in between
            // finds MeetingContext null.
            MeetingContext.Dispose();
            MeetingContext = null;
        }
    }
}
