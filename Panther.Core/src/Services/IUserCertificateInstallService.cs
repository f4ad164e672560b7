/*
 * Installs PKCS#12 user certificates and reports the outcome as an enum, reads certificate
 * attributes as name-value pairs, and protects or unprotects byte arrays.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Panther.Core.Services
{
    /// <summary>
    /// Success is the first member (0), so a default-valued result reads as Success.
    /// </summary>
    public enum UserCertificateInstallResult
    {
        Success,
        Failed,
        FailedTimeout,
        FailedInvalidPrivateKey,
        FailedInvalidUserCertificate,
        FailedPKCS12Password,
        FailedFileNotFound,
        FailedFileCorrupt,
        FailedDirectoryMissing,
        FailedWriteError,
        FailedDecryptProblem,
        FailedNoEncryptionKey
    }

    public interface IUserCertificateInstallService
    {
        Dictionary<string, string> GetPkcs12CertificateAttributes(string pkcs12FilePath, string Pkcs12password);

        Task<UserCertificateInstallResult> InstallAsync(string pkcs12FilePath, string Pkcs12password, string keyPassword);

        byte[] Protect(byte[] data);

        byte[] Unprotect(byte[] data);
    }
}
