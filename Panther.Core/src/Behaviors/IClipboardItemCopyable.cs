/*
 * Per-item copy support: a settable permission flag and the text to copy.
 */
namespace Panther.Core.Behaviors
{
    public interface IClipboardItemCopyable
    {
        bool CanCopyToClipboard { get; set; }
        string CopyToClipboardText();
    }
}
