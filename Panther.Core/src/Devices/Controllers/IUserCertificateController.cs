/*
 * Manages the product's user certificate: update or remove it, fetch an encryption key, and start
 * or stop a TFTP service, alongside the push and pull contracts.
 */
using System.Threading.Tasks;

namespace Panther.Core.Devices.Controllers
{
    /// <summary>
    /// Interface for a User Certificate controller.
    /// </summary>
    public interface IUserCertificateController : IController, IPushable, IPullableSettings, IPullable
    {
        #region methods

        Task UpdateUserCertificateAsync();
        Task RemoveUserCertificateAsync();

        Task<string> GetEncrpytionKey();

        Task StartTftpServiceAsync();
        Task StopTftpServiceAsync();

        #endregion methods
    }
}
