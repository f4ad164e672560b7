/*
 * Syncs the layouts' OutputsSync settings with the device, reading them on pull and writing them
 * on push. Unlike the change-checked pushes in the other controllers, every push here sends the
 * object unconditionally.
 */
using System.Threading.Tasks;

namespace Panther.Core.Devices.Controllers
{
    public class OutputsSyncController : PushPullController, ILayoutsSyncController
    {
        public override int PullOrder => 1200;

        public override int PushOrder => 1200;

        protected override Task OnPullAsync()
        {
            return GetAsync();
        }

        protected override Task OnPushAsync()
        {
            return PutAsync();
        }

        #region Public Methods

        public async Task GetAsync()
        {
            // The command path comes from OutputsSync.NameFormat, and the reply is wrapped in a
            // Sync element before it is deserialised into the configuration.
            var message = await MessageProcessor.SendAsync(new Messaging.Messages.ReadMessage() { CommandText = Panther.Core.Model.OutputsSync.NameFormat }, blocking: true);

            var xElement = Device.MakeXElement("Sync", message);
            Device.Configuration.Layouts.OutputsSync.Deserialise(xElement, Device, new object[] { Device.Configuration });
        }

        public async Task PutAsync()
        {
            await Device.PutObject(Device.Configuration.Layouts.OutputsSync, echo: false, blocking: true);
        }

        #endregion
    }
}
