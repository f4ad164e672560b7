/*
 * Loads and saves the FTP client settings under the device's network clients configuration. A pull
 * does a blocking read of System.Clients.Ftp, wraps the reply in an Ftp XElement, deserialises it
 * into FtpClientSettings, then accepts changes so that the loaded state counts as unchanged. A
 * push sends FtpClientSettings only when NetworkClientsSettings reports changes, and otherwise
 * defers to the base push.
 */
using System.Threading.Tasks;

namespace Panther.Core.Devices.Controllers
{
    public class NetworkClientsController : PushPullController, INetworkClientsController
    {
        public override int PullOrder => 220;

        public override int PushOrder => 220;

        #region Get

        protected override async Task OnPullAsync()
        {
            await GetFtpClientAsync();
        }

        #endregion

        #region Put

        protected override Task OnPushAsync()
        {
            // Because AcceptChanges runs after every pull, only edits made since the last pull or
            // accept trigger a put.
            if (Device.Configuration.NetworkClientsSettings.HasChanges())
            {
                return PutAsync();
            }

            return base.OnPushAsync();
        }

        #endregion

        #region Ftp client

        private async Task GetFtpClientAsync()
        {
            var message = await MessageProcessor.SendAsync(new Messaging.Messages.ReadMessage() { CommandText = "System.Clients.Ftp" }, blocking: true);
            var xElement = Device.MakeXElement("Ftp", message);
            Device.Configuration.NetworkClientsSettings.FtpClientSettings.Deserialise(
                xElement, 
                Device, 
                new object[] { Device.Configuration });
            // Marks the freshly read values as the baseline, so HasChanges stays false until the
            // settings are edited.
            Device.Configuration.NetworkClientsSettings.AcceptChanges();
        }

        #endregion

        #region Public Methods

        public async Task PutAsync()
        {
            await Device.PutObject(
                Device.Configuration.NetworkClientsSettings.FtpClientSettings, 
                echo: false,
                blocking: true);
        }

        #endregion
    }
}
