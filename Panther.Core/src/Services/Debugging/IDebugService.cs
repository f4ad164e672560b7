/*
 * Contract for async debug actions: pulling repeatedly, connecting then pulling, running a script,
 * sending property changes and cancelling.
 */
using System.Threading.Tasks;

namespace Panther.Core.Services.Debugging
{
    public interface IDebugService
    {
        Task PullRepeatAsync();

        Task Cancel();

        Task ConnectPullRepeatAsync();

        Task ExecuteScriptAsync();

        Task SendPropertyChangesAsync();
    }
}
