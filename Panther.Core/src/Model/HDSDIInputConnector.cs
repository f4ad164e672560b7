/*
 * SDI input connector whose only change is a default resolution of 1280x720p60.
 */
using Panther.Core.Devices;

namespace Panther.Core.Model
{
    public class HDSDIInputConnector : SDIInputConnector
    {
        public override string DefaultResolution { get { return "1280x720p60"; } }
    }
}
