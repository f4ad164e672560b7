/*
 * Confirmation dialog shown before a configuration is prepared for source-linking, offering a
 * destructive Apply and a cancel button, each of which reports its usage before the base dialog
 * handles it. The caller fills WindowsToRemove and WindowToLookAt, and the removal list is shown
 * only when it has text.
 */
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Panther.Core.Extensions;
using Panther.Core.Model;
using Panther.Core.Resources;
using Panther.Core.Services;

namespace Panther.Core.ViewModels.Dialogs
{
    public class SourceLinkingCleanUpDialogViewModel : MessageDialogViewModel
    {
        public string WindowsToRemove
        {
            get; set;
        }

        public string WindowToLookAt
        {
            get; set;
        }

        /// <summary>
        /// Null and empty both hide the list.
        /// </summary>
        public bool ShowWindowsToRemove => !string.IsNullOrEmpty(WindowsToRemove);

        public void Create()
        {
            Title = "Preparing your configuration for source-linking";
            ButtonOptions = MessageDialogOptions.DestructiveAffirmativeAndNegative;
        }

        public override string AffirmativeButtonText => "Apply";

        protected override Task OnAffirmativeAsync()
        {
            UsageReporting.ReportUsage($"{nameof(SourceLinkingCleanUpDialogViewModel)}_Apply", "");
            return base.OnAffirmativeAsync();
        }

        protected override Task OnNegativeAsync()
        {
            UsageReporting.ReportUsage($"{nameof(SourceLinkingCleanUpDialogViewModel)}_Cancel", "");
            return base.OnNegativeAsync();
        }
    }

}
