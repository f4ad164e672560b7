/*
 * Wraps the resolutions page in a dialog with a single "Close" button. Create builds and starts
 * that page, passing an anonymous object with AutoSave set to false, and closing logs a usage
 * event.
 */
using System.Threading.Tasks;
using Panther.Core.Model;
using Panther.Core.Providers;

namespace Panther.Core.ViewModels.Dialogs
{
    public class ResolutionEditorDialogViewModel : MessageDialogViewModel
    {
        public ResolutionsPageViewModel ViewModel { get; set; }

        public void Create()
        {
            Title = "Custom Resolution Editor";
            ButtonOptions = MessageDialogOptions.Negative;
            ViewModel = ObjectCreator.CreateAndStart<ResolutionsPageViewModel>(new { AutoSave = false });
        }

        public override string NegativeButtonText => "Close";

        protected override Task OnNegativeAsync()
        {
            UsageReporting.ReportUsage("ResolutionEditorDialog_Close", "");

            return base.OnNegativeAsync();
        }
    }
}
