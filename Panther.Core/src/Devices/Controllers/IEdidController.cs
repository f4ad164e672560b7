using Panther.Core.Model;
using System.Threading.Tasks;

namespace Panther.Core.Devices.Controllers
{
    /// <summary>
    /// Interface for a class that controls product User EDIDs
    /// </summary>
    public interface IEdidController : IController, IPullableSettings, IPullable
    {
        #region methods

        /// <summary>
        /// Refreshes the EDID list from the device.
        /// </summary>
        Task UpdateEdidsAsync();
        Task RemoveAsync(Edid edid);

        /// <summary>
        /// Installs the EDID stored in the named file on the device.
        /// </summary>
        Task InstallEdidAsync(string edidFileName);

        /// <summary>
        /// Removes every user EDID in one call.
        /// </summary>
        Task RemoveAllUserEdids();

        #endregion methods
    }
}
