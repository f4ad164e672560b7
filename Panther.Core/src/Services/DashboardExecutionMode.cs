/*
 * Two modes; Immediate is zero, so an unset mode reads Immediate.
 */
namespace Panther.Core.Services
{
    public enum DashboardExecutionMode
    {
        Immediate,
        Synchronised
    }
}
