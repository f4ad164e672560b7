/*
 * Extends the progress dialog with source and destination strings for a file operation, each
 * raising its own change notification when set.
 */
namespace Panther.Core.ViewModels.Dialogs;

public class FileOperationProgressDialogViewModel : ProgressDialogViewModel
{
    private string _from;
    private string _to;

    public string From
    {
        get => _from;
        set
        {
            _from = value;
            RaisePropertyChanged(nameof(From));
        }
    }

    public string To
    {
        get => _to;
        set
        {
            _to = value;
            RaisePropertyChanged(nameof(To));
        }
    }
}
