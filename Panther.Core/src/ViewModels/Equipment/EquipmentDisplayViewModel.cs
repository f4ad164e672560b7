/*
 * Wraps one EquipmentDisplay as an inventory row with edit and two-step delete commands. Edit
 * opens the details dialog on a clone of the item. ToggleDelete shows the delete confirmation.
 * Delete hides it, removes the display from the equipment manager and sets every configured video
 * output that referenced the display's name to "Off".
 */
using Panther.Core.Model.Equipment;
using Panther.Core.Providers;
using System.Linq;
using System.Threading.Tasks;

namespace Panther.Core.ViewModels.Equipment
{
    public class EquipmentDisplayViewModel : BaseViewModel
    {
        private EquipmentDisplay _item;
        private bool _showConfirmDelete;

        public EquipmentDisplay Item
        {
            get => _item;
            set
            {
                _item = value;
                RaisePropertyChanged();
            }
        }

        [WCCommand("Edit")]
        public async Task EditAsync()
        {
            UsageReporting.ReportUsage("Equipment_Display_ShowEdit", Item.DeviceName ?? "");

            // Set on the item before cloning so the clone is treated as existing equipment, and
            // the details dialog then records its PreviousEquipmentName.
            Item.IsNewEquipment = false;

            using var dvm = ObjectCreator.CreateAndStart<EquipmentDisplayDetailsViewModel>(Item.Clone());

            await InteractionService.ShowContentDialogAsync(dvm);
        }

        public bool ShowConfirmDelete
        {
            get => _showConfirmDelete;
            set
            {
                _showConfirmDelete = value;
                RaisePropertyChanged();
            }
        }

        [WCCommand]
        public void ToggleDelete()
        {
            UsageReporting.ReportUsage("Equipment_Display_ToggleDelete", "");

            ShowConfirmDelete = true;
        }

        [WCCommand]
        public void Delete() 
        {
            UsageReporting.ReportUsage("Equipment_Display_Delete", Item.DeviceName ?? "");

            ShowConfirmDelete = false;

            EquipmentManagerService.RemoveDisplay(Item);

            RemoveEquipmentToConfigurationOutputs(Item);
        }

        /// <summary>
        /// This allows the UI to remove the Channel from the XmlConfiguration Video Outputs 
        /// </summary>
        /// <param name="equipmentDisplay"></param>
        private void RemoveEquipmentToConfigurationOutputs(EquipmentDisplay equipmentDisplay)
        {
            // Outputs refer to a display by DeviceName, so matching is by name string.
            foreach (var source in ConfigurationService.Configuration.AllVideoOutputs.Where(o => o.Equipment == equipmentDisplay.DeviceName))
            {
                source.Equipment = "Off";
            }
        }
    }
}
