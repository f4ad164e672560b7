/*
 * Keeps the device's region list in step in both directions. A pull clears
 * Device.Configuration.Regions and reads the "Regions" listing. For each entry that
 * TryGetRegionNumber accepts, it reads that region on its own, builds a Region through
 * ModelBuilder and deserialises it into the configuration. A push writes every configured region
 * back through Device.PutObject. ExchangedRegions sends one Exchange command that names both
 * regions.
 */
using System;
using Panther.Core;
using Panther.Core.Devices;
using Panther.Core.Model;
using Panther.Core.Devices.Controllers;
using System.Threading.Tasks;
using Panther.Core.Messaging.Messages;

namespace Panther.Core.Devices.Controllers
{
    public   class RegionController : PushPullController, IRegionController
    {
        public override int PullOrder => 700;
        public override int PushOrder => 700;

        protected override async Task OnPushAsync()
        {
            await PutAsync();
        }
        protected override async Task OnPullAsync()
        {
            await GetAsync();
        }

        public async Task GetAsync()
        {
            // Clearing first means the list holds only regions found by this read; if a read
            // throws partway, the list is left partly filled.
            Device.Configuration.Regions.Clear();
            var response = await MessageProcessor.SendAsync(new ReadMessage { CommandText = "Regions" }, true, true);

            foreach (var item in response.Response)
            {
                if (Device.TryGetRegionNumber(item, "Region", out string regionNumber))
                {
                    var region = await GetAsync(regionNumber);
                    Device.Configuration.Regions.Add(region);
                }
            }
        }
        public async Task<Region> GetAsync(string number)
        {
            var response = await MessageProcessor.SendAsync(new ReadMessage { CommandText = string.Format(Region.NameFormat, number) }, true, false);
            var region = ModelBuilder.Create<Region>( (Device.Configuration, number));
            var element = Device.MakeXElement("Region", response);
            region.Deserialise(element, Device, Device.Configuration);

            return region;
        }
        public async Task PutAsync()
        {
            // Regions are written in list order, and each write is awaited before the next one
            // starts.
            foreach (var item in Device.Configuration.Regions)
                await PutAsync(item);
        }
        public Task PutAsync(Region item)
        {
            return Device.PutObject(item, false);
        }
        public async Task ExchangedRegions(Region currentRegion, Region newRegion)
        {
            // The command text is built as "<current FullName>.Exchange(<new FullName>)".
            await MessageProcessor.SendAsync(new CommandMessage { CommandText = currentRegion.FullName + ".Exchange(" + newRegion.FullName + ")" }, true, false);
        }
    }
}
