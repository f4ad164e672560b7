/*
 * Holds the button captions and flags for a content dialog. The defaults give OK and Cancel
 * captions, empty auxiliary captions and CloseOnDisconnect false.
 */
namespace Panther.Core.ViewModels.Dialogs;

public class DialogSettings
{
    public bool IsModel { get; set; } = true;
    public string AffirmativeButtonText { get; set; } = "OK";
    public string NegativeButtonText { get; set; } = "Cancel";
    public string FirstAuxiliaryButtonText { get; set; } = "";
    public string SecondAuxiliaryButtonText { get; set; } = "";
    public bool CloseOnDisconnect { get; set; }
}
