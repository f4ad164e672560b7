/*
 * Two-button message dialog that carries a Resolution and its LockSource connector for the caller
 * to read back. It records a usage event before each button's base handling.
 */
using Panther.Core.Model;
using System.Threading.Tasks;

namespace Panther.Core.ViewModels.Dialogs
{
    public class ChooseResolutionDialogViewModel : MessageDialogViewModel
    {
        public Resolution Resolution { get; set; }
        public VideoInputConnector LockSource { get; set; }

        /// <summary>
        /// Create only sets the buttons; the caller assigns Title, Message, Resolution and
        /// LockSource afterwards.
        /// </summary>
        public void Create()
        {
            ButtonOptions = MessageDialogOptions.AffirmativeAndNegative;
        }

        protected override Task OnAffirmativeAsync()
        {
            UsageReporting.ReportUsage(UsageReportingStrings.ChooseResolutionDialogViewModel_Accept, "");
            return base.OnAffirmativeAsync();
        }

        protected override Task OnNegativeAsync()
        {
            UsageReporting.ReportUsage(UsageReportingStrings.ChooseResolutionDialogViewModel_Cancel, "");
            return base.OnNegativeAsync();
        }

    }
}
