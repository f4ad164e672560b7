/*
 * Three roles; User is zero, so an unset role reads User.
 */
namespace Panther.Core.Model
{
    public enum UserRole
    {
        User,
        PowerUser,
        Administrator
    }
}
