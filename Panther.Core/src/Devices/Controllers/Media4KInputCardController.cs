/*
 * Reads and writes settings of a Media4K input card through the device's message processor.
 * GetSettingsAsync loads networking, then USB and internal storage, then the current operation,
 * each with its own request whose reply is wrapped into an element by MakeXElement and
 * deserialised into the card's model objects. Operating mode is read separately by parsing a
 * property line, and the put methods send the card or network settings only when they report
 * changes. Requests are awaited one after another, so each read completes before the next starts.
 */
using System.Linq;
using System.Threading.Tasks;
using Panther.Core.Messaging.Messages;
using Panther.Core.Model;

namespace Panther.Core.Devices.Controllers
{
    public class Media4KInputCardController : ControllerBase, IMedia4KInputCardController
    {
        public async Task RestartEthernetAsync(Media4KInputCard card)
        {
            await MessageProcessor.SendAsync(new CommandMessage() { CommandText = card.FullName + ".Networking.RestartEthernet()" });
        }

        public async Task GetSettingsAsync(Media4KInputCard card)
        {
            if (card == null)
            {
                // A null card is ignored without error.
                return;
            }

            await GetNetworkSettingsAsync(card);
            await GetStorageSettingsAsync(card);
            await UpdateModuleOperationAsync(card);
        }

        public async Task UpdateModuleOperationAsync(Card card)
        {
            var response = await MessageProcessor.SendAsync(new CommandMessage() { CommandText = card.FullName + ".CurrentOperation()" });
            // Stores the first reply line, or the default value when the reply has no lines.
            card.CurrentOperation = response.Response.FirstOrDefault();
        }

        public async Task GetNetworkSettingsAsync(Media4KInputCard card)
        {
            var response = await MessageProcessor.SendAsync(
                new ReadMessage()
                {
                    CommandText = card.FullName + ".Networking"
                });
            // The element name comes from the card's runtime type name plus ".Networking", so a
            // subclass of the card produces a different name.
            var xNetworking = Device.MakeXElement(card.GetType().Name + ".Networking", response);

            response = await MessageProcessor.SendAsync(
                new ReadMessage()
                {
                    CommandText = card.FullName + ".Networking.DHCP"
                });
            var xDhcp = Device.MakeXElement(card.GetType().Name + ".Networking.DHCP", response);

            // Both replies are fetched before either is deserialised, so a failure in the second
            // read leaves the settings untouched.
            card.AvipEthernetSettings.Deserialise(xNetworking, Device);
            card.AvipEthernetSettings.AvipDhcpSettings.Deserialise(xDhcp, Device);
        }

        public async Task GetStorageSettingsAsync(Media4KInputCard card)
        {
            await GetUSBStorageSettingsAsync(card);
            await GetInternalStorageSettingsAsync(card);
        }

        private async Task GetUSBStorageSettingsAsync(Media4KInputCard card)
        {
            var response = await MessageProcessor.SendAsync(
                new ReadMessage()
                {
                    CommandText = card.Storage.USB.FullName
                });
            var xNetworking = Device.MakeXElement("USB", response);
            card.Storage.USB.Deserialise(xNetworking, Device);
        }

        public async Task GetInternalStorageSettingsAsync(Media4KInputCard card)
        {
            var response = await MessageProcessor.SendAsync(
                new ReadMessage()
                {
                    CommandText = card.Storage.Internal.FullName
                });
            // Wrapped under "Local" here, while the USB read uses "USB".
            var xNetworking = Device.MakeXElement("Local", response);
            card.Storage.Internal.Deserialise(xNetworking, Device);
        }

        public async Task UpdateModuleOperatingModeAsync(Media4KInputCard card)
        {
            // Sent as a command rather than a read; the first reply line is parsed as a property
            // assignment and only its value is kept.
            var response = await MessageProcessor.SendAsync(new CommandMessage() { CommandText = card.FullName + ".OperatingMode" });
            string value;
            string path;
            // The Count check covers an empty reply; if the line doesn't parse, the mode stays
            // unchanged.
            if (response.Response.Count > 0 && Messaging.Messages.StringExtensions.TryExtractPropertyValue(response.Response.FirstOrDefault(), out path, out value, true))
            {
                card.SetPropertyFromString(nameof(card.OperatingMode), value, true);
            }
        }

        public async Task PutModuleOperatingModeAsync(Media4KInputCard card)
        {
            // Only the OperatingMode change is tested, yet the whole card object is passed to
            // PutObject.
            if (card.HasChanged(nameof(card.OperatingMode)))
            {
                await Device.PutObject(card);
            }
        }

        public async Task PutNetworkSettingsAsync(AvipEthernetSettings networkSettings)
        {
            // Nothing is sent when the settings hold no changes.
            if (networkSettings.HasChanges())
            {
                await Device.PutObject(networkSettings);
            }
        }
    }
}
