/*
 * Collects a name for a file or folder item and validates it as it is typed. Errors are stored by
 * property name, and they drive CanExecuteAffirmative through HasErrors. Create resets the name
 * and picks a destructive button style when something is playing.
 */
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Panther.Core.Resources;

namespace Panther.Core.ViewModels.Dialogs;

public class FileSystemItemDialogViewModel : MessageDialogViewModel
{
    /// <summary>
    /// Both limits count UTF-8 bytes, not characters, so a name of 128 two-byte characters (256
    /// bytes) exceeds NameMaxByteLength.
    /// </summary>
    public const int PathMaxByteLength = 480;
    public const int NameMaxByteLength = 255;
    
    private string _name;
    public string OriginalPath { get; set; } = "";
    public string Path { get; set; } = "";
    public bool IsPlaying { get; private set; }
    public string ConditionMessage { get; set; } = "";

    public string Name
    {
        get => _name;
        set
        {
            _name = value;
            // The extension of OriginalPath is appended before the length checks. For example, the
            // name "clip2" with OriginalPath "a/clip.mp4" is measured as "clip2.mp4", which is 9
            // bytes.
            var nameWithExtension = _name + System.IO.Path.GetExtension(OriginalPath);;

            // Only the first failing check is recorded, in this order: blank, name length, full
            // path length, quote, invalid characters. A name that passes every check has its error
            // removed.
            if (string.IsNullOrWhiteSpace(_name))
            {
                AddError(string.Format(LocalStrings.Error_FieldCanNotBeBlank, nameof(Name)), nameof(Name));
            }
            else if (Encoding.UTF8.GetByteCount(nameWithExtension) > NameMaxByteLength)
            {
                AddError($"{nameof(Name)} is exceeding the maximum name length.", nameof(Name));
            }
            else if (Encoding.UTF8.GetByteCount(Path + "/" + nameWithExtension) > PathMaxByteLength)
            {
                AddError($"{nameof(Name)} is exceeding the maximum path length.", nameof(Name));
            }
            else if (value.Contains(@""""))
            {
                AddError($"{nameof(Name)} cannot contain a quote.", nameof(Name));
            }
            else if (value.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) != -1 ||
                     value.IndexOfAny(System.IO.Path.GetInvalidPathChars()) != -1)
            {
                AddError($"{nameof(Name)} has invalid characters.", nameof(Name));
            }
            else
            {
                RemoveError(nameof(Name));
            }
            
            RaisePropertyChanged(nameof(Name));
            // CanExecuteAffirmative depends on HasErrors, which may have just changed, so it is
            // notified as well.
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

    public void Create(bool isPlaying)
    {
        IsPlaying = isPlaying;
        // Assigning an empty name records the blank error, so the affirmative button stays
        // disabled until a valid name is entered.
        Name = "";

        ButtonOptions = IsPlaying ? MessageDialogOptions.DestructiveAffirmativeAndNegative : MessageDialogOptions.AffirmativeAndNegative;
    }
    
    public override bool CanExecuteAffirmative => !HasErrors;

    protected override Task OnAffirmativeAsync()
    {
        UsageReporting.ReportUsage("CreateFolderDialogViewModel_Accept", Path + " " + Name);
        return base.OnAffirmativeAsync();
    }

    protected override void OnNavigatingFrom()
    {
        // The cancel usage event is recorded with the path and name whenever the dialog is
        // navigated away from.
        UsageReporting.ReportUsage("CreateFolderDialogViewModel_Cancel", Path + " " + Name);
        base.OnNavigatingFrom();
    }
}
