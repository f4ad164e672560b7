/*
 * Turns a comma-separated string of alert codes into readable alerts and picks the dialog buttons
 * from their severity. Create stores the codes and help page, and Start must run after it, mapping
 * each code to a message and fix from the localized resources and marking the dialog critical if
 * any code's level part is CRITICAL. A critical alert offers a restart and a disconnect; otherwise
 * only dismiss is offered, and each choice reports usage.
 */
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using MvvmCross.Commands;
using Panther.Core.Extensions;
using Panther.Core.Resources;
using Panther.Core.Services;
using MvvmCross.ViewModels;

namespace Panther.Core.ViewModels.Dialogs
{
    public class SystemAlertsDialogViewModel : MessageDialogViewModel
    {
        public string AlertsText { get; set; }

        public ObservableCollection<SystemAlertErrorInfo> SystemAlertErrors { get; set; } = new ObservableCollection<SystemAlertErrorInfo>();

        private bool _hasCriticalError = false;

        public SystemAlertsDialogViewModel()
        {

        }

        public void Create(string alertsText)
        {
            Title = "System Alerts";
            ShowHelp = true;
            AlertsText = alertsText;
            HelpPagePath = ProductService.Product.VisitHelpSystemAlertsErrors;
        }

        public override void Start()
        {
            base.Start();

            // Each code is looked up as SystemAlert_{code} for the message and
            // SystemAlert_{code}_Fix for the fix.
            foreach(string individualAlert in AlertsText.SplitCSV())
            {
                string alert = individualAlert;
                string stringResource = LocalStrings.Manager.GetString($"SystemAlert_{alert}");
                string fixResource = LocalStrings.Manager.GetString($"SystemAlert_{alert}_Fix");

                // The greedy group takes everything before the last underscore, so 'CRITICAL_TEMP'
                // yields level 'CRITICAL'; a code without an underscore doesn't match and leaves
                // the flag alone.
                Match match = Regex.Match(alert, "(?<LEVEL>.*)_.*");
                if (match.Success)
                {
                    // The OR keeps the flag set once any critical alert has been seen, whatever
                    // follows.
                    HasCriticalError |= match.Groups["LEVEL"].Value.Is("CRITICAL");
                }

                // A code with no message resource becomes a generic entry whose text still names
                // the original code; the level check above has already used that code.
                if(stringResource is null)
                {
                    stringResource = string.Format(LocalStrings.SystemAlert_Unknown, alert);
                    fixResource = LocalStrings.SystemAlert_Unknown_Fix;
                    alert = "Unknown";
                }

                SystemAlertErrors.Add(new SystemAlertErrorInfo(alert, stringResource, fixResource));
            }

            // Chosen after the loop so that every alert's level counts.
            ButtonOptions = HasCriticalError ? MessageDialogOptions.DestructiveAffirmativeAndNegative : MessageDialogOptions.Negative;
        }

        public bool HasCriticalError
        {
            get => _hasCriticalError;
            set
            {
                _hasCriticalError = value;
                this.RaisePropertyChanged(() => HasCriticalError);
            }
        }

        public bool ShowDontShowAddWindowInformationDialog
        {
            get; set;
        } = true;


        [WCCommand("OpenConsole")]
        public Task OpenConsole()
        {
            return NavigationService.Navigate<ConsoleViewModel>();
        }

        public override string AffirmativeButtonText => "Restart device";

        public override string NegativeButtonText => HasCriticalError ? "Disconnect" : "Dismiss";

        protected override Task OnAffirmativeAsync()
        {
            UsageReporting.ReportUsage($"{nameof(SystemAlertsDialogViewModel)}_RestartDevice", "");
            return base.OnAffirmativeAsync();
        }

        protected override Task OnNegativeAsync()
        {
            UsageReporting.ReportUsage($"{nameof(SystemAlertsDialogViewModel)}_{(HasCriticalError ? "Disconnect" : "Dismiss")}", "");
            return base.OnNegativeAsync();
        }
    }

    public class SystemAlertErrorInfo
    {
        public string Error { get; set; }

        public string Message { get; set; }

        public string Fix { get; set; }

        /// <summary>
        /// Null and empty fixes both count as having none.
        /// </summary>
        public bool HasFix => string.IsNullOrEmpty(Fix) == false;

        public SystemAlertErrorInfo(string error, string message, string fix)
        {
            Error = error;
            Message = message;
            Fix = fix;
        }
    }
}
