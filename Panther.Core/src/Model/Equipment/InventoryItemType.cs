/*
 * Two inventory item kinds; Default is zero, so an unset value reads Default.
 */
namespace Panther.Core.Model.Equipment
{
    public enum InventoryItemType
    {
        Default,
        Custom
    }
}
