/*
 * A placeholder card bound to Slot.NullSlot, with CardType set to DeviceModel.NULL rather than its
 * own CardTypeID; it draws no power and yields no connectors.
 */
using System.Collections.Generic;

namespace Panther.Core.Model;

[CardType(CardTypeID)]
public class NullCard : Card
{
    public const string CardTypeID = "NULL";

    public NullCard()
    {
        SetValue(DeviceModel.NULL, nameof(CardType), force: true);
        SetValue(Slot.NullSlot, nameof(Slot), force: true);
    }

    public override int PowerUsageWatts => 0;
        
    public override IEnumerable<Connector> GetConnectors()
    {
        yield break;
    }
}
