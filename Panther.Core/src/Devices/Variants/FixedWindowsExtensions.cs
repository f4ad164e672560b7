/*
 * Sets the window quality (WDPQ) of fixed windows from how many scalers a video input needs.
 * GetWindowQuality takes the scaler weight of the channel's best quality and multiplies it by the
 * number of linked sources to get the requirement. One overload writes the result to the fixed
 * window found for a channel, the other to a given window. When no quality fits, both fall back to
 * the channel's BestWindowQuality.
 */
using System.Linq;
using Panther.Core.Model;
using Panther.Core.Model.WindowProviders;

namespace Panther.Core.Devices.Variants
{
    public static class FixedWindowsExtensions
    {
        public static void AssignFixedWindowsQuality(this VideoInputConnector channel)
        {
            WindowQuality bestQuality = GetWindowQuality(channel);
            // Only the first fixed window whose Input is this channel is updated.
            var fixedresults = channel.Configuration.FixedWindows.FirstOrDefault(i => i.Input == channel);
            fixedresults.WDPQ = bestQuality?.TypeID ?? channel.BestWindowQuality;
        }

        public static void AssignFixedWindowsQuality(this Window fixedWindow)
        {
            // The window's Input must be a VideoInputConnector for this cast.
            WindowQuality bestQuality = GetWindowQuality((VideoInputConnector)fixedWindow.Input);
            fixedWindow.WDPQ = bestQuality?.TypeID ?? ((VideoInputConnector)fixedWindow.Input).BestWindowQuality;
        }

        private static WindowQuality GetWindowQuality(VideoInputConnector channel)
        {
            ConfigurationInfo configInfo = channel.Configuration.ConfigurationInfo;

            // First requires that a quality with the channel's BestWindowQuality TypeID exist. For
            // example, a weight of 2 with 3 linked sources gives requiredScalers = 6.
            int fixedWindowRectWeight = configInfo.WindowQualities.First(wq => wq.TypeID == channel.BestWindowQuality).ScalerWeight;
            int requiredScalers = fixedWindowRectWeight * channel.NumberOfLinkedSources;
            // Picks the last quality meeting the scaler need, so list order decides which wins;
            // returns null when nothing qualifies, so the callers fall back to the channel's
            // best quality.
            var bestquality = configInfo.WindowQualities.Where(wq => wq.ScalerWeight >= requiredScalers && (!channel.IsSourceLinking || wq.SupportsSourceLinking)).LastOrDefault();

            return bestquality;
        }
    }
}
