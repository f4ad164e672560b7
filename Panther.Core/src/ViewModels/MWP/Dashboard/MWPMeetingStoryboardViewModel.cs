/*
 * Represents one meeting preset built from a storyboard. Create stores the storyboard, derives its
 * duration and its two message texts, and subscribes to preset customization messages. Those
 * messages refresh IsDefaultAssignments when they name this preset. Commands ask for the preset to
 * be shown, open a dialog to change its source assignments, or restore the defaults through the
 * device state.
 */
using MvvmCross.Plugin.Messenger;
using Panther.Core.Devices.Events;
using Panther.Core.Services;
using Panther.Core.ViewModels.Dialogs;
using System;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.IoC;
using Panther.Core.Providers;

namespace Panther.Core.ViewModels.MWP.Dashboard
{
    public class MWPMeetingStoryboardViewModel : BaseViewModel
    {
        private MvxSubscriptionToken _presetCustomizedToken;

        [MvxInject]
        public IMWPMeetingService MeetingService { get; set; }

        public Model.Storyboard Storyboard { get; set; }

        public double Duration { get; set; }

        public string RestoreDefaultSourcesMessage { get; set; }

        public string CustomizePresetMessage { get; set; }

        public bool IsDefaultAssignments
        {
            get
            {
                // With no storyboard, the assignments count as default.
                if (Storyboard == null)
                    return true;

                // Only regions that are On are checked, and with none on, the result is true. Each
                // such region must show the source whose number matches its first letter; for
                // example, region 'A' (character code 65) gives 65 - 64 = 1 and needs source 1.
                return Storyboard.Regions.Where(
                    r => r.Status == Model.RegionStatus.On).All(
                        r => r.Number[0] - 64 == r.VideoSource.Number);
           }
        }

        public void Create(Model.Storyboard storyboard)
        {
            Storyboard = storyboard;

            // Duration is the latest key time in milliseconds; for example, key frames at 0, 500
            // and 1200 ms give 1200. With no key frames it is 0.
            Duration = Storyboard.FlattenedIKeyFrames.Any() ? Storyboard.FlattenedIKeyFrames.Max(k => k.KeyTime.TotalMilliseconds) : 0;

            RestoreDefaultSourcesMessage = $"Restore default sources for preset {storyboard.Number}.";
            CustomizePresetMessage = $"Customize which sources are assigned to preset {storyboard.Number}.";

            // With no Messenger, the subscription is skipped and the token stays null.
            _presetCustomizedToken = Messenger?.Subscribe<PresetCustomizedMessage>(OnPresetCustomized);                   
        }

        private void OnPresetCustomized(PresetCustomizedMessage obj)
        {
            if (obj.Preset == Storyboard.Number)
                RaisePropertyChanged(nameof(IsDefaultAssignments));
        }

        [WCCommand]
        public void RequestPreset()
        {
            UsageReporting.ReportUsage("MWP_Dashboard_SelectPreset", $"{Storyboard?.Number} {Storyboard?.Name} {Duration}");
            Messenger.Publish(new Contexts.RequestPresetMessage(this, Storyboard));
        }

        [WCCommand]
        public async Task CustomizePreset()
        {
            UsageReporting.ReportUsage("MWP_Dashboard_CustomizePreset", $"{Storyboard?.Number} {Storyboard?.Name} {Duration}");
            // The dialog view model is disposed once the dialog closes.
            using (var vm = ObjectCreator.CreateAndStart<MWPMeetingCustomisePresetDialogViewModel>(new { Item = Storyboard }))
            {
                await Mvx.IoCProvider.Resolve<IInteractionService>().ShowContentDialogAsync(vm);
            }
        }

        [WCCommand("RestoreDefaultSources")]
        public async Task RestoreDefaultSourcesAsync()
        {
            UsageReporting.ReportUsage("MWP_Dashboard_RestoreDefaultSources", $"{Storyboard?.Number} {Storyboard?.Name} {Duration}");

            await DeviceManagerService.DeviceContext.State.MWPMPresetRestoreDefaultSourcesAsync(Storyboard);
        }
    }
}
