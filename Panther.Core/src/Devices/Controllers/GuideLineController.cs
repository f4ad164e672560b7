/*
 * Synchronises guidelines, which are held on canvases, with the device at order 3000 both ways. A
 * pull empties every canvas's guideline list and the deleted list, then reads the guideline menu.
 * It fetches each numbered guideline and adds it to the canvas that guideline references. A push
 * may clear the device first in SyncAll mode, then writes deleted guidelines before current ones.
 */
using System.Threading.Tasks;
using Panther.Core.DependencyInjection;
using Panther.Core.Extensions;
using Panther.Core.Messaging;
using Panther.Core.Messaging.Messages;
using Panther.Core.Model;

namespace Panther.Core.Devices.Controllers
{
    public class GuideLineController : PushPullController, IGuideLineController
    {
        public override int PullOrder => 3000;

        public override int PushOrder => 3000;

        protected override async Task OnPullAsync()
        {
            await GetAsync();
        }

        protected override async Task OnPushAsync()
        {
            await PutAsync();
        }

        public async Task PutAsync()
        {
            //This call ensures all guidelines will be placed on canvases
            //after clearing all guidelines off of the device canvas
            if (Device.SynchronizationMode == SynchronizationMode.SyncAll)
            {
                await MessageProcessor.SendAsync(new CommandMessage { CommandText = "GuideLines.ClearGuideLines()" }, true);
            }

            // Deleted guidelines go first, so if a deleted and a current guideline share a number,
            // the current one is written last.
            foreach (GuideLine item in Device.Configuration.DeletedGuideLines)
            {
                await PutAsync(item);
            }

            foreach (var item in Device.Configuration.AllGuideLines)
            {
                await PutAsync(item);
            }
        }

        public Task PutAsync(GuideLine item)
        {
            return Device.PutObject(item, false, true);
        }

        public async Task GetAsync()
        {
            //Clear all guidelines off of the existing canvases
            Device.Configuration.Canvases.ForEach(c => c.GuideLines.Clear());
            Device.Configuration.DeletedGuideLines.Clear();
            var response = await MessageProcessor.SendAsync(new ReadMessage
                                                            {
                                                                CommandText = "GuideLines"
                                                            }, true);
            foreach (string entry in response.Response)
            {
                if (Device.TryGetItemNumber(entry, "GuideLine", out int itemNumber))
                {
                    var guideLine = await GetAsync(itemNumber);
                    // GetAsync returns null for empty slots, and the conditional access skips
                    // those slots.
                    guideLine?.Canvas.GuideLines.Add(guideLine);
                }
            }
        }

        public async Task<GuideLine> GetAsync(int number)
        {            
            IMessage response = await MessageProcessor.SendAsync(new ReadMessage { CommandText = GuideLine.NameFormat.FormatWith(number) }, true);
            var element = Device.MakeXElement("GuideLine", response);
            string guideLineType = element.Attribute("GuideLineType").Value;
            // A GuideLineType equal to DeviceModel.NULL marks an empty slot, and no model is built
            // for it.
            if (guideLineType == DeviceModel.NULL) { return null; }
            // The factory picks the concrete guideline class from the type string and builds it
            // through the model builder, passing the configuration and slot number.
            var guideLine = _guideLineFactory.Create(Device.Configuration.ModelBuilder, guideLineType, new Param<DeviceConfiguration, int>(Device.Configuration, number));
            guideLine.Deserialise(element, Device, Device.Configuration);
            return guideLine;
        }

        readonly GuideLineFactory _guideLineFactory = new GuideLineFactory();
    }
}
