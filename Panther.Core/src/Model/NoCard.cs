/*
 * Marks an empty slot: it is allowed in input or output slots, draws no power and yields no
 * connectors, so code that walks GetConnectors finds nothing here.
 */
using System.Collections.Generic;

namespace Panther.Core.Model;

[CardType(CardTypeID)]
public class NoCard : Card, IVPS10SupportCard
{
    public const string CardTypeID = "NO CARD";

    public NoCard()
    {
        SetValue(AllowedCardCategory.Input | AllowedCardCategory.Output, nameof(AllowedCardCategory), force: true);
        SetValue(CardTypeID, nameof(CardType), force: true);
    }

    public override int PowerUsageWatts => 0;

    public override IEnumerable<Connector> GetConnectors()
    {
        yield break;
    }
}
