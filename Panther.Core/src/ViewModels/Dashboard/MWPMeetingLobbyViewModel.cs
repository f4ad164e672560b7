/*
 * Shows how many video inputs are connected and lets the user ask for the lobby view. The count is
 * recomputed from the configuration on every read. A video input connection message raises a
 * change notification so that bindings read the count again. RequestLobby reports usage and then
 * publishes a RequestLobbyMessage.
 */
using MvvmCross.Plugin.Messenger;
using Panther.Core.Contexts;
using Panther.Core.Model;
using Panther.Core.Providers;
using System.Linq;
using MvvmCross.IoC;

namespace Panther.Core.ViewModels.Dashboard
{
    public class MWPMeetingLobbyViewModel : BaseViewModel
    {

        private MvxSubscriptionToken _videoInputConnectionMessageToken;

        [MvxInject]
        public IMWPMeetingService MeetingService { get; set; }

        public int NumberOfParticipants => ConfigurationService.Configuration.AllVideoInputs.Where(v => v.IsConnected).Count();

        public override void Start()
        {
            base.Start();

            // Keeping the token in a field keeps the subscription alive for the life of this view
            // model.
            _videoInputConnectionMessageToken = Messenger.Subscribe<VideoInputConnectionChangedMessage>(DoVideoInputConnectionChanged);
        }

        private void DoVideoInputConnectionChanged(VideoInputConnectionChangedMessage obj)
        {
            RaisePropertyChanged(nameof(NumberOfParticipants));
        }

        [WCCommand]
        public void RequestLobby()
        {
            UsageReporting.ReportUsage("MWP_Dashboard_SelectLobby", "");
            Messenger.Publish(new RequestLobbyMessage(this));
        }
    }
}
