/*
 * Reports a failed module card with three choices: reboot the module, restart the device, or
 * dismiss. Create must run first, because the title, status message and affirmative button text
 * all dereference the stored Card. Each button logs its own usage event with the card's string
 * form, then calls the matching base handler.
 */
using Panther.Core.Model;
using System.Threading.Tasks;

namespace Panther.Core.ViewModels.Dialogs;

public class ModuleCardFailedDialogViewModel : MessageDialogViewModel
{
    public Card Card { get; private set; }

    /// <summary>
    /// Read live from the card on each access rather than copied in Create.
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
        UsageReporting.ReportUsage($"{nameof(ModuleCardFailedDialogViewModel)}_RebootModule", $"{Card}");
        return base.OnAffirmativeAsync();
    }

    protected override Task OnFirstAuxiliaryAsync()
    {
        UsageReporting.ReportUsage($"{nameof(ModuleCardFailedDialogViewModel)}_RestartDevice", $"{Card}");
        return base.OnFirstAuxiliaryAsync();
    }

    protected override Task OnNegativeAsync()
    {
        UsageReporting.ReportUsage($"{nameof(ModuleCardFailedDialogViewModel)}_Cancel", $"{Card}");
        return base.OnNegativeAsync();
    }
}
