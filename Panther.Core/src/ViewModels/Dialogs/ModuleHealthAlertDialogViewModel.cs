/*
 * Shows a module health alert with a single Dismiss button. StatusMessage and AlertResult read the
 * alert flags from the card's slot data on each access and map them to localized reason and result
 * text. Create must store the card first, because both properties and the title dereference it.
 */
using Panther.Core.Model;
using Panther.Core.Resources;
using System.Threading.Tasks;

namespace Panther.Core.ViewModels.Dialogs;

/// <summary>
/// View model for the module health alert dialog.
/// </summary>
public class ModuleHealthAlertDialogViewModel :MessageDialogViewModel
{
    public Card Card { get; private set; }

    public string StatusMessage
    {
        get
        {
            // HasFlag is true whenever the OverTemperature bit is set, even alongside other
            // alerts; any other combination, including no alerts, shows "Unknown".
            if (Card.Slot.Carddata.Alerts.HasFlag(ModuleHealthAlerts.OverTemperature))
            {
                return LocalStrings.Module_Health_Reason_OverTemperature;
            }
            else
            {
                return "Unknown";
            }
        }
    }

    public string AlertResult
    {
        get
        {
            // Uses the same flag test as StatusMessage, so the reason and result text always
            // agree.
            if (Card.Slot.Carddata.Alerts.HasFlag(ModuleHealthAlerts.OverTemperature))
            {
                return LocalStrings.Module_Health_Result_OverTemperature;
            }
            else
            {
                return "Unknown";
            }
        }
    }

    public void Create(Card card)
    {
        Card = card;
        Title = "Module health alert (" + Card.FullName + ")";
        ButtonOptions = MessageDialogOptions.Negative;
    }

	public override string NegativeButtonText => "Dismiss";

	protected override Task OnNegativeAsync()
    {
        UsageReporting.ReportUsage($"{nameof(ModuleHealthAlertDialogViewModel)}_Cancel", $"{Card}");
        return base.OnNegativeAsync();
    }
}
