using Panther.Core.Model;
using System.Threading.Tasks;

namespace Panther.Core.Devices.Controllers
{
    /// <summary>
    /// Interface for the class that controls product storyboards
    /// </summary>
    public interface IStoryboardController : IController, IPushable, IPullable, IPushableConfiguration
    {
        #region methods

        /// <summary>
        /// acceptChanges accepts the changes once the put completes.
        /// </summary>
        Task PutAsync(Storyboard storyboard, bool acceptChanges = false);

        /// <summary>
        /// Recalls the stored preset with this number.
        /// </summary>
        Task TakePreset(int presetNumber);

        Task RemovePresetFiles();

        #endregion methods
    }
}
