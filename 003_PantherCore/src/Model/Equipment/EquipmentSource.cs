namespace Panther.Core.Model.Equipment
{
    public class EquipmentSource
    {
    }
}
