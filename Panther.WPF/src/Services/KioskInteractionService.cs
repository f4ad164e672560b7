/*
 * Kiosk variant of the interaction service that replaces single-file open and save with a "feature
 * disabled" notice; multiple-file and folder selection are inherited unchanged.
 */
using Panther.Core.ViewModels.Dialogs;

namespace Panther.WPF.Services
{
    public class KioskInteractionService : InteractionService
    {
        public override bool TrySelectSingleFileLoad(ref string filename, string initialDirectory, string title, string filter = "")
        {
            // The notice is not awaited. Returning false leaves filename unchanged, so callers
            // behave as if the user had cancelled.
            ShowContentDialogAsync("Kiosk mode", "Feature disabled in kiosk mode.", MessageDialogOptions.Affirmative,

                new DialogSettings()
                {
                    AffirmativeButtonText = "Dismiss"
                });

            return false;
        }

        public override bool TrySelectSingleFileSave(ref string filename, string initialDirectory, string title, string filter = "")
        {
            ShowContentDialogAsync("Kiosk mode", "Feature disabled in kiosk mode.", MessageDialogOptions.Affirmative,

                new DialogSettings()
                {
                    AffirmativeButtonText = "Dismiss"
                });

            return false;
        }
    }
}
