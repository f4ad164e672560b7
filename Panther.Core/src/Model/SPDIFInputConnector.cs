/*
 * SPDIF input connector that adds nothing to AudioInputConnector.
 */
namespace Panther.Core.Model
{
    public class SPDIFInputConnector : AudioInputConnector
    {
        public SPDIFInputConnector() : base()
        {
        }
    }
}
