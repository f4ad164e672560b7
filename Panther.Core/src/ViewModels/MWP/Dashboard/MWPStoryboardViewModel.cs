/*
 * Represents one storyboard preset whose Take command sends it to the preset provider. Create
 * stores the storyboard and computes Duration as its latest key time in milliseconds, or 0 when
 * there are no key frames.
 */
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.IoC;
using Panther.Core.Model;
using Panther.Core.Model.Animations;
using Panther.Core.Providers;
using Panther.Core.Services;

namespace Panther.Core.ViewModels.MWP.Dashboard
{
    public class MWPStoryboardViewModel : BaseViewModel
    {
        [MvxInject]
        public IPresetProvider PresetProvider { get; set; }

        public Storyboard Storyboard { get; set; }

        public double Duration { get; set; }

        public void Create(Storyboard storyboard)
        {
            Storyboard = storyboard;

            Duration = Storyboard.FlattenedIKeyFrames.Any() ? Storyboard.FlattenedIKeyFrames.Max(k => k.KeyTime.TotalMilliseconds) : 0;
            
        }

        [WCCommand("Take")]
        public async Task TakeAsync()
        {
            UsageReporting.ReportUsage("MWP_Dashboard_SelectPreset", $"{Storyboard?.Number} {Storyboard?.Name} {Duration}");

            // Any exception from taking the storyboard is caught and dropped, so the command
            // completes even when the take fails.
            try
            {
                await PresetProvider.TakeStoryboard(Storyboard);
            }
            catch 
            {
            }
        }
    }
}
