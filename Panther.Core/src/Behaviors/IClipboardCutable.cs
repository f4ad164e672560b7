/*
 * Contract for objects that cut their content to the clipboard.
 */
namespace Panther.Core.Behaviors
{
    public interface IClipboardCutable
    {
        void CutToClipboard();
    }
}
