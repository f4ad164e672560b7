/*
 * Loads and pushes storyboards, including their regions. The base loads each storyboard's own
 * children first, then this controller adds its regions with one read per region. After a push in
 * analog synchronization mode, it also takes the first canvas's current storyboard so the device
 * shows it.
 */
using System.Threading.Tasks;
using Panther.Core.DeviceDiscovery;
using Panther.Core.Extensions;
using Panther.Core.Messaging;
using Panther.Core.Messaging.Messages;
using Panther.Core.Model;

namespace Panther.Core.Devices.Controllers
{
	public class MWPStoryboardController : StoryboardController
    {
        #region PushableController

        /// <summary>
        /// Left empty on purpose; the storyboards themselves are pushed by the base.
        /// </summary>
        protected override async Task OnPushAsync()
        {
            // Base will push Storyboards.
        }

        /// <summary>
        /// The base post-push work runs first, so the current-storyboard value read below comes
        /// from the configuration as it was pushed.
        /// </summary>
        protected override async Task OnAfterPushAsync()
        {
            await base.OnAfterPushAsync();

            // Apply storyboard for analogue canvas IFF analogue device is in control.
            if (Device.SynchronizationMode == SynchronizationMode.Analog)
            {
                // Client controls update active storyboards directly.
                await TakePreset(Device.Configuration.Canvases[0].StbdCurrent);
            }
        }
        #region Load Children

        protected override async Task OnLoadStoryboardChildren(Storyboard item)
        {
            // Unlike the meeting variant, base children load first, and regions are appended
            // afterwards.
            await base.OnLoadStoryboardChildren(item);

            await OnGetStoryBoardRegions(item);
        }

        protected async Task OnGetStoryBoardRegions(Storyboard storyBoard)
        {
            // Each response line that TryGetRegionNumber accepts yields a region number. Unmatched
            // lines are ignored.
            var response = await MessageProcessor.SendAsync(new ReadMessage { CommandText = $"{Storyboard.NameFormat.FormatWith(storyBoard.Number)}.Regions" });

            foreach (var line in response.Response)
            {
                if (Device.TryGetRegionNumber(line, "Region", out var regionNumber))
                {
                    // Sequential awaits keep regions in the device's listed order.
                    var region = await OnGetStoryboardRegionAsync(storyBoard.Number, regionNumber);

                    storyBoard.Regions.Add(region);
                }
            }
        }

        protected async Task<StoryboardRegion> OnGetStoryboardRegionAsync(int storyboardNumber, string number)
        {
            // Builds a path such as "<storyboard>.Regions.<region>" from the two NameFormat
            // patterns and reads that node.
            var response = await MessageProcessor.SendAsync(new ReadMessage { CommandText = $"{Storyboard.NameFormat.FormatWith(storyboardNumber)}.Regions.{StoryboardRegion.NameFormat.FormatWith(number)}" });

            // Always creates a new region model rather than updating an existing one.
            var region = ModelBuilder.Create<StoryboardRegion>(new { Device.Configuration, number });
            var element = Device.MakeXElement("StoryboardRegion", response);
            region.Deserialise(element, Device, Device.Configuration);

            return region;
        }
        #endregion
        #endregion
	}
}
