using Panther.Core.Attributes;
using Panther.Core.Common;
using Panther.Core.Config.Enum;
using Panther.Core.Control;
using Panther.Core.Message;
using Panther.Core.Messenger;
using System.Collections.Generic;

namespace Panther.Core.Model;

/// <summary>
/// Sentinel card tied to Slot.NullSlot; unlike NoCard it sets no allowed category and no VPS
/// support interface.
/// </summary>
[CardType(CardTypeID)]
public class NullCard : Card
{
    public const string CardTypeID = "NULL";

    public NullCard()
    {
        // CardType is set from DeviceModel.NULL rather than from CardTypeID.
        SetValue(DeviceModel.NULL, nameof(CardType), force: true);
        SetValue(Slot.NullSlot, nameof(Slot), force: true);
    }

    public override int PowerUsageWatts => 0;
        
    public override IEnumerable<Connector> GetConnectors()
    {
        yield break;
    }
}
