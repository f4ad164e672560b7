using System.Threading.Tasks;

namespace Panther.Core.Services
{
    /// <summary>
    /// The target host is not passed in, so it has to be set outside this interface.
    /// </summary>
    public interface ITftpClientService
    {
        /// <summary>
        /// Sends a file to a remote host over TFTP.
        /// </summary>
        Task SendFileToDevice(string filePath);

        /// <summary>
        /// Sends a file to a remote host over TFTP.
        /// </summary>
        Task SendFileToDevice(byte[] dataToSendm, string remoteFilename);
    }
}
