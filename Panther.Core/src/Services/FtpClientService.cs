/*
 * Wraps a FluentFTP AsyncFtpClient so that each public call connects, logs in, does its transfer
 * or deletions and disposes the client again. Every connection comes from OpenAsync, which
 * disposes a client whose login fails and turns a login cancelled by the caller's token into
 * FtpAuthenticationCancelledException. The only state shared between calls is the per-host
 * credential map. ConnectAsync fills it, and only after a successful login. The overloads that
 * take no username read from it. Remote paths are built by joining the remote directory with the
 * local file's name.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

using FluentFTP;
using FluentFTP.Exceptions;

namespace Panther.Core.Services
{
    /// <summary>
    /// File transfers to a unit over FTP. Each call opens its own connection and closes it when
    /// done; the overloads without credentials log in with those ConnectAsync last accepted for the
    /// host, or anonymously.
    /// </summary>
    public class FtpClientService : IFtpClientService
    {
        /// <summary>
        /// Keyed by the host string exactly as passed, so "Unit1" and "unit1" are separate entries.
        /// The concurrent dictionary lets calls for different hosts store and look up credentials
        /// without a lock.
        /// </summary>
        private readonly ConcurrentDictionary<string, NetworkCredential> _credentials = new ConcurrentDictionary<string, NetworkCredential>();

        /// <summary>
        /// The units' FTP port; 0 is FluentFTP's default (21).
        /// </summary>
        public int Port { get; set; }

        /// <summary>
        /// Logs in only to prove the credentials and closes the connection straight away. A failed
        /// login throws before anything is stored, so an earlier entry for the host stays in place.
        /// </summary>
        public async Task ConnectAsync(string host, string username, string password, CancellationToken ct)
        {
            var credentials = new NetworkCredential(username, password);
            using (await OpenAsync(host, credentials, ct))
            {
                // Runs only once OpenAsync has returned a logged-in client, and replaces any
                // earlier entry for the same host.
                _credentials[host] = credentials;
            }
        }

        public Task<FtpStatus> SendFileToDeviceAsync(string host, string username, string password, string filePath, string remoteDirectory, Progress<FtpProgress> progress, CancellationToken ct)
        {
            return SendFileAsync(host, new NetworkCredential(username, password), filePath, remoteDirectory, progress, ct);
        }

        public Task<FtpStatus> SendFileToDeviceAsync(string host, string filePath, string remoteDirectory, Progress<FtpProgress> progress, CancellationToken ct)
        {
            return SendFileAsync(host, StoredCredentials(host), filePath, remoteDirectory, progress, ct);
        }

        public Task<List<FtpResult>> SendFilesToDeviceAsync(string host, string username, string password, string[] filePaths, string remoteDirectory, bool overwiteRemoteFiles, Progress<FtpProgress> progress, CancellationToken ct)
        {
            return SendFilesAsync(host, new NetworkCredential(username, password), filePaths, remoteDirectory, overwiteRemoteFiles, progress, ct);
        }

        public Task<List<FtpResult>> SendFilesToDeviceAsync(string host, string[] filePaths, string remoteDirectory, bool overwiteRemoteFiles, Progress<FtpProgress> progress, CancellationToken ct)
        {
            return SendFilesAsync(host, StoredCredentials(host), filePaths, remoteDirectory, overwiteRemoteFiles, progress, ct);
        }

        /// <summary>
        /// A file the unit refuses to delete (missing, say) is reported as failed; losing the
        /// connection or the login throws.
        /// </summary>
        public async Task<List<(bool, string)>> DeleteFilesFromDeviceAsync(string host, string[] filePaths, string remoteDirectory, CancellationToken ct)
        {
            var results = new List<(bool, string)>();
            // One connection serves every deletion. A file that fails does not stop the rest, and
            // results keep the order of filePaths, each paired with the path as given.
            using (var client = await OpenAsync(host, StoredCredentials(host), ct))
            {
                foreach (var filePath in filePaths)
                {
                    // Only the file name reaches the unit, so "a/b/x.txt" with remoteDirectory
                    // "/media/" becomes "/media/x.txt".
                    results.Add((await DeleteAsync(client, RemotePath(remoteDirectory, filePath), ct), filePath));
                }
            }

            return results;
        }

        public async Task<bool> DeleteFileFromDeviceAsync(string host, string filePath, string remoteDirectory, CancellationToken ct)
        {
            using (var client = await OpenAsync(host, StoredCredentials(host), ct))
            {
                return await DeleteAsync(client, RemotePath(remoteDirectory, filePath), ct);
            }
        }

        /// <summary>
        /// An existing local file is overwritten; a missing remote file throws
        /// FtpMissingObjectException.
        /// </summary>
        public async Task<FtpStatus> DownloadFileFromDeviceAsync(string host, string localDirectory, string remoteFileName, string remoteDirectory, Progress<FtpProgress> progress, CancellationToken ct)
        {
            using (var client = await OpenAsync(host, StoredCredentials(host), ct))
            {
                var remotePath = RemotePath(remoteDirectory, remoteFileName);
                // Checking first turns a missing file into an exception that carries the remote
                // path. The check uses the same connection as the download.
                if (!await client.FileExists(remotePath, ct))
                {
                    throw new FtpMissingObjectException("File does not exist", null, remotePath, FtpObjectType.File);
                }

                // The local name is the remote file name joined to localDirectory. The transfer is
                // not verified afterwards.
                return await client.DownloadFile(Path.Combine(localDirectory, remoteFileName), remotePath, FtpLocalExists.Overwrite, FtpVerify.None, progress, ct);
            }
        }

        private async Task<FtpStatus> SendFileAsync(string host, NetworkCredential credentials, string filePath, string remoteDirectory, IProgress<FtpProgress> progress, CancellationToken ct)
        {
            using (var client = await OpenAsync(host, credentials, ct))
            {
                // The true argument lets FluentFTP create the remote directory when it is missing.
                // An existing remote file is always replaced.
                return await client.UploadFile(filePath, RemotePath(remoteDirectory, filePath), FtpRemoteExists.Overwrite, true, FtpVerify.None, progress, ct);
            }
        }

        private async Task<List<FtpResult>> SendFilesAsync(string host, NetworkCredential credentials, string[] filePaths, string remoteDirectory, bool overwriteRemoteFiles, IProgress<FtpProgress> progress, CancellationToken ct)
        {
            using (var client = await OpenAsync(host, credentials, ct))
            {
                // FtpError.None keeps going after a failed file and leaves the failure in that
                // file's FtpResult. The caller's flag chooses between overwriting and skipping
                // existing remote files.
                return await client.UploadFiles(filePaths, remoteDirectory, overwriteRemoteFiles ? FtpRemoteExists.Overwrite : FtpRemoteExists.Skip,
                    true, FtpVerify.None, FtpError.None, ct, progress);
            }
        }

        /// <summary>
        /// Only FtpCommandException, a reply the server rejects, becomes false. Connection errors
        /// and cancellation reach the caller.
        /// </summary>
        private static async Task<bool> DeleteAsync(AsyncFtpClient client, string remotePath, CancellationToken ct)
        {
            try
            {
                await client.DeleteFile(remotePath, ct);
                return true;
            }
            catch (FtpCommandException)
            {
                return false;
            }
        }

        /// <summary>
        /// Connects and logs in; a login the token cancels ends in FtpAuthenticationCancelledException.
        /// </summary>
        private async Task<AsyncFtpClient> OpenAsync(string host, NetworkCredential credentials, CancellationToken ct)
        {
            // With Port left at 0, FluentFTP uses its default port.
            var client = new AsyncFtpClient(host, Port);
            // Null credentials leave the client's own default login in place.
            if (credentials != null)
            {
                client.Credentials = credentials;
            }

            try
            {
                // On success the caller owns the client and must dispose it, which every caller
                // here does with using.
                await client.Connect(ct);
                return client;
            }
            catch (OperationCanceledException) when (ct.IsCancellationRequested)
            {
                // The when filter rewraps only cancellations caused by this token; any other
                // cancellation falls to the general catch unchanged. The new exception still
                // derives from OperationCanceledException.
                client.Dispose();
                throw new FtpAuthenticationCancelledException(ct);
            }
            catch
            {
                // Disposing before rethrowing closes the half-open connection whatever the failure
                // was.
                client.Dispose();
                throw;
            }
        }

        private NetworkCredential StoredCredentials(string host)
        {
            // Null when no ConnectAsync has succeeded for this exact host string.
            return _credentials.TryGetValue(host, out var credentials) ? credentials : null;
        }

        private static string RemotePath(string remoteDirectory, string filePath)
        {
            // Trimming avoids a doubled slash: "/media/certs/" with "tmp/user.p12" gives
            // "/media/certs/user.p12". An empty directory gives "/user.p12".
            return remoteDirectory.TrimEnd('/') + "/" + Path.GetFileName(filePath);
        }
    }
}
