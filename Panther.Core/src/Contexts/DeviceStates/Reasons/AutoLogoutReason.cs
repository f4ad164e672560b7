/*
 * Auto-logout reason with code LSE_AUTOLOGOUT and a fixed message; it carries no exception.
 */
using Panther.Core;

namespace Panther.Core.Contexts.DeviceStates.Reasons
{
    public class AutoLogoutReason : ReasonBase
    {
        public AutoLogoutReason() : base()
        {
            Code = (int)LoginServiceErrors.LSE_AUTOLOGOUT;
            Message = "You have been disconnected from a device due to auto logout";
        }
    }
}
