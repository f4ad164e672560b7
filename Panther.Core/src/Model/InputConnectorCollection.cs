/*
 * Card-bound collection of input connectors that inherits the attach and numbering rules of
 * ConnectorCollection.
 */
namespace Panther.Core.Model
{
    public class InputConnectorCollection : ConnectorCollection<InputConnector>
    {
        public InputConnectorCollection(Card card) : base(card) { }
    }
}
