/*
 * Reads and writes the canvas-options block of the device configuration as one of the ordered
 * push/pull steps, at order 950 both ways. A pull reads the block by its name format and
 * deserialises the reply into the configuration. A push writes only the colour range and then
 * waits for the device to report that the range change completed or failed.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Devices.Events;
using Panther.Core.Extensions;
using Panther.Core.Messaging;
using Panther.Core.Messaging.Messages;
using Panther.Core.Model;

namespace Panther.Core.Devices.Controllers
{
    class CanvasOptionsController : PushPullController, ICanvasesOptionsController
    {
        public override int PullOrder => 950;

        public override int PushOrder => 950;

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
            IMessage response = await MessageProcessor.SendAsync(new ReadMessage { CommandText = CanvasOptions.NameFormat }, true);
            var element = Device.MakeXElement(nameof(CanvasOptions), response);
            Device.Configuration.Canvases.CanvasOptions.Deserialise(element, Device, Device.Configuration);
        }

        public async Task PutAsync()
        {
            // The waiter is created before the write is sent, so an event that arrives straight
            // after the write is still caught. Its filter accepts either terminal status.
            var eventCanvasOptionsColourRangeChanged = new WaitForEvent<CanvasOptionsColourRangeChangedMessage>(Mvx.IoCProvider.Resolve<IMvxMessenger>(), e => e.Status.Is("Completed") || e.Status.Is("Failed"));
            try
            {
                string commandText = $"{nameof(CanvasOptions)}.{nameof(CanvasOptions.ColourRange)} = {Device.Configuration.Canvases.CanvasOptions.ColourRange}";
                await MessageProcessor.SendAsync(new WriteMessage { CommandText = commandText }, false);
               
                // The wait is bounded at 10 minutes, which is 600000 ms once converted.
                var response = await eventCanvasOptionsColourRangeChanged.WaitAsync().TimeoutAsync((int)TimeSpan.FromMinutes(10).TotalMilliseconds, CancellationToken.None, "Timed out waiting for System COLOUR_RANGE_CHANGED Completed event.");
                // Upper-casing makes the status check case-insensitive. AcceptChanges runs only on
                // success, so a failed or timed-out push leaves the local changes unaccepted.
                if(response.Status.ToUpperInvariant() == "FAILED")
                {
                    throw new ColourRangeFailedException();
                }
                Device.Configuration.Canvases.CanvasOptions.AcceptChanges();
            }
            finally
            {
                // Disposing in finally releases the event subscription on every path, including
                // failure and timeout.
                eventCanvasOptionsColourRangeChanged?.Dispose();
            }
        }
    }

    public class ColourRangeFailedException : Exception { }
}
