/*
 * SPDIF output that inherits all of AudioOutputConnector's behaviour and adds the
 * IVPSPDIFOutputConnector interface.
 */
namespace Panther.Core.Model
{
    public class SPDIFOutputConnector : AudioOutputConnector, IVPSPDIFOutputConnector
    {
        public SPDIFOutputConnector() : base()
        {
        }
    }
}
