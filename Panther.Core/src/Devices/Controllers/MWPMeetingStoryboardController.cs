/*
 * Loads storyboard regions for the meeting product. Each region is read with its own device round
 * trip and added to the storyboard.
 */
using System.Threading.Tasks;
using Panther.Core.Extensions;
using Panther.Core.Messaging;
using Panther.Core.Messaging.Messages;
using Panther.Core.Model;

namespace Panther.Core.Devices.Controllers
{
	public class MWPMeetingStoryboardController : StoryboardController
	{
        #region PushableController

        /// <summary>
        /// Deliberately does nothing, so no extra push happens after the base storyboard push.
        /// </summary>
        protected override async Task OnPushAsync()
        {
            // Base will already have pushed Storyboards.
        }

        #region Load Children

        /// <summary>
        /// Does not call the base loader, so regions are the only children this controller fetches
        /// for a storyboard.
        /// </summary>
        protected override async Task OnLoadStoryboardChildren(Storyboard item)
        {
            await OnGetStoryBoardRegions(item);
        }

        protected async Task OnGetStoryBoardRegions(Storyboard storyBoard)
        {
            // Reads the storyboard's Regions node; each response line that TryGetRegionNumber
            // accepts names one region. Other lines are skipped.
            var response = await MessageProcessor.SendAsync(new ReadMessage { CommandText = $"{Storyboard.NameFormat.FormatWith(storyBoard.Number)}.Regions" });

            foreach (var line in response.Response)
            {
                if (Device.TryGetRegionNumber(line, "Region", out var regionNumber))
                {
                    // Regions are fetched one at a time and awaited in turn, so they are added in
                    // the order the device listed them.
                    var region = await OnGetStoryboardRegionAsync(storyBoard.Number, regionNumber);

                    storyBoard.Regions.Add(region);
                }
            }
        }

        protected async Task<StoryboardRegion> OnGetStoryboardRegionAsync(int storyboardNumber, string number)
        {
            // The path combines the storyboard name and the region name, both built from their
            // NameFormat patterns, under ".Regions.".
            var response = await MessageProcessor.SendAsync(new ReadMessage { CommandText = $"{Storyboard.NameFormat.FormatWith(storyboardNumber)}.Regions.{StoryboardRegion.NameFormat.FormatWith(number)}" });

            // A fresh region model is created for the given number and filled from the response
            // wrapped as a StoryboardRegion element. It is not looked up among existing regions.
            var region = ModelBuilder.Create<StoryboardRegion>(new { Device.Configuration, number });
            var element = Device.MakeXElement("StoryboardRegion", response);
            region.Deserialise(element, Device, Device.Configuration);

            return region;
        }
        #endregion
        #endregion
	}
}
