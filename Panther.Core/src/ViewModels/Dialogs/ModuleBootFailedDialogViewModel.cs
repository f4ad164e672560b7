/*
 * Reports that a module failed to boot and offers three choices: reboot the module, restart the
 * device, or dismiss. Create must run first, because the title, status message and affirmative
 * button text all read the stored Card. Each button reports its own usage event, tagged with the
 * card's string form, and then calls the matching base handler.
 */
using Panther.Core.Model;
using System.Threading.Tasks;

namespace Panther.Core.ViewModels.Dialogs;

public class ModuleBootFailedDialogViewModel :MessageDialogViewModel
{
    public Card Card { get; private set; }

    /// <summary>
    /// Read from the card on every access, so it shows the card's current status rather than a
    /// snapshot taken in Create.
    /// </summary>
    public string StatusMessage => Card.StatusMessage;

    public void Create(Card card)
    {
        Card = card;
        Title = "Module failed (" + Card.FullName + ")";
        ButtonOptions = MessageDialogOptions.AffirmativeAndNegativeAndSingleAuxiliary;
    }

    public override string AffirmativeButtonText => "Reboot " + Card.FullName + " module";

	public override string FirstAuxiliaryButtonText => "Restart device";

	public override string NegativeButtonText => "Dismiss";

	protected override Task OnAffirmativeAsync()
    {
        UsageReporting.ReportUsage($"{nameof(ModuleBootFailedDialogViewModel)}_RebootModule", $"{Card}");
        return base.OnAffirmativeAsync();
    }

    protected override Task OnFirstAuxiliaryAsync()
    {
        UsageReporting.ReportUsage($"{nameof(ModuleBootFailedDialogViewModel)}_RestartDevice", $"{Card}");
        return base.OnFirstAuxiliaryAsync();
    }

    protected override Task OnNegativeAsync()
    {
        UsageReporting.ReportUsage($"{nameof(ModuleBootFailedDialogViewModel)}_Cancel", $"{Card}");
        return base.OnNegativeAsync();
    }
}
