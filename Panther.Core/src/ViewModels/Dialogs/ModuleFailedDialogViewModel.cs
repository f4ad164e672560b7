/*
 * Reports a failed module and offers to open its configuration or dismiss. Create stores the card
 * and builds the title from its full name; StatusMessage reads the card's current status on each
 * access. Both buttons log a usage event tagged with the card before calling the base handler.
 */
using Panther.Core.Model;
using System.Threading.Tasks;

namespace Panther.Core.ViewModels.Dialogs;

/// <summary>
/// View model for the module failed dialog.
/// </summary>
public class ModuleFailedDialogViewModel :MessageDialogViewModel
{
    public Card Card { get; private set; }

    public string StatusMessage => Card.StatusMessage;

    public void Create(Card card)
    {
        Card = card;
        Title = "Module failed (" + Card.FullName + ")";
        ButtonOptions = MessageDialogOptions.AffirmativeAndNegative;
    }

    public override string AffirmativeButtonText => "Go to module configuration";

	public override string NegativeButtonText => "Dismiss";

	protected override Task OnAffirmativeAsync()
    {
        UsageReporting.ReportUsage($"{nameof(ModuleFailedDialogViewModel)}_GotoModuleConfiguration", $"{Card}");
        return base.OnAffirmativeAsync();
    }

    protected override Task OnNegativeAsync()
    {
        UsageReporting.ReportUsage($"{nameof(ModuleFailedDialogViewModel)}_Cancel", $"{Card}");
        return base.OnNegativeAsync();
    }
}
