/*
 * A plain list of WindowQuality items; it adds no members.
 */
namespace Panther.Core.Model.WindowProviders
{
    public class WindowQualityCollection : List<WindowQuality>
    {
    }
}
