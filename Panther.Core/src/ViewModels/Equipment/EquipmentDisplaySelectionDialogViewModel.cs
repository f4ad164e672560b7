/*
 * Lets the user pick one display from the equipment inventory and assign it to a video output
 * channel. Create stores the channel and the title. Start wraps
 * EquipmentManagerService.DisplaysInventory in a collection that builds one
 * EquipmentDisplayViewModel per display, then preselects the display whose DeviceName equals the
 * channel's Equipment. Start reads Channel, so Create has to run first. Assign is enabled only
 * while a display is selected, and it passes that display, the channel and the display's
 * SelectedResolution to the manager.
 */
using Panther.Core.Model;
using Panther.Core.Model.Equipment;
using Panther.Core.MVVM;
using Panther.Core.Providers;
using Panther.Core.Resources;
using Panther.Core.ViewModels.Dialogs;
using System.Linq;
using System.Threading.Tasks;

namespace Panther.Core.ViewModels.Equipment
{
    public class EquipmentDisplaySelectionDialogViewModel : MessageDialogViewModel
    {
        private ObservableViewModelCollection<EquipmentDisplayViewModel, EquipmentDisplay> _displaysInventory;

        private EquipmentDisplayViewModel _selectedEquipmentDisplay;

        public ObservableViewModelCollection<EquipmentDisplayViewModel, EquipmentDisplay> DisplaysInventory
        {
            get => _displaysInventory;
            set
            {
                _displaysInventory = value;
                RaisePropertyChanged();
            }
        }

        public VideoOutputConnector Channel { get; private set; }

        public EquipmentDisplayViewModel SelectedEquipmentDisplay
        {
            get => _selectedEquipmentDisplay;
            set
            {
                _selectedEquipmentDisplay = value;

                // Raising every property also re-evaluates CanExecuteAffirmative, which depends on
                // the selection.
                RaiseAllPropertiesChanged();
            }
        }

        public void Create(VideoOutputConnector channel)
        {
            Channel = channel;
            Title = "Assign equipment to " + Channel.FullName;

            ButtonOptions = MessageDialogOptions.AffirmativeAndNegative;
        }

        public override void Start()
        {
            base.Start();

            DisplaysInventory = new ObservableViewModelCollection<EquipmentDisplayViewModel, EquipmentDisplay>(
                EquipmentManagerService.DisplaysInventory,
                item =>
                    {
                        var vm = ObjectCreator.Create<EquipmentDisplayViewModel>();
                        vm.Item = item;

                        return vm;
                    });

            // FirstOrDefault yields null when the channel's equipment matches no inventory name,
            // which leaves Assign disabled until the user picks one.
            SelectedEquipmentDisplay = DisplaysInventory.FirstOrDefault(d => d.Item.DeviceName.Equals(Channel.Equipment));
        }

        [WCCommand("AddNewEquipment")]
        public async Task AddNewEquipmentAsync()
        {
            UsageReporting.ReportUsage("Equipment_ShowCreateNewDisplay", "");

            // The new display is built with the localised default name and opened in the details
            // dialog, whose Save adds it to the equipment manager.
            var defaultSource = EquipmentManagerService.CreateDefaultEquipmentDisplay(LocalStrings.EquipmentDisplays_DisplayName);

            try
            {
                using var dvm = ObjectCreator.CreateAndStart<EquipmentDisplayDetailsViewModel>(defaultSource);

                await InteractionService.ShowContentDialogAsync(dvm);
            }
            catch
            {
            }
        }

        public override string AffirmativeButtonText => "Assign";

        public override bool CanExecuteAffirmative => SelectedEquipmentDisplay != null;

        protected override async Task OnAffirmativeAsync()
        {
            await EquipmentManagerService.AssignEquipmentDisplay(SelectedEquipmentDisplay.Item, Channel, SelectedEquipmentDisplay.Item.SelectedResolution);
        }

        protected override void OnDisposeManaged()
        {
            // The base cleanup runs first; then the wrapper collection is disposed and the
            // property is cleared, which also raises a change notification.
            base.OnDisposeManaged();

            DisplaysInventory.Dispose();
            DisplaysInventory = null;
        }
    }
}
