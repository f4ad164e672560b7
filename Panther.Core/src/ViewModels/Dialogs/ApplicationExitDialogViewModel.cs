/*
 * Confirmation dialog for closing the application. Start runs the base setup first, then sets a
 * title built from the localized application name and a destructive close/continue button pair.
 * Either choice logs a usage event before the base handler runs.
 */
using System.Threading.Tasks;
using Panther.Core.Resources;

namespace Panther.Core.ViewModels.Dialogs
{
    public class ApplicationExitDialogViewModel : MessageDialogViewModel
    {
        public string Password { get; set; }
        public bool ShowPassword { get; set; }

        public override void Start()
        {
            base.Start();
            Title = @$"Close {LocalStrings.ApplicationName}";
            // The destructive variant applies to the "Close Now" affirmative choice.
            ButtonOptions = MessageDialogOptions.DestructiveAffirmativeAndNegative;
        }

        public override string AffirmativeButtonText => @"Close Now";

        public override string NegativeButtonText => @"Continue Working";

        protected override Task OnAffirmativeAsync()
        {
            UsageReporting.ReportUsage("ApplicationExitDialog_Close", "");
            return base.OnAffirmativeAsync();
        }

        protected override Task OnNegativeAsync()
        {
            UsageReporting.ReportUsage("ApplicationExitDialog_Cancel", "");
            return base.OnNegativeAsync();
        }
    }
}
