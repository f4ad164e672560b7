/*
 * Reason for a disconnect after the certificate changed: code LSE_CHANGED_CERTIFICATE_SETTINGS and
 * a two-line message, with no exception.
 */
using Panther.Core;

namespace Panther.Core.Contexts.DeviceStates.Reasons
{
    public class ChangedCertificateSettingsReason : ReasonBase
    {
        public ChangedCertificateSettingsReason()
        {
            Code = (int)LoginServiceErrors.LSE_CHANGED_CERTIFICATE_SETTINGS;
            Message = @"You were disconnected from your device
because the security certificate changed";
        }
    }
}
