/*
 * Two units; Inches is zero, so an unset value reads Inches.
 */
namespace Panther.Core.Services
{
    public enum DisplayUnits
    {
        Inches,
        Millimeters
    }
}
