/*
 * A dialog that lets the user pick an equipment source to assign to one video input channel.
 * Create sets the channel, a title built from its full name and a two-button layout. Start wraps
 * the service's source inventory in a view-model collection, and disposal releases that
 * collection. Accept is enabled only once a source is selected, and assigns that source to the
 * channel. AddNewEquipmentAsync opens a details dialog for a new default-named source.
 */
using MvvmCross.Commands;
using Panther.Core.Model;
using Panther.Core.Model.Equipment;
using Panther.Core.MVVM;
using Panther.Core.Providers;
using Panther.Core.Resources;
using Panther.Core.ViewModels.Dialogs;
using System;
using System.Threading.Tasks;

namespace Panther.Core.ViewModels.Equipment
{
	public class EquipmentSourceSelectionDialogViewModel : MessageDialogViewModel
	{
		private ObservableViewModelCollection<EquipmentSourceViewModel, EquipmentSource> _sourcesInventory;
		private EquipmentSourceViewModel _selectedEquipmentSource;

		public ObservableViewModelCollection<EquipmentSourceViewModel, EquipmentSource> SourcesInventory
		{
			get => _sourcesInventory;
			set
			{
				_sourcesInventory = value;
				RaisePropertyChanged(nameof(SourcesInventory));
			}
		}

		public VideoInputConnector Channel { get; private set; }
		public EquipmentSourceViewModel SelectedEquipmentSource
		{
			get => _selectedEquipmentSource;
			set
			{
				_selectedEquipmentSource = value;
				// Raising every property, not just this one, lets bindings derived from the
				// selection, such as CanExecuteAffirmative, refresh too.
				RaiseAllPropertiesChanged();
			}
		}

		public void Create(VideoInputConnector channel)
		{
			Channel = channel;
			Title = $"Assign equipment to {Channel.FullName}";
			ButtonOptions = MessageDialogOptions.AffirmativeAndNegative;
		}

		#region Lifecycle
		public override void Start()
		{
			base.Start();
			// Each EquipmentSource in the service inventory gets its own EquipmentSourceViewModel
			// with Item set, made by the lambda below.
			SourcesInventory = new ObservableViewModelCollection<EquipmentSourceViewModel, EquipmentSource>(
				EquipmentManagerService.SourcesInventory,
				item =>
				{
					var vm = ObjectCreator.Create<EquipmentSourceViewModel>();
					vm.Item = item;
					return vm;
				}
			);
		}

		protected override void OnDisposeManaged()
		{
			base.OnDisposeManaged();
			// The wrapper is disposed before the reference is dropped; setting null also raises a
			// change notification.
			SourcesInventory.Dispose();
			SourcesInventory = null;
		}
		#endregion

		public override string AffirmativeButtonText => LocalStrings.Accept;

		public override bool CanExecuteAffirmative => SelectedEquipmentSource != null;
		
		protected override Task OnAffirmativeAsync()
		{
			// Accept is enabled only with a selection (CanExecuteAffirmative).
			EquipmentManagerService.AssignEquipmentSource(SelectedEquipmentSource.Item, Channel);
			return base.OnAffirmativeAsync();
		}
		
		[WCCommand("AddNewEquipment")]
		public async Task AddNewEquipmentAsync()
		{
			UsageReporting.ReportUsage("Equipment_ShowCreateNewSource", "");
			var vm = EquipmentManagerService.CreateDefaultEquipmentSource(LocalStrings.EquipmentSources_SourceName);
			try
			{
				// The using block disposes the details view model once the dialog closes.
				using (EquipmentSourceDetailsViewModel dvm = ObjectCreator.CreateAndStart<EquipmentSourceDetailsViewModel>(vm))
				{
					await InteractionService.ShowContentDialogAsync(dvm);
				}
			}
			catch
			{
			}
		}
	}
}
