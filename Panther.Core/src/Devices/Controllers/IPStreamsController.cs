/*
 * Pulls the unit's IP stream list into the device configuration and pushes edited streams back, as
 * one stage of the ordered push/pull sequence. GetAsync clears the local collection, reads the
 * "IPStreams" listing, and builds an IPStream for each entry whose stream number can be read. Each
 * built stream has its changes accepted, so only later edits count as differences. PutAsync sends
 * the streams in turn through the device, and ClearSavedAsync issues a clear command and raises an
 * exception if the reply has errors.
 */
using System.Threading.Tasks;

namespace Panther.Core.Devices.Controllers
{
    using System.Linq;
    using System.Xml.Linq;
    using Messaging.Messages;
    using Model;

    public class IPStreamsController : PushPullController, IIPStreamsController
    {

        /// <summary>
        /// Pull and push use the same order value, 410.
        /// </summary>
        public override int PullOrder
        {
            get { return 410; }
        }

        public override int PushOrder
        {
            get { return 410; }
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
            // Emptied first so repeated pulls never duplicate streams; listing entries whose
            // number can't be read are skipped below.
            this.Device.Configuration.Resources.IPStreams.Clear();
            var response = await this.MessageProcessor.SendAsync(new ReadMessage { CommandText = "IPStreams" }).ConfigureAwait(false);
            foreach (var item in response.Response)
            {
                int n;
                if (this.Device.TryGetItemNumber(item, "Stream", out n))
                {
                    var s = await this.GetAsync(n, item.Contains(DeviceModel.MoreData)).ConfigureAwait(false);
                    this.Device.Configuration.Resources.IPStreams.Add(s);
                }
            }
        }

        public async Task<IPStream> GetAsync(int number, bool fullRead)
        {
            // The model is keyed by the configuration and the stream number, so the number must be
            // the unit's index for that stream.
            var config = this.ModelBuilder.Create<IPStream>(new IndexedModelData<DeviceConfiguration, int>(this.Device.Configuration, number));

            XElement data = null;
            // Entries carrying the MoreData marker need their own read request; the others are
            // built from lazily loaded data without a round trip.
            if (fullRead)
            {
                var response = await this.MessageProcessor.SendAsync(new ReadMessage { CommandText = string.Format(IPStream.NameFormat, number) }).ConfigureAwait(false);
                data = this.Device.MakeXElement("Stream", response);
            }
            else
            {
                data = config.LazyLoad(Device);
            }

            config.Deserialise(data, this.Device, Device.Configuration);
            // What the unit holds is the accepted state, so a stream cleared later is sent as a change.
            config.AcceptChanges();

            return config;
        }

        public async Task PutAsync(bool autoAccept = false)
        {
            foreach (var editableIPStreamInformation in this.Device.Configuration.Resources.IPStreams)
            {
                // Streams are sent one at a time, each awaited before the next starts.
                await this.PutAsync(editableIPStreamInformation, autoAccept);
            }
        }

        public Task PutAsync(IPStream item, bool autoAccept = false)
        {
            return this.Device.PutObject(item, autoAccept, true);
        }

        public async Task ClearSavedAsync()
        {
            var response = await this.MessageProcessor.SendAsync(new CommandMessage { CommandText = "System.ClearSavedIPStreams()" });
            // Only the first error's description reaches the exception; any further errors are not
            // included.
            if (response.HasErrors)
            {
                throw new FactoryResetFailedException(response.Errors.First().Description);
            }
        }
    }
}
