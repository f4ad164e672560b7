/*
 * Asks the user to confirm a bulk update of presets with new windows. Create sets a destructive
 * affirmative button and a negative one, and each reports a distinct usage event before deferring
 * to the base handler.
 */
using Panther.Core.Model;
using System.Threading.Tasks;

namespace Panther.Core.ViewModels.Dialogs;

public class MissingPresetWindowsBulkUpdateDialogViewModel : MessageDialogViewModel
{
    public void Create()
    {
        Title = "Bulk Update Presets with New Windows";
        ButtonOptions = MessageDialogOptions.DestructiveAffirmativeAndNegative;
    }

    public override string AffirmativeButtonText => "Bulk update presets";

    protected override Task OnAffirmativeAsync()
    {
        UsageReporting.ReportUsage("MissingPresetWindowsConfigApplyChangesViewModel_Apply");
        return base.OnAffirmativeAsync();
    }

    protected override Task OnNegativeAsync()
    {
        UsageReporting.ReportUsage("MMissingPresetWindowsConfigApplyChangesViewModel_Cancel");
        return base.OnNegativeAsync();
    }
}
