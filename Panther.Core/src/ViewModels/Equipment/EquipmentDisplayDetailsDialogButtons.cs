/*
 * Display details dialog results: save or cancel, save being zero.
 */
namespace Panther.Core.ViewModels.Equipment
{
    public enum EquipmentDisplayDetailsDialogButtons
    {
		Save,
		Cancel,
    }
}
