/*
 * Reads every layout from the unit into the device configuration, links each to the canvas with
 * the same number once a pull is accepted, and writes layouts back one by one. Pull and push share
 * order value 800. Unlike IP streams, every layout is read with its own request and no lazy path.
 */
using System.Linq;
using System.Threading.Tasks;

namespace Panther.Core.Devices.Controllers
{
    using Messaging.Messages;
    using Model;

    public class LayoutController : PushPullController, ILayoutController
    {

        public override int PullOrder
        {
            get { return 800; }
        }

        public override int PushOrder
        {
            get { return 800; }
        }

        protected override async Task OnPullAsync()
        {
            await GetAsync();
        }

        protected override async Task OnPushAsync()
        {
            await PutAsync();
        }

        public async Task GetAsync()
        {
            // Emptied first so repeated pulls don't duplicate layouts.
            this.Device.Configuration.Layouts.Clear();
            var layouts = await this.MessageProcessor.SendAsync(new ReadMessage { CommandText = "Layouts" }).ConfigureAwait(false);
            foreach (var item in layouts.Response)
            {
                int n;
                // Listing entries that don't yield a layout number are ignored.
                if (this.Device.TryGetItemNumber(item, "Layout", out n))
                {
                    var s = await this.GetAsync(n);
                    this.Device.Configuration.Layouts.Add(s);
                }
            }
        }

        public async Task<Layout> GetAsync(int number)
        {
            var response = await this.MessageProcessor.SendAsync(new ReadMessage { CommandText = string.Format(Layout.NameFormat, number) }).ConfigureAwait(false);
            var config = this.ModelBuilder.Create<Layout>(new IndexedModelData<DeviceConfiguration, int>(this.Device.Configuration, number));
            var data = this.Device.MakeXElement("Layout", response);
            config.Deserialise(data, this.Device, this.Device.Configuration);
            return config;
        }

        protected override Task OnAfterPullAcceptAsync()
        {
            PullFixLayouts();
            // Work is synchronous; the zero result only satisfies the Task return type.
            return Task.FromResult(0);
        }

        public void PullFixLayouts()
        {
            foreach (var layout in this.Device.Configuration.Layouts)
            {
                // First() throws if no canvas has the layout's number, so every pulled layout
                // needs a matching canvas. Each canvas list is reset to just this layout; if two
                // layouts share a number, the later one remains.
                var canvas = this.Device.Configuration.Canvases.Where(c => c.Number == layout.Number).First();
                canvas.LayoutList.Clear();
                canvas.LayoutList.Add(layout);
            }
        }

        public async Task PutAsync()
        {
            foreach (var editableIPStreamInformation in this.Device.Configuration.Layouts)
            {
                await this.PutAsync(editableIPStreamInformation);
            }
        }

        public Task PutAsync(Layout item)
        {
            // Layouts are always sent without auto-accept, unlike IP streams where the caller
            // chooses.
            return this.Device.PutObject(item, false, true);
        }
    }
}
