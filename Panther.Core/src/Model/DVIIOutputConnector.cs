/*
 * Declares DVIIOutputConnector, which adds nothing to the inherited HDCP output connector.
 */
namespace Panther.Core.Model
{
    public class DVIIOutputConnector : HDCPVideoOutputConnector
    {
    }
}
