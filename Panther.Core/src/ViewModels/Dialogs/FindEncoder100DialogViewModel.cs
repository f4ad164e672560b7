/*
 * Asks for an encoder's IP address. Blank input records a validation error, and the Find button is
 * enabled only when there are no errors and the field isn't blank. Usage events record the entered
 * address when the user accepts or cancels.
 */
using System.Threading.Tasks;
using Panther.Core.Resources;

namespace Panther.Core.ViewModels.Dialogs;

public class FindEncoder100DialogViewModel : MessageDialogViewModel
{
    #region ------------ Public Properties ------------

    private string _ipAddress;

    public string IPAddress
    {
        get => _ipAddress;
        set
        {
            _ipAddress = value;

            if (string.IsNullOrWhiteSpace(_ipAddress))
            {
                // The message is formatted with the field name _ipAddress, while the error itself
                // is keyed to IPAddress.
                AddError(string.Format(LocalStrings.Error_FieldCanNotBeBlank, nameof(_ipAddress)), nameof(IPAddress));
            }
            else
            {
                RemoveError(nameof(IPAddress));
            }
            RaisePropertyChanged(nameof(IPAddress));
            RaisePropertyChanged(nameof(CanExecuteAffirmative));
        }
    }

    public string _errorMessage;
    public string ErrorMessage
    {
        get => _errorMessage;
        set
        {
            _errorMessage = value;
            RaisePropertyChanged(nameof(ErrorMessage));
        }
    }

    #endregion
    
    public void Create()
    {
        Title = "Find encoder by IP address";
        ButtonOptions = MessageDialogOptions.AffirmativeAndNegative;
    }

    public override string AffirmativeButtonText => "Find";
    /// <summary>
    /// The blank check is also needed here, because before the first assignment IPAddress is null
    /// while no error has been recorded yet.
    /// </summary>
    public override bool CanExecuteAffirmative => !HasErrors && !string.IsNullOrWhiteSpace(IPAddress);

    protected override Task OnAffirmativeAsync()
    {
        // The null coalescing covers an accept or cancel made before anything was typed.
        UsageReporting.ReportUsage("FindEncoder100DialogViewModel_Accept", IPAddress ?? "");
        return base.OnAffirmativeAsync();
    }

    protected override Task OnNegativeAsync()
    {
        UsageReporting.ReportUsage("FindEncoder100DialogViewModel_Cancel", IPAddress ?? "");
        return base.OnNegativeAsync();
    }
}
