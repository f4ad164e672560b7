/*
 * Two snap edges; ViewableArea is zero, so an unset value reads ViewableArea.
 */
namespace Panther.Core.Model
{
    public enum SnapEdgeType
    {
        ViewableArea,
        Bezel
    }
}
