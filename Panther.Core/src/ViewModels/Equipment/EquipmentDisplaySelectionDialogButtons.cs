/*
 * The display selection dialog has a single result, Close.
 */
namespace Panther.Core.ViewModels.Equipment
{
    public enum EquipmentDisplaySelectionDialogButtons
    {
		Close,
    }
}
