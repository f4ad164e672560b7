/*
 * Syncs the front panel's backlight and display settings, at order 1100 both ways. A pull replaces
 * Device.Configuration.VPFrontPanel with a freshly built model, then fills its Backlight and
 * Display by reading each one by FullName. A push writes the same two objects through
 * Device.PutObject. Save sends a separate command to persist the front panel on the device.
 */
using System.Threading.Tasks;
using Panther.Core.DependencyInjection;
using Panther.Core.Messaging.Messages;
using Panther.Core.Model;
using Panther.Core.Model.FrontPanels;

namespace Panther.Core.Devices.Controllers
{
    public class FrontPanelController : PushPullController, IFrontPanelController
    {
        public override int PullOrder => 1100;

        public override int PushOrder => 1100;

        protected override async Task OnPullAsync()
        {
            // The new model must exist before the reads below, because they use its Backlight and
            // Display FullName as command text.
            Device.Configuration.VPFrontPanel = ModelBuilder.Create<VPFrontPanel>(new Param<DeviceConfiguration>(Device.Configuration));
            await GetBacklightAsync();
            await GetDisplayAsync();
        }

        protected override Task OnPushAsync()
        {
            return PutAsync();
        }

        public async Task PutAsync(bool autoAccept = false)
        {
            // Backlight is written before Display. autoAccept is forwarded to both writes, and it
            // is false when called from OnPushAsync.
            await Device.PutObject(Device.Configuration.VPFrontPanel.Backlight, autoAccept, true);
            await Device.PutObject(Device.Configuration.VPFrontPanel.Display, autoAccept, true);
        }

        private async Task GetBacklightAsync()
        {
            var response = await MessageProcessor.SendAsync(new ReadMessage
            {
                CommandText = Device.Configuration.VPFrontPanel.Backlight.FullName
            }, true);
            var element = Device.MakeXElement(nameof(VPFrontPanel.Backlight), response);
            Device.Configuration.VPFrontPanel.Backlight.Deserialise(element, Device, Device.Configuration);
        }

        private async Task GetDisplayAsync()
        {
            var response = await MessageProcessor.SendAsync(new ReadMessage
            {
                CommandText = Device.Configuration.VPFrontPanel.Display.FullName
            }, true);
            var element = Device.MakeXElement(nameof(VPFrontPanel.Display), response);
            Device.Configuration.VPFrontPanel.Display.Deserialise(element, Device, Device.Configuration);
        }

        public async Task Save()
        {
            await MessageProcessor.SendAsync(new CommandMessage {CommandText = "System.SaveFrontPanel()"}, true);
        }
    }
}
