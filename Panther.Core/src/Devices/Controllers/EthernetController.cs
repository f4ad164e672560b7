/*
 * Pulls and pushes the unit's Ethernet settings and their DHCP part, and can restart the unit's
 * Ethernet. A pull reads each part by its FullName, wraps the reply in an XElement and
 * deserialises it into the configuration's EthernetSettings. A push writes each part with
 * Device.PutObject.
 */
using System.Threading.Tasks;
using Panther.Core.Messaging.Messages;

namespace Panther.Core.Devices.Controllers
{
    /// <summary>
    /// The unit's own network settings (System.Comms.Ethernet and its DHCP part).
    /// </summary>
    public class EthernetController : PushPullController, IEthernetController
    {
        public override int PullOrder => 210;

        public override int PushOrder => 210;

        protected override async Task OnPullAsync()
        {
            var settings = Device.Configuration.EthernetSettings;

            var message = await MessageProcessor.SendAsync(new ReadMessage { CommandText = settings.FullName }, true);
            // The reply is wrapped in an element named for the part it holds: "Ethernet" here,
            // "DHCP" below.
            settings.Deserialise(Device.MakeXElement("Ethernet", message), Device, Device.Configuration);

            var dhcp = await MessageProcessor.SendAsync(new ReadMessage { CommandText = settings.DHCPSettings.FullName }, true);
            settings.DHCPSettings.Deserialise(Device.MakeXElement("DHCP", dhcp), Device, Device.Configuration);

            // The unit is the source of truth.
            settings.AcceptChanges();
        }

        protected override async Task OnPushAsync()
        {
            // The DHCP part first: accepting the settings accepts their DHCP part too.
            var settings = Device.Configuration.EthernetSettings;
            await Device.PutObject(settings.DHCPSettings, true, true);
            await Device.PutObject(settings, true, true);
        }

        public async Task RestartEthernet()
        {
            // The command is the settings' FullName followed by ".RestartEthernet()".
            var message = await MessageProcessor.SendAsync(new CommandMessage { CommandText = Device.Configuration.EthernetSettings.FullName + ".RestartEthernet()" }, true);
            // This reply is checked, unlike the two reads in the pull.
            ThrowOnErrorsOrFaulted(message);
        }
    }
}
