/*
 * Shows a notice that presets lack canvas windows. It has a single Dismiss button, which reports
 * usage and then defers to the base handler.
 */
using Panther.Core.Model;
using System.Threading.Tasks;

namespace Panther.Core.ViewModels.Dialogs;

public class MissingPresetWindowsConfigLoadedDialogViewModel : MessageDialogViewModel
{
    public void Create()
    {
        Title = "Presets Missing Canvas Windows";
        ButtonOptions = MessageDialogOptions.Affirmative;
    }

    public override string AffirmativeButtonText => "Dismiss";

    protected override Task OnAffirmativeAsync()
    {
        UsageReporting.ReportUsage("MissingPresetWindowsConfigLoadeddDialogViewModel_Dimiss");
        return base.OnAffirmativeAsync();
    }
}
