/*
 * Names five preview-video categories, implicitly numbered 0 to 4 in declaration order.
 */
namespace Panther.Core.Model.Equipment
{
    public enum PreviewVideoType
    {
        Broadcast,
        HoW,
        LiveEvent,
        Medical,
        Sports
    }
}
