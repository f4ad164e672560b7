using System.Threading.Tasks;

namespace Panther.Core.Devices.Controllers
{
    /// <summary>
    /// Interface for a class that controls the product time.
    /// </summary>
    public interface ITimeController : IController, IPushable, IPullableSettings, IPullable
    {
        #region methods

        /// <summary>
        /// Refreshes the time values from the device.
        /// </summary>
        Task UpdateAsync();

        #endregion methods
    }

}
