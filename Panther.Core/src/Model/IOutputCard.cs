/*
 * Exposes a card's output connectors through a get-only property.
 */
namespace Panther.Core.Model
{
    public interface IOutputCard
    {
        OutputConnectorCollection OutputConnectors { get; }
    }
}
