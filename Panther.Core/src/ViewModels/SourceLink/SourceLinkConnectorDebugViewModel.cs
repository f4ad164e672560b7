/*
 * Wraps one video input connector for the diagnostics dialog: Create stores it, and SourceLink
 * reads that connector's debug data each time it is read.
 */
namespace Panther.Core.ViewModels.SourceLink
{
    public class SourceLinkConnectorDebugViewModel : BaseViewModel
    {
        public Model.VideoInputConnector Connector { get; set; }

        public Model.SourceLinkDebug SourceLink { get { return Connector.SourceLink; } }

        public void Create(Model.VideoInputConnector connector)
        {
            Connector = connector;
        }
    }
}
