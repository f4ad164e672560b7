/*
 * Stores a licence key string in the current user's registry and validates it. ValidateLicense
 * splits the key into a base64 payload and signature, and verifies the signature with the embedded
 * RSA public key. It then decrypts the payload with DataCryptor, using the same key text as the
 * password, and checks the resulting LicenseInfo for descriptor, version and expiry. Last, it
 * compares the clock against an encrypted last-known date kept in the same registry key, and
 * rewrites that date only when every earlier check has passed.
 */
using Microsoft.Win32;
using System;
using System.Security.Cryptography;
using System.Text.Json;

namespace Panther.Core.Licence;

public sealed class LicenseManager
{
    private readonly string _publicKey;
    private readonly DataCryptor DataCryptor;

    public LicenseManager(string appName, Version appVersion)
    {
        // ToString(2) keeps only major.minor, so version 3.4.1 gives "Software\App v3.4\Trial" and
        // all builds of one minor version share these entries.
        RegPath = @$"Software\{appName} v{appVersion.ToString(2)}\Trial";
        // This one string serves both as the RSA verification key and as the password for
        // DataCryptor.
        _publicKey = "<RSAKeyValue><Modulus>w//N+yZEcPr7L4ippt95hZBDpSWagzEnC7c/dYH7ZfBEr5Y3ORUeJZ3uhKNZD+vYk47HWzPM0kqAxr5dLWCcPGgrHhTW9/h4Fp1V5OxaNwD8nS6uiZg0l1TYZJ7wrOi8Q8h6DQEqJE89dNmjBbRuD84D/J1JkgmaAaio/u1PVzoyVpo6qG7NC9WAqfAasKSzl4ZOz22iFYJIHp1QHWJoAozcucaLeljp27e2ppmgZL+Dr0Ot28XMvBclnR5AKparvWx85xYVftSq3SdOA/dAij8K/IqeoPyYKtWKaL036G7Y8NSOhnwqmblKZUUzz4H8dk9kPkZdaVQluEZ7JCQSeQ==</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";
        this.DataCryptor = new DataCryptor();
    }

    private string RegPath { get; }

    public void InstallKey(string key)
    {
        using var rk = Registry.CurrentUser.CreateSubKey(RegPath, true);

        // A null key is stored as an empty string, which ValidateLicense then rejects.
        rk.SetValue("appKey", key ?? "", RegistryValueKind.String);
    }

    public string GetKey()
    {
        // OpenSubKey returns null when the path is absent, so reading never creates the key.
        using var rk = Registry.CurrentUser.OpenSubKey(RegPath, true);

        if (rk != null)
            return (string)rk.GetValue("appKey") ?? "";

        return "";
    }

    public void ValidateLicense(string signedLicenseKey, out LicenseInfo licenseInfo)
    {
        licenseInfo = new LicenseInfo();

        if (signedLicenseKey == "")
            throw new Exception();

        if (!TryValidateData(signedLicenseKey, out var data))
            throw new Exception("Invalid license file.");

        licenseInfo = JsonSerializer.Deserialize<LicenseInfo>(data);

        if (licenseInfo.Descriptor != "CSLK" || licenseInfo.Version != 1)
            throw new Exception("Invalid license file.");

        // Only dates are compared, so a licence with expiry day D still passes on D and fails from
        // D+1; a null expiry never expires.
        if (licenseInfo.ExpiryDate != null && DateOnly.FromDateTime(DateTime.Now) > licenseInfo.ExpiryDate)
            throw new Exception("Your trial period has expired.");

        // This check runs last, so the stored date is advanced only for a licence that passed
        // every earlier check.
        if (IsTimeSetBack())
            throw new Exception("Your license is no longer valid!");
    }

    private bool TryValidateData(string licenseKey, out byte[] data)
    {
        data = null;

        if (licenseKey.Length < 2)
            return false;

        // Base64 never contains '|', so a well-formed key splits into exactly two parts.
        var splitKeys = licenseKey.Split('|');

        if (splitKeys.Length != 2)
            return false;

        // Invalid base64 throws a FormatException here, which propagates instead of returning
        // false.
        var bytes = Convert.FromBase64String(splitKeys[0]);
        var sigBytes = Convert.FromBase64String(splitKeys[1]);

        // check signature
        using var rsa = new RSACryptoServiceProvider(2048);

        rsa.FromXmlString(_publicKey);

        // The signature covers the still-encrypted bytes and is checked with SHA-256 before any
        // decryption is attempted.
        if (rsa.VerifyData(bytes, SHA256.Create(), sigBytes))
        {
            data = DataCryptor.DecryptData(bytes, _publicKey);
            return true;
        }

        return false;
    }

    // True returned points to a possible tampering of System clock
    private bool IsTimeSetBack()
    {
        var timeCheck = GetTimeCheck();

        var currentDate = DateTime.Now;

        // Check time set back
        if (currentDate < timeCheck)
            return true;

        // Set new TimeCheck
        SetTimeCheck(currentDate);

        return false;
    }

    // If there is no entry, return today
    private DateTime GetTimeCheck()
    {
        // CreateSubKey opens or creates the key, so rk is not null here even on first run.
        using var rk = Registry.CurrentUser.CreateSubKey(RegPath);

        var cipherBytes = (byte[])rk.GetValue("Data");

        // With no stored date, today is returned, so the first check always passes and then saves
        // a date.
        if (cipherBytes == null || cipherBytes.Length == 0)
            return DateTime.Today;

        var data = JsonSerializer.Deserialize<DataInfo>(DataCryptor.DecryptData(cipherBytes, _publicKey));

        // An unrecognised descriptor or version also falls back to today, so there is no earlier
        // date to compare against.
        if (data.Descriptor != "CSLD" || data.Version != 1)
            return DateTime.Today;

        return data.LastKnownDate.ToDateTime(TimeOnly.MinValue);
    }

    private void SetTimeCheck(DateTime currentTime)
    {
        var dataInfo = new DataInfo { LastKnownDate = DateOnly.FromDateTime(currentTime) };
        var data = JsonSerializer.SerializeToUtf8Bytes(dataInfo);
        var cipherBytes = DataCryptor.EncryptData(data, _publicKey);

        using var rk = Registry.CurrentUser.CreateSubKey(RegPath);

        // A byte array is written as a binary value, which GetTimeCheck casts back to byte[].
        rk.SetValue("Data", cipherBytes);
    }
}
