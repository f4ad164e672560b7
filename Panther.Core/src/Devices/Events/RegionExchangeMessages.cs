using MvvmCross.Plugin.Messenger;
using Panther.Core.Model;

namespace Panther.Core.Devices.Events
{
    /// <summary>
    /// Two regions are about to swap their sources; NewRegion is null when there is none to swap with.
    /// </summary>
    public class RegionExchangingMessage : MvxMessage
    {
        public RegionExchangingMessage(object sender, Region region, Region newRegion) : base(sender)
        {
            Region = region;
            NewRegion = newRegion;
        }

        public Region Region { get; }

        public Region NewRegion { get; }
    }

    /// <summary>
    /// Two regions have swapped their sources.
    /// </summary>
    public class RegionExchangedMessage : MvxMessage
    {
        public RegionExchangedMessage(object sender, Region region, Region newRegion) : base(sender)
        {
            Region = region;
            NewRegion = newRegion;
        }

        public Region Region { get; }

        public Region NewRegion { get; }
    }
}
