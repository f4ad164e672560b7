/*
 * Lists every input and output connector from the configuration and pushes them to the device when
 * Apply is pressed. Outputs are sent first, then inputs, and a flag records whether any connector
 * reported changes before it was sent. If any did, the user is asked whether to save the live
 * configuration now or later. Any exception from pushing, prompting or saving ends in one failure
 * dialog.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Panther.Core.Model;
using Panther.Core.ViewModels.Dialogs;

namespace Panther.Core.ViewModels.Settings
{
    public class SlotStatusViewModel : BaseSettingsPageViewModel
    {
        public override bool ShowApplyButton => true;

        public IEnumerable<OutputConnector> Outputs { get; private set; }

        public IEnumerable<InputConnector> Inputs { get; private set; }

        protected override void OnNavigatingTo()
        {
            // Snapshot of the configuration's connector sequences taken on each visit;
            // RaiseAllPropertiesChanged then refreshes every binding.
            Outputs = ConfigurationService.Configuration.AllOutputs;
            Inputs = ConfigurationService.Configuration.AllInputs;
            this.RaiseAllPropertiesChanged();
        }

        public override async Task OnApplySettings()
        {
            try
            {
                UsageReporting.ReportUsage("SlotStatusViewModel_Apply");

                // Combined with |= across all connectors, so one changed connector is enough to
                // trigger the save prompt.
                bool hasChanges = false;

                foreach (OutputConnector output in Outputs)
                {
                    hasChanges |= output.HasChanges();
                    // Every connector is pushed whether or not it changed; an exception from any
                    // PutObject stops both loops and jumps to the catch.
                    await DeviceManagerService.DeviceContext.State.PutObject(output, true);
                }

                foreach (InputConnector input in Inputs)
                {
                    hasChanges |= input.HasChanges();
                    await DeviceManagerService.DeviceContext.State.PutObject(input, true);
                }

                if (hasChanges)
                {
                    MessageDialogButtons response = await InteractionService.ShowContentDialogAsync(
                        "Changed inputs or outputs settings",
                        "You changed your input or output settings, but your changes aren’t saved yet.\n\n" +
                        "If the device is restarted you will lose your changes.\n" +
                        "When you save, other changes you’ve made are also saved for example windows settings.\n\n" +
                        "Do you want to save your changes now, or finish your other work and save later?", 
                        MessageDialogOptions.AffirmativeAndNegative, 
                        new DialogSettings()
                        {
                            AffirmativeButtonText = "Yes, save now",
                            NegativeButtonText = "No, save later",
                        });

                    // Declining leaves the pushed values applied but unsaved; only the affirmative
                    // answer calls SaveLiveConfigAsync.
                    if (response == MessageDialogButtons.Affirmative)
                    {
                        await DeviceManagerService.DeviceContext.State.SaveLiveConfigAsync();
                    }
                }
            }
            catch
            {
                // The bare catch covers pushing, the prompt and the save alike, so a failure at
                // any step shows this same message, and connectors already pushed stay applied.
                await InteractionService.ShowContentDialogAsync(
                    "Apply failed",
                    "Your input and output settings could not all be applied to the device.\n\n" +
                    "Some settings may not have been applied. Check the connection and try again.",
                    MessageDialogOptions.Affirmative,
                    new DialogSettings { AffirmativeButtonText = "Dismiss" });
            }
        }

        public override string ApplyButtonText { get; } = "Apply (inputs and outputs only)";
    }
}
