/*
 * Two NTP states; Not_Found is zero, so an unset status reads Not_Found.
 */
namespace Panther.Core.Model
{
    public enum NtpStatus
    {
        Not_Found,
        Found
    }
}
