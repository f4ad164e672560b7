/*
 * Shows a single Dismiss notice that presets are missing a new window, with a don't-show-again
 * checkbox. Create attaches the checkbox callback OnIsChecked, and it writes
 * ShowDontShowAddWindowInformationDialog, which callers can read once the dialog closes.
 */
using Panther.Core.Model;
using System.Threading.Tasks;

namespace Panther.Core.ViewModels.Dialogs;

public class MissingPresetWindowsAddWindowDialogViewModel : MessageDialogViewModel
{
    public void Create()
    {
        Title = "Presets Missing New Window";
        ButtonOptions = MessageDialogOptions.Affirmative;
        ButtonBarContent = new DontShowAgainButtonBarContent(
            "Don't show this dialog again for this session",
            OnIsChecked);
    }

    private void OnIsChecked(bool value)
    {
        // The flag is the inverse of the checkbox value, so checked means false.
        ShowDontShowAddWindowInformationDialog = !value;
    }

    public override string AffirmativeButtonText => "Dismiss";

    protected override Task OnAffirmativeAsync()
    {
        UsageReporting.ReportUsage($"{nameof(MissingPresetWindowsAddWindowDialogViewModel)}_Dimiss");
        return base.OnAffirmativeAsync();
    }
    
    /// <summary>
    /// Starts true, so the dialog keeps showing unless the checkbox is ticked.
    /// </summary>
    public bool ShowDontShowAddWindowInformationDialog { get; set; } = true;
}
