/*
 * Asks whether to turn on UI scaling when the desktop area is small, with a don't-show-again
 * checkbox whose choice callers read back through ShowLowDesktopResolutionDialog.
 */
using System.Threading.Tasks;

namespace Panther.Core.ViewModels.Dialogs
{
    public class LowDesktopResoluionDialogViewModel : MessageDialogViewModel
    {
        public bool ShowLowDesktopResolutionDialog { get; set; } = true;

        public LowDesktopResoluionDialogViewModel()
        {
        }

        /// <summary>
        /// The constructor sets nothing, so the title, Yes/No buttons and checkbox exist only after
        /// this is called.
        /// </summary>
        public void Create()
        {
            Title = "Low desktop area detected";
            ButtonOptions = MessageDialogOptions.AffirmativeAndNegative;
            ButtonBarContent = new Model.DontShowAgainButtonBarContent("Don't show this dialog again", (v) => OnIsChecked(v));
        }

        private void OnIsChecked(bool value)
        {
            // Stores the inverse of the checkbox state, so a checked box makes this property false.
            ShowLowDesktopResolutionDialog = !value;
        }


        public override string AffirmativeButtonText { get { return "Yes"; } }
        public override string NegativeButtonText { get { return "No"; } }

        protected override Task OnAffirmativeAsync()
        {
            UsageReporting.ReportUsage("LowDesktopResoluionDialogViewModel_Yes");

            // Only the Yes answer changes a setting; No just reports usage and closes.
            Application.ApplicationSettings.IsUIScaling = true;

            return base.OnAffirmativeAsync();
        }

        protected override Task OnNegativeAsync()
        {
            UsageReporting.ReportUsage("LowDesktopResoluionDialogViewModel_No");

            return base.OnNegativeAsync();
        }
    }
}
