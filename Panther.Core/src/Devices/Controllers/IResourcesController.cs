using System.Threading.Tasks;

namespace Panther.Core.Devices.Controllers
{
    /// <summary>
    /// Interface for a class that controls product User image and fonts.
    /// </summary>
    public interface IResourcesController : IController, IPushable, IPullable, IPushableConfiguration
    {
        #region methods

        Task Save();
        Task ListImages();

        /// <summary>
        /// Removes every user image from the product.
        /// </summary>
        Task RemoveAllUserImages();

        #endregion methods
    }
}
