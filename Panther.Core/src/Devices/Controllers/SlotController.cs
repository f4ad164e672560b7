/*
 * Mirrors the device's slots, their cards and the cards' connectors into
 * Device.Configuration.Slots, and pushes every connector back. A pull rebuilds the slot list. It
 * reads a card only for slot lines marked with DeviceModel.MoreData, then reads all input
 * connectors before any output connectors. A card read builds the card through CardFactory from
 * the reported Cardtype and deserialises it. It then loads any Media4K settings and the card data.
 * After a pull, three checks walk the freshly read slots and publish messenger alerts for module
 * errors, over-temperature and output memory status.
 */
using System.Linq;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Devices.Events;
using Panther.Core.Extensions;
using Panther.Core.Messaging.Messages;
using Panther.Core.Model;
using System.Threading.Tasks;
using System.Xml.Linq;
using Panther.Core.Devices.Scoping;
using Panther.Core.Model.Cards;

namespace Panther.Core.Devices.Controllers;

public class SlotController : PushPullController, ISlotController
{
    public override int PullOrder => 500;
    public override int PushOrder => 500;

    protected override async Task OnPullAsync()
    {
        await GetAsync();
    }

    protected override async Task OnAfterPullAsync()
    {
        // These run after the pull so they see the cards and card data just read. Each check
        // publishes only when Messenger is not null.
        await CheckModuleStatusAsync();
        await CheckModuleAlertsAsync();
        await CheckMemoryStatusAsync();
    }
    protected override async Task OnPushAsync()
    {
        await PutAsync();
    }

    public async Task PutAsync()
    {
        // Every slot is pushed whether or not it changed, one after another.
        foreach (var item in Device.Configuration.Slots)
        {
            await PutAsync(item);
        }
    }

    public async Task PushConnectorAsync(Connector connector)
    {
        // The using block ends the suspension even if PutConnector throws. AcceptChanges is
        // reached only after a put that did not throw.
        using (new SuspendUndoCapturing(Device.Configuration))
        {
            await PutConnector(connector);
            connector.AcceptChanges();
        }
    }

    /// <summary>
    /// One factory serves all card reads made by this controller.
    /// </summary>
    private readonly CardFactory _cardFactory = new();

    public async Task GetAsync()
    {
        // Slots are cleared before the request, so a failed read leaves the list empty.
        Device.Configuration.Slots.Clear();
        var cardsMessage = await MessageProcessor.SendAsync(new ReadMessage { CommandText = "Slots" }, true);
        foreach (string line in cardsMessage.Response)
        {
            if (Device.TryGetItemNumber(line, "Slot", out int number))
            {
                // Slots whose line lacks MoreData keep the NoCard placeholder from
                // GetAsync(number, false).
                Slot slot = await GetAsync(number, line.Contains(DeviceModel.MoreData));
                Device.Configuration.Slots.Add(slot);
            }
        }

        // Get connectors for each slot 
        foreach (var slot in Device.Configuration.Slots)
        {
            // All input connectors of every slot are read before any output connectors.
            await GetConnectorsForCardAsync<InputConnector>(slot.Card);
        }
        foreach (var slot in Device.Configuration.Slots)
        {
            await GetConnectorsForCardAsync<OutputConnector>(slot.Card);
        }
    }

    public async Task<Slot> GetAsync(int number, bool fullRead)
    {
        // Every new slot starts with a NoCard, so Card is set even when no card is read or the
        // reply has no Cardtype.
        var item = ModelBuilder.Create<Slot>(new { Device.Configuration, number, Card = new NoCard() });
        if (fullRead)
        {
            await GetCardForSlotAsync(item);
        }
        return item;
    }

    public async Task UpdateAsync(Slot slot)
    {
        // The existing card instance is refilled rather than replaced. Then connectors of every
        // kind are read in one pass, since the type filter is the Connector base.
        await RetrieveSlotAsync(slot, true);
        await GetConnectorsForCardAsync<Connector>(slot.Card);
    }

    public async Task GetCardForSlotAsync(Slot slot)
    {
        await RetrieveSlotAsync(slot);
    }

    private async Task RetrieveSlotAsync(Slot slot, bool useExistingCard = false)
    {
        var message = await MessageProcessor.SendAsync(new ReadMessage { CommandText = slot.FullName }, true);
        // If the reply has no Cardtype, nothing changes: the slot keeps its card, and no Media4K
        // settings or card data are read.
        if (message.TryGetValue("Cardtype", out string type, true))
        {
            // With useExistingCard the current card is reused. Otherwise the factory builds a new
            // card from the type string, the configuration and the slot.
            var card = useExistingCard
                       ? slot.Card
                       : _cardFactory.Create(ModelBuilder, type, new { Device.Configuration, slot });

            var element = Device.MakeXElement("Card", message);
            // Cards are deserialised with a null configuration, unlike connectors, which get
            // Device.Configuration.
            card.Deserialise(element, Device, null);
            slot.Card = card;

            // The settings are requested whenever such a controller is registered. Because of the
            // "as" cast, a card that is not a Media4KInputCard is passed as null.
            if (Device.Controllers.Get<IMedia4KInputCardController>() is { } media4KInputCardController)
            {
                // retrieve the Media4K settings
                await media4KInputCardController.GetSettingsAsync(card as Media4KInputCard);
            }

            await GetCardDataForCardAsync(card);
        }
    }

    public async Task GetCardDataForCardAsync(Card card)
    {
        var message = await MessageProcessor.SendAsync(new ReadMessage { CommandText = $"{card.FullName}.Carddata" }, true);
        // An empty reply leaves the card data untouched, and the null-conditional call skips slots
        // that have no Carddata object.
        if (message.Response.Count > 0)
        {
            var element = Device.MakeXElement("Carddata", message);
            card.Slot.Carddata?.Deserialise(element, Device, null);
        }
    }

    public async Task GetConnectorsForCardAsync<CType>(Card card) where CType : Connector
    {
        // Each connector is read, its sub-property elements are appended, and only then is it
        // deserialised, so the appended children are part of what it reads.
        foreach (var connector in card.GetConnectors().OfType<CType>())
        {
            var message = await MessageProcessor.SendAsync(new ReadMessage { CommandText = connector.FullName }, true);
            var xConnector = Device.MakeXElement("Connector", message);

            // Read in all properties with more data
            await GetConnectorSubPropertiesForCard(connector, message, xConnector);
            
            connector.Deserialise(xConnector, Device, Device.Configuration);
        }
    }

    /// <summary>
    ///  Looks in message for values that contain more data and calls the Communicator Get with value as XElement 
    /// </summary>
    private async Task GetConnectorSubPropertiesForCard(Connector connector, IMessage message, XElement parent)
    {
        // If more data read additional sub nodes associated with xElement
        var selected = message.Response.Where(l => l.Contains(DeviceModel.MoreData) && !l.Contains(".Maps"));
        // Only reply lines marked MoreData and not containing ".Maps" are followed, each with its
        // own read request.
        foreach (string line in selected)
        {
            // Lines from which no property name can be extracted are skipped. A property P is read
            // with the command connector.FullName + ".P".
            if (line.TryExtractPropertyValue(out string property, out string _, true))
            {
                var childMessage = await MessageProcessor.SendAsync(new ReadMessage { CommandText = $"{connector.FullName}.{property}" }, true);
                var childXElement = Device.MakeXElement(property, childMessage);
                // The child element is appended to the connector's element under the property's
                // name.
                parent.Add(childXElement);
            }
        }
    }

    public Task PutAsync(Slot item)
    {
        return PutCardAsync(item.Card);
    }

    public async Task PutCardAsync(Card item)
    {
        // Every connector of the card is sent in turn, with no change check.
        foreach (var connector in item.GetConnectors())
        {
            await PutConnector(connector);
        }
    }

    public async Task PutConnector(Connector item)
    {
        await Device.PutObject(item, false, true);
    }

    public async Task RebootModule(Card card)
    {
        // Only the reboot command is sent; its reply is not examined and no local state changes.
        var messages = await MessageProcessor.SendAsync(new CommandMessage { CommandText = $"{card.FullName}.Update.Reboot()" }, true);
    }
    public async Task CheckModuleStatusAsync()
    {
        foreach (var slot in Device.Configuration.Slots)
        {
            // The message carries the card's current Status as both of its status arguments.
            if(slot.Card.ModuleHasError) 
                Messenger?.Publish(new ModuleStatusUpdateMessage(this, slot.Card, slot.Card.Status, slot.Card.Status));
        }
    }

    public async Task CheckModuleAlertsAsync()
    {
        foreach (var slot in Device.Configuration.Slots)
        {
            // Slots without card data are skipped, and only the OverTemperature flag in Alerts
            // triggers the alert.
            if (slot.Carddata is {} carddata && carddata.Alerts.HasFlag(ModuleHealthAlerts.OverTemperature))
            {
                Messenger?.Publish(new ModuleCoreTemperatureAlertMessage(this, slot.Card));
            }
        }
    }

    public async Task CheckMemoryStatusAsync()
    {
        foreach (var slot in Device.Configuration.Slots)
        {
            // Only VPOutputCardData with a non-null MemoryStatus for which NotOk() is true
            // publishes a message.
            if (slot.Carddata is VPOutputCardData { MemoryStatus: {} memoryStatus} vpOutputCardData && memoryStatus.NotOk())
            {
                Messenger?.Publish(new OutputMemoryStatusMessage(this, slot.Card, vpOutputCardData));
            }
        }
    }
}
