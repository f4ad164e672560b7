/*
 * Contract for objects that paste from the clipboard, returning a Task to await.
 */
using System.Threading.Tasks;

namespace Panther.Core.Behaviors
{
    public interface IClipboardPastable
    {
        Task PasteFromClipboardAsync();
    }
}
