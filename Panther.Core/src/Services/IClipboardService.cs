/*
 * Clipboard text access, with copy and cut identifiers and a read of external text.
 */
namespace Panther.Core.Services
{
    public interface IClipboardService
    {
        string CopyID { get; }
        string CutID { get; }
        void SetText(string value);
        string GetText();
        string GetExternalText();
    }
}
