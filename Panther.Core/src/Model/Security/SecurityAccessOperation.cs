/*
 * Two access operations; Visibilty is zero, so an unset value reads Visibilty.
 */
namespace Panther.Core.Model.Security
{
    public enum SecurityAccessOperation
    {
        Visibilty,
        Enabled
    }
}
