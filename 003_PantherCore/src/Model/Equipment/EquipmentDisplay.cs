namespace Panther.Core.Model.Equipment
{
    public class EquipmentDisplay
    {
    }
}
