/*
 * Canvases are read from and written to the unit at order 790 for both pull and push. A pull reads
 * the "Canvases" listing. For each line that gives a canvas number, it reads that canvas's own
 * node, builds a Canvas model for the current configuration and fills it from the reply. A push
 * puts the configuration's canvases one by one.
 */
using System.Threading.Tasks;
using Panther.Core.Messaging.Messages;
using Panther.Core.Model;

namespace Panther.Core.Devices.Controllers
{
    /// <summary>
    /// The canvases, read and written as the configuration file's Canvases section is: the list
    /// is rebuilt from the unit before the layouts (800) are read and linked to them.
    /// </summary>
    public class CanvasController : PushPullController, ICanvasController
    {
        public override int PullOrder => 790;

        public override int PushOrder => 790;

        protected override Task OnPullAsync()
        {
            return GetAsync();
        }

        protected override Task OnPushAsync()
        {
            return PutAsync();
        }

        public async Task GetAsync()
        {
            // Clearing first makes a pull replace the list rather than merge into it. If a read
            // then throws, the list stays empty or partly filled.
            Device.Configuration.Canvases.Clear();
            var message = await MessageProcessor.SendAsync(new ReadMessage { CommandText = "Canvases" }, true);
            foreach (var line in message.Response)
            {
                // Lines that yield no canvas number are skipped.
                if (Device.TryGetItemNumber(line, "Canvas", out var number))
                {
                    // Each canvas takes its own awaited round trip, so canvases are added in the
                    // listing's order.
                    Device.Configuration.Canvases.Add(await GetAsync(number));
                }
            }
        }

        public async Task<Canvas> GetAsync(int number)
        {
            var message = await MessageProcessor.SendAsync(new ReadMessage { CommandText = string.Format(Canvas.NameFormat, number) }, true);
            // The model is created for this configuration and number before the reply fills its
            // content.
            var canvas = ModelBuilder.Create<Canvas>(new { configuration = Device.Configuration, number });
            canvas.Deserialise(Device.MakeXElement("Canvas", message), Device, Device.Configuration);
            return canvas;
        }

        public async Task PutAsync()
        {
            foreach (var canvas in Device.Configuration.Canvases)
            {
                // Puts run one after another; an exception stops the remaining canvases.
                await PutAsync(canvas);
            }
        }

        public Task PutAsync(Canvas item)
        {
            return Device.PutObject(item, false, true);
        }
    }
}
