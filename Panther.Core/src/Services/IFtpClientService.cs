using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using FluentFTP;

namespace Panther.Core.Services
{
    /// <summary>
    /// FTP transfer contract built on FluentFTP; each transfer overload either logs in with the
    /// given credentials or relies on a connection made earlier.
    /// </summary>
    public interface IFtpClientService
    {
        /// <summary>Connects to a remote device over FTP.</summary>
        /// 
        /// <param name="host">
        /// IP address or hostname of the target device.
        /// </param>
        /// 
        /// <param name="username">
        /// Username to authenticate.
        /// </param>
        /// 
        /// <param name="password">
        /// Password to authenticate.
        /// </param>
        Task ConnectAsync(string host, string username, string password, CancellationToken ct);

        /// <summary>Sends a file to a remote device over FTP.</summary>
        /// <remarks>Connection is automatically closed once the file is sent.</remarks>
        /// 
        /// <param name="host">
        /// IP address or hostname of the target device.
        /// </param>
        /// 
        /// <param name="username">
        /// Username to authenticate.
        /// </param>
        /// 
        /// <param name="password">
        /// Password to authenticate.
        /// </param>
        /// 
        /// <param name="filePath">
        /// Path of the file to send.
        /// </param>
        /// 
        /// <param name="remoteDirectory">
        /// Name of the target directory on the device.
        /// </param>
        Task<FtpStatus> SendFileToDeviceAsync(
            string host, 
            string username, 
            string password, 
            string filePath, 
            string remoteDirectory, 
            Progress<FtpProgress> progress, 
            CancellationToken ct);

        /// <summary>Sends a file to a remote device over FTP.</summary>
        /// <remarks>
        ///     This method does not log into the target device, they must be connecting externally if needed. Connection is automatically closed once the file is sent.
        /// </remarks>
        /// 
        /// <param name="host">
        /// IP address or hostname of the target device.
        /// </param>
        /// 
        /// <param name="filePath">
        /// Path of the file to send.
        /// </param>
        /// 
        /// <param name="remoteDirectory">
        /// Name of the target directory on the device.
        /// </param>
        Task<FtpStatus> SendFileToDeviceAsync(
            string host, 
            string filePath,
            string remoteDirectory,
            Progress<FtpProgress> progress = null,
            CancellationToken ct = default);

        /// <summary>Sends one or more files to a remote device over FTP.</summary>
        /// <remarks>Connection is automatically closed once the file is sent.</remarks>
        /// 
        /// <param name="host">
        /// IP address or hostname of the target device.
        /// </param>
        /// 
        /// <param name="username">
        /// Username to authenticate.
        /// </param>
        /// 
        /// <param name="password">
        /// Password to authenticate.
        /// </param>
        /// 
        /// <param name="filePath">
        /// Path of the files to send.
        /// </param>
        /// 
        /// <param name="remoteDirectory">
        /// Name of the target directory on the device.
        /// </param>
        /// 
        /// <param name="overwiteRemoteFiles">
        /// Toggles overwriting files on the target device.
        /// </param>
        Task<List<FtpResult>> SendFilesToDeviceAsync(
            string host,
            string username,
            string password,
            string[] filePaths,
            string remoteDirectory,
            bool overwiteRemoteFiles,
            Progress<FtpProgress> progress,
            CancellationToken ct);

        /// <summary>Sends one or more files to a remote device over FTP.</summary>
        /// <remarks>
        ///     This method does not log into the target device, they must be connecting externally if needed. Connection is automatically closed once the file is sent.
        /// </remarks>
        /// 
        /// <param name="host">
        /// IP address or hostname of the target device.
        /// </param>
        /// 
        /// <param name="filePath">
        /// Path of the files to send.
        /// </param>
        /// 
        /// <param name="remoteDirectory">
        /// Name of the target directory on the device.
        /// </param>
        /// 
        /// <param name="overwiteRemoteFiles">
        /// Toggles overwriting files on the target device.
        /// </param>
        Task<List<FtpResult>> SendFilesToDeviceAsync(
            string host,
            string[] filePaths,
            string remoteDirectory,
            bool overwiteRemoteFiles,
            Progress<FtpProgress> progress,
            CancellationToken ct);

        /// <summary>Delete one or more files from a remote device over FTP.</summary>
        /// <remarks>This method is expected to have been previously connected to a device and signed in.</remarks>
        /// 
        /// <param name="host">
        /// IP address or hostname of the target device.
        /// </param>
        /// 
        /// <param name="filePaths">
        /// Names of the files to delete.
        /// </param>
        /// 
        /// <param name="remoteDirectory">
        /// Name of the target directory on the device.
        /// </param> 
        /// 
        /// <returns>
        /// Value indicating if each file passed the delete call or failed. 
        /// </returns>
        Task<List<(bool, string)>> DeleteFilesFromDeviceAsync(
            string host,
            string[] filePaths,
            string remoteDirectory,
            CancellationToken ct);

        /// <summary>Delete a file on a remote device over FTP.</summary>
        /// <remarks>This method is expected to have been previously connected to a device and signed in.</remarks>
        /// 
        /// <param name="host">
        /// IP address or hostname of the target device.
        /// </param>
        /// 
        /// <param name="filePaths">
        /// Name of file to delete.
        /// </param>
        /// 
        /// <param name="remoteDirectory">
        /// Name of the target directory on the device.
        /// </param>
        Task<bool> DeleteFileFromDeviceAsync(
            string host,
            string filePath,
            string remoteDirectory,
            CancellationToken ct = default);

        /// <summary>Downloads a file from a remote device over FTP.</summary>
        /// 
        /// <param name="host">
        /// IP address or hostname of the target device.
        /// </param>
        /// 
        /// <param name="localDirectory">
        /// Local directory to download the file to.
        /// </param>
        /// 
        /// <param name="remoteFileName">
        /// Name of file to download.
        /// </param>
        /// 
        /// <param name="remoteDirectory">
        /// Name of the source directory on the device.
        /// </param>
        Task<FtpStatus> DownloadFileFromDeviceAsync(
            string host,
            string localDirectory,
            string remoteFileName, 
            string remoteDirectory,
            Progress<FtpProgress> progress = null,
            CancellationToken ct = default);
    }
}
