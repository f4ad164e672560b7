/*
 * Shows an output's video memory state with a single Dismiss button. StatusMessage and
 * ErrorMessage read the memory status from the card's slot data on each access, so the text
 * follows the current status. The status is read only when that data is VPOutputCardData; any
 * other data shows "Unknown" in both. Create must store the card before either property is read.
 */
using Panther.Core.Model;
using System.Threading.Tasks;

namespace Panther.Core.ViewModels.Dialogs;

/// <summary>
/// View model for the output memory status dialog.
/// </summary>
public class OutputMemoryStatusDialogViewModel :MessageDialogViewModel
{
    public Card Card { get; private set; }

    public string StatusMessage
    {
        get
        {
            if (Card.Slot.Carddata is VPOutputCardData data)
            {
                // Maps each memory level to a short headline, for example LOW gives "Video memory
                // low".
                return data.MemoryStatus switch
                {
                    OutputMemoryStatus.OK => "Video memory OK",
                    OutputMemoryStatus.LOW => "Video memory low",
                    OutputMemoryStatus.FULL => "Video memory full",
				};
            }
            else
            {
                return "Unknown";
            }
        }
    }

    public string ErrorMessage
    {
        get
        {
            if (Card.Slot.Carddata is VPOutputCardData data)
            {
                // OK gives an empty message, LOW and FULL explain the problem, and any other value
                // also gives an empty string.
                return data.MemoryStatus switch
                {
                    OutputMemoryStatus.OK => "",
                    OutputMemoryStatus.LOW => "The video memory for this output is low.",
                    OutputMemoryStatus.FULL => "The video memory for this output is full. You will notice some corruption until this is fixed.",
					_ => "",
				};
            }
            else
            {
                // Data from a card that is not an output gives "Unknown" here as well as in the
                // headline.
                return "Unknown";
            }
        }
    }

    public void Create(Card card)
    {
        Card = card;
        Title = "Output video memory alert";
        ButtonOptions = MessageDialogOptions.Negative;
    }

	public override string NegativeButtonText => "Dismiss";

	protected override Task OnNegativeAsync()
    {
        UsageReporting.ReportUsage($"{nameof(OutputMemoryStatusDialogViewModel)}_Close", $"{Card}");
        return base.OnNegativeAsync();
    }
}
