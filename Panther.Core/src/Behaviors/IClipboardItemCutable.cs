/*
 * Per-item cut support: a settable permission flag and the text to cut.
 */
namespace Panther.Core.Behaviors
{
    public interface IClipboardItemCutable
    {
        bool CanCutToClipboard { get; set; }
        string CutToClipboardText();
    }
}
