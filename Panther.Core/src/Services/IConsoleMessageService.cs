/*
 * Console message queues with listener registration, saving of the log to a file, and a pair of
 * calls that start and end intensive updates.
 */
using Panther.Core.ViewModels;
using System.Threading.Tasks;

namespace Panther.Core.Services
{
    public interface IConsoleMessageService
    {
        ObservableConcurrentQueue<string> Messages { get; set; }
        ObservableConcurrentQueue<string> ActualMessages { get; }
        void EndIntensiveUpdates();
        void RegisterListener();
        Task SaveConsoleLogAsync(string filename);
        void StartIntensiveUpdates();
        void UnregisterListener();
    }
}
