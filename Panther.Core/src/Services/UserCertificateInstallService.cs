/*
 * Checks a PKCS12 file and installs its user certificate on the connected device, reporting each
 * outcome as a UserCertificateInstallResult instead of throwing. InstallAsync loads and validates
 * the certificate first. It then asks the device state for a transfer key and writes the
 * collection, encrypted with that key, to a temporary file. Next it starts the device's transfer
 * service, uploads the file through IFtpClientService, stops the service and tells the device to
 * update. The temporary directory is removed on every path. Protect and Unprotect separately
 * encrypt local data with AES-CBC under a key derived from the user and machine names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross;
using FluentFTP;

namespace Panther.Core.Services
{
    /// <summary>
    /// Installs a user certificate from a PKCS12 file on the connected device: the certificate (with any CA)
    /// and its EC private key are repacked as a PKCS12 protected by the device's transfer key, sent over
    /// FTP, and the device is told to take it.
    /// </summary>
    public class UserCertificateInstallService : IUserCertificateInstallService
    {
        /// <summary>
        /// The local temporary file carries the same name, so the upload lands at
        /// "/media/certs/user.p12".
        /// </summary>
        private const string RemoteDirectory = "/media/certs";
        private const string TransferFileName = "user.p12";
        /// <summary>
        /// Only the FTP upload receives this token; fetching the key and starting or stopping the
        /// service are not bounded by it.
        /// </summary>
        private static readonly TimeSpan Timeout = TimeSpan.FromMinutes(1);

        private readonly IDeviceManagerService _deviceManagerService;

        public UserCertificateInstallService(IDeviceManagerService deviceManagerService)
        {
            _deviceManagerService = deviceManagerService;
        }

        /// <summary>
        /// CN, StartDate, ExpiryDate and HasCA of the user certificate; HasCA is False when the file cannot be read.
        /// </summary>
        public Dictionary<string, string> GetPkcs12CertificateAttributes(string pkcs12FilePath, string Pkcs12password)
        {
            // HasCA is preset so that an unreadable file still returns that key, while CN and the
            // dates are then absent.
            var attributes = new Dictionary<string, string> { ["HasCA"] = bool.FalseString };

            try
            {
                var certificates = X509CertificateLoader.LoadPkcs12CollectionFromFile(pkcs12FilePath, Pkcs12password);
                // The entry holding the private key counts as the user certificate; with no such
                // entry the first one is used.
                var userCertificate = certificates.FirstOrDefault(c => c.HasPrivateKey) ?? certificates.FirstOrDefault();

                if (userCertificate != null)
                {
                    attributes["CN"] = userCertificate.GetNameInfo(X509NameType.SimpleName, false);
                    attributes["StartDate"] = userCertificate.NotBefore.ToString("d");
                    attributes["ExpiryDate"] = userCertificate.NotAfter.ToString("d");
                    // Any second entry counts as a CA, so HasCA is True whenever the file holds
                    // two or more certificates.
                    attributes["HasCA"] = (certificates.Count > 1).ToString();
                }
            }
            catch (CryptographicException ex)
            {
                // Only CryptographicException is caught here; any other exception reaches the
                // caller.
                MvxOldLog.TaggedWarning("Certificates", $"Cannot read {pkcs12FilePath}", ex);
            }

            return attributes;
        }

        public async Task<UserCertificateInstallResult> InstallAsync(string pkcs12FilePath, string Pkcs12password, string keyPassword)
        {
            // Checked before loading so that a missing file gets its own result.
            if (!File.Exists(pkcs12FilePath))
                return UserCertificateInstallResult.FailedFileNotFound;

            X509Certificate2Collection certificates;
            try
            {
                // Exportable is needed so the private key can go into the repacked PKCS12 later.
                certificates = X509CertificateLoader.LoadPkcs12CollectionFromFile(pkcs12FilePath, Pkcs12password, X509KeyStorageFlags.Exportable);

                // The private key may be protected by its own password.
                if (!certificates.Any(c => c.HasPrivateKey) && !string.IsNullOrEmpty(keyPassword))
                    certificates = X509CertificateLoader.LoadPkcs12CollectionFromFile(pkcs12FilePath, keyPassword, X509KeyStorageFlags.Exportable);
            }
            catch (CryptographicException)
            {
                // A failure of either password attempt ends here.
                return UserCertificateInstallResult.FailedPKCS12Password;
            }

            var userCertificate = certificates.FirstOrDefault(c => c.HasPrivateKey);
            if (userCertificate == null)
                return UserCertificateInstallResult.FailedDecryptProblem;
            // NotBefore and NotAfter are local times, so they are compared with local
            // DateTime.Now.
            if (DateTime.Now > userCertificate.NotAfter || DateTime.Now < userCertificate.NotBefore)
                return UserCertificateInstallResult.FailedInvalidUserCertificate;
            // Only EC keys are accepted: an RSA-keyed certificate gets null here and is refused.
            if (userCertificate.GetECDsaPrivateKey() == null)
                return UserCertificateInstallResult.FailedInvalidPrivateKey;

            using var timeout = new CancellationTokenSource(Timeout);
            var state = _deviceManagerService.DeviceContext.State;
            // A fresh directory named by a GUID keeps installs apart and lets the cleanup delete
            // the directory together with the file.
            var transferFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), TransferFileName);

            try
            {
                var transferKey = await state.GetEncrpytionKeyAsync();
                if (string.IsNullOrEmpty(transferKey))
                    return UserCertificateInstallResult.FailedNoEncryptionKey;

                try
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(transferFile));
                    // The whole collection, CA entries included, is exported with the device's
                    // transfer key as the PKCS12 password.
                    File.WriteAllBytes(transferFile, certificates.Export(X509ContentType.Pkcs12, transferKey));
                }
                catch (IOException)
                {
                    return UserCertificateInstallResult.FailedWriteError;
                }

                // Started before the upload and stopped in the finally, so the service is stopped
                // whether the upload succeeds, fails or throws.
                await state.StartTftpServiceAsync();
                try
                {
                    var host = _deviceManagerService.DeviceContext.Device.Connection.Name;
                    // The overload without credentials uses whatever a previous ConnectAsync
                    // stored for this host. Overwriting is on, so an earlier user.p12 is replaced.
                    var results = await Mvx.IoCProvider.Resolve<IFtpClientService>()
                        .SendFilesToDeviceAsync(host, new[] { transferFile }, RemoteDirectory, true, null, timeout.Token);

                    // Any failed FtpResult returns at once, so the device is never told to update
                    // from an incomplete file.
                    if (results.Any(r => !r.IsSuccess))
                        return UserCertificateInstallResult.FailedWriteError;
                }
                finally
                {
                    await state.StopTftpServiceAsync();
                }

                await state.UpdateUserCertificateAsync();
                return UserCertificateInstallResult.Success;
            }
            catch (OperationCanceledException)
            {
                // Also catches FtpAuthenticationCancelledException, which derives from
                // OperationCanceledException, so a login cut short by the timeout reports
                // FailedTimeout.
                return UserCertificateInstallResult.FailedTimeout;
            }
            catch (Exception ex)
            {
                MvxOldLog.TaggedError("Certificates", "User certificate install failed", ex);
                return UserCertificateInstallResult.Failed;
            }
            finally
            {
                // Runs after early returns too, but the directory is removed only when the file
                // was actually written.
                if (File.Exists(transferFile))
                    Directory.Delete(Path.GetDirectoryName(transferFile), true);
            }
        }

        /// <summary>
        /// AES encryption with a key tied to this user and machine; the IV leads the result.
        /// </summary>
        public byte[] Protect(byte[] data)
        {
            using var aes = CreateAes();
            aes.GenerateIV();
            // The result is the 16-byte IV followed by the ciphertext. With the default PKCS7
            // padding, 20 bytes of data give 16 + 32 = 48 bytes.
            return aes.IV.Concat(aes.EncryptCbc(data, aes.IV)).ToArray();
        }

        public byte[] Unprotect(byte[] data)
        {
            using var aes = CreateAes();
            // The 128-bit block size means the first 16 bytes are taken as the IV. Decrypting
            // needs the same user and machine that protected the data.
            var iv = data.Take(aes.BlockSize / 8).ToArray();
            return aes.DecryptCbc(data.Skip(iv.Length).ToArray(), iv);
        }

        private static Aes CreateAes()
        {
            var aes = Aes.Create();
            // SHA-256 yields 32 bytes, so the key is AES-256. The same user name and machine name
            // always give the same key.
            aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(Environment.UserName + "@" + Environment.MachineName));
            return aes;
        }
    }
}
