/*
 * Watchdog contract: start monitoring a host asynchronously, plus a synchronous Kill call.
 */
using System.Threading.Tasks;

namespace Panther.Core.Services
{
    public interface IPantherServerWatchDogService
    {
        Task StartMonitoringAsync(string host);

        void Kill();
    }
}
