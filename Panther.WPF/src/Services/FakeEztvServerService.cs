/*
 * Supplies a fixed set of 14 multicast UDP channels. Each run of GetChannelList builds EztvChannel
 * models through the configuration's ModelBuilder, appends them to AllEztvChannels and publishes
 * an EztvChannelDiscoveredMessage for each one. Initialise runs it, and RefreshChannelListAsync
 * runs it again, but only after Initialise.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Extensions;
using Panther.Core.Model;
using Panther.Core.ViewModels.Dialogs.Mediabrowser.MediaProviderViewModels;
using Panther.Core.Services;

namespace Panther.WPF.Services
{
    public class FakeEZTVServerService :IEztvServerService
    {

        readonly IMvxMessenger _messenger;
        readonly IConfigurationService _configurationService;
        bool _initialised;


        public FakeEZTVServerService(IMvxMessenger messenger, IConfigurationService configurationService)
        {
            _messenger = messenger;
            _configurationService = configurationService;
            AllEztvChannels = new List<EztvChannel>();
        }

        public List<EztvChannel> AllEztvChannels { get; }

        /// <summary>
        /// Each call runs GetChannelList again, and nothing clears AllEztvChannels, so calling
        /// Initialise twice leaves 28 channels and publishes 28 messages. GetChannelList has no
        /// await, so it has finished before _initialised is set to true.
        /// </summary>
        public void Initialise()
        {
            _initialised = false;
            GetChannelList().Forget();
            _initialised = true;
        }

        /// <summary>
        /// Appends the same 14 channels again without clearing the list first, so one refresh after
        /// Initialise gives 28 entries.
        /// </summary>
        public async Task<bool> RefreshChannelListAsync()
        {
            if (_initialised)
            {
                await GetChannelList();
                return true;
            }
            return false;
        }

        /// <summary>
        /// List order follows these calls, not the channel numbers: 101 comes first and 100 sixth.
        /// </summary>
        private async Task GetChannelList()
        {
            AddStream(101, @"Dynamic Channel 1", @"udp://225.1.1.1:30120");
            AddStream(105, @"Dynamic Channel 2", @"udp://225.1.1.2:30120");
            AddStream(102, @"Dynamic Channel 3", @"udp://225.1.2.1:30120");
            AddStream(103, @"Dynamic Channel 4", @"udp://225.1.2.2:30120");
            AddStream(104, @"Dynamic Channel 5", @"udp://225.2.1.1:30120");
            AddStream(100, @"Dynamic Channel 6", @"udp://225.2.1.2:30120");
            AddStream(106, @"Dynamic Channel 7", @"udp://225.2.4.1:30120");
            AddStream(107, @"Dynamic Channel 8", @"udp://225.2.4.2:30120");
            AddStream(108, @"Dynamic Channel 9", @"udp://225.2.5.1:30120");
            AddStream(109, @"Dynamic Channel 10", @"udp://225.2.5.2:30120");
            AddStream(110, @"Dynamic Channel 11", @"udp://225.2.6.1:30120");
            AddStream(111, @"Dynamic Channel 12", @"udp://225.2.6.2:30120");
            AddStream(112, @"Dynamic Channel 13", @"udp://225.2.7.1:30120");
            AddStream(113, @"Dynamic Channel 14", @"udp://225.2.7.2:30120");
        }

        /// <summary>
        /// The channel is added to AllEztvChannels before its message is published, so subscribers
        /// already find it in the list.
        /// </summary>
        private void AddStream(int channelNumber, string name, string url)
        {
            EztvChannel tmp = _configurationService.Configuration.ModelBuilder.Create<EztvChannel>(new { _configurationService.Configuration });
            tmp.Name = name;
            tmp.Number = channelNumber;
            tmp.URL = new System.Uri(url);
            AllEztvChannels.Add(tmp);
            _messenger.Publish(new EztvChannelDiscoveredMessage(this, tmp));
        }
    }
}
