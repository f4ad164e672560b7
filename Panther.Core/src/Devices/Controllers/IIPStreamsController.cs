/*
 * Controls IP streams, adding put and clear-saved calls to the push and pull contracts.
 */
using System.Threading.Tasks;

namespace Panther.Core.Devices.Controllers
{
    public interface IIPStreamsController : IController, IPushable, IPullable, IPushableConfiguration
    {
        Task PutAsync(bool autoAccept = false);

        Task ClearSavedAsync();
    }

}
