/*
 * Wraps one equipment source for a list row, with commands to edit it and to delete it in two
 * steps. Edit hands the details dialog a clone of Item rather than Item itself. ToggleDelete only
 * shows the confirmation. Delete hides it, removes the source from the service and resets every
 * video input that named this device.
 */
using MvvmCross.Commands;
using Panther.Core.Model;
using Panther.Core.Model.Equipment;
using MvvmCross.Navigation;
using Panther.Core.ViewModels.Dialogs;
using System;
using MvvmCross.Plugin.Messenger;
using System.Linq;
using Panther.Core.Providers;
using System.Threading.Tasks;

namespace Panther.Core.ViewModels.Equipment
{
	public class EquipmentSourceViewModel : BaseViewModel
	{
		private EquipmentSource _item;
		private bool _showConfirmDelete;

		public EquipmentSource Item
		{
			get => _item;
			set
			{
				_item = value;
				RaisePropertyChanged(nameof(Item));
			}
		}

		#region Commands
		[WCCommand("Edit")]
		public async Task EditAsync()
		{
			UsageReporting.ReportUsage("Equipment_Source_ShowEdit", Item.DeviceName ?? "");
			Item.IsNewEquipment = false;
			using (EquipmentSourceDetailsViewModel dvm = ObjectCreator.CreateAndStart<EquipmentSourceDetailsViewModel>(Item.Clone()))
			{
				await InteractionService.ShowContentDialogAsync(dvm);
			}
		}

		public bool ShowConfirmDelete
		{
			get => _showConfirmDelete;
			set
			{
				_showConfirmDelete = value;
				RaisePropertyChanged(nameof(ShowConfirmDelete));
			}
		}

		[WCCommand("ToggleDelete")]
		public void ToggleDelete()
		{
			UsageReporting.ReportUsage("Equipment_Source_ToggleDelete", "");
			// Only shows the confirmation; nothing is removed until Delete runs.
			ShowConfirmDelete = true;
		}

		[WCCommand("Delete")]
		public void Delete()
		{
			UsageReporting.ReportUsage("Equipment_Source_Delete", Item.DeviceName ?? "");
			ShowConfirmDelete = false;
			EquipmentManagerService.RemoveSource(Item);
			RemoveEquipmentToConfigurationOutputs(Item);
		}

		private void RemoveEquipmentToConfigurationOutputs(EquipmentSource equipmentSource)
		{
			// Inputs are matched by exact string equality between their Equipment value and this
			// source's DeviceName.
			var deviceConfiguration = ConfigurationService.Configuration.AllVideoInputs.Where(i => i.Equipment == equipmentSource.DeviceName);

			foreach (VideoInputConnector configuration in deviceConfiguration)
			{
				// Each matching input is set to "Off" so it no longer names the removed device.
				configuration.Equipment = "Off";
			}
		}
		#endregion
	}
}
