/*
 * Card-bound collection of output connectors that inherits the attach and numbering rules of
 * ConnectorCollection.
 */
namespace Panther.Core.Model
{
    public class OutputConnectorCollection : ConnectorCollection<OutputConnector>
    {
        public OutputConnectorCollection(Card card) : base(card) { }
    }
}
