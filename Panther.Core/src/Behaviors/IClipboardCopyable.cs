/*
 * Contract for objects that copy their content to the clipboard.
 */
namespace Panther.Core.Behaviors
{
    public interface IClipboardCopyable
    {
        void CopyToClipboard();
    }
}
