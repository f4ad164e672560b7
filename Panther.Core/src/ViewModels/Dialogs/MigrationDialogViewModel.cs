/*
 * Asks the user to confirm migrating the configuration. Create sets the title and a destructive
 * affirmative button beside a negative one, and each button reports its own usage event before
 * handing off to the base handler.
 */
using Panther.Core.Model;
using System.Threading.Tasks;

namespace Panther.Core.ViewModels.Dialogs;

public class MigrationDialogViewModel : MessageDialogViewModel
{
    public void Create()
    {
        Title = "Migration required";
        ButtonOptions = MessageDialogOptions.DestructiveAffirmativeAndNegative;
    }

    public override string AffirmativeButtonText => "Migrate your configuration";

    protected override Task OnAffirmativeAsync()
    {
        UsageReporting.ReportUsage($"{nameof(MigrationDialogViewModel)}_Migrate");
        return base.OnAffirmativeAsync();
    }

    protected override Task OnNegativeAsync()
    {
        UsageReporting.ReportUsage($"{nameof(MigrationDialogViewModel)}_Cancel");
        return base.OnNegativeAsync();
    }
}
