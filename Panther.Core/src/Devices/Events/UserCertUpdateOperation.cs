/*
 * Certificate update operations: Parse, Validation, Decrypted, UpdateComplete and UpdateFail.
 */
namespace Panther.Core.Devices.Events
{
    public enum UserCertUpdateOperation
    {
        Parse,
        Validation,
        Decrypted,
        UpdateComplete,
        UpdateFail,
    }
}
