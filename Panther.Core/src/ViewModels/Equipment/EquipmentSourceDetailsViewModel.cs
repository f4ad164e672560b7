/*
 * Backs the dialog that adds or edits an equipment source. Create must run first: it attaches the
 * model, records an existing source's current name as its previous name, and hooks the model's
 * error changes, which decide whether Save is enabled. Save passes the model to
 * EquipmentManagerService.AddSource; cancel only reports usage. Both resolution commands re-raise
 * Resolutions afterwards, because that list is rebuilt from configuration on each read.
 */
using MvvmCross;
using Panther.Core.Model;
using Panther.Core.Model.Equipment;
using Panther.Core.Providers;
using Panther.Core.Resources;
using Panther.Core.Services;
using Panther.Core.ViewModels.Dialogs;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;

namespace Panther.Core.ViewModels.Equipment
{
    public class EquipmentSourceDetailsViewModel : MessageDialogViewModel
    {
        public List<Resolution> Resolutions
        {
            get
            {
                // Unlike the display dialog, sources are offered every resolution with no
                // availability or pixel clock filter.
                return ConfigurationService.Configuration.Resources.Resolutions.ToList();
            }
        }

        public EquipmentSource Item { get; set; }

        /// <summary>
        /// Must be called before the dialog is bound, since CanExecuteAffirmative and every command
        /// read Item and would fail while it is null.
        /// </summary>
        public void Create(EquipmentSource source)
        {
            Title = LocalStrings.SourceConfiguration;
            ButtonOptions = MessageDialogOptions.AffirmativeAndNegative;

            Item = source;

            // Only new display has the PreviousEquipment same as the EquipmentName
            // Edit display will have a PreviousEquipmentName.
            if (!source.IsNewEquipment)
                Item.PreviousEquipmentName = source.DeviceName;

            // Only error changes are watched; unlike the display dialog there are no colour rules,
            // so the source's PropertyChanged is not hooked.
            Item.ErrorsChanged += SyncErrors;
        }

        private void SyncErrors(object s, DataErrorsChangedEventArgs e)
        {
            RaisePropertyChanged(nameof(CanExecuteAffirmative));
        }

        protected override void OnDisposeManaged()
        {
            // Removes the one hook Create added, while Item is still set; without it the model
            // would keep calling into this disposed dialog.
            Item.ErrorsChanged -= SyncErrors;

            base.OnDisposeManaged();
        }

        public override string AffirmativeButtonText => LocalStrings.Save;

        /// <summary>
        /// Reads the errors on the source model, which SyncErrors keeps current.
        /// </summary>
        public override bool CanExecuteAffirmative => !Item.HasErrors;

        protected override Task OnAffirmativeAsync()
        {
            UsageReporting.ReportUsage("Equipment_Source_Save", Item.DeviceName ?? "");
            // The same call serves both add and edit; the model carries the PreviousEquipmentName
            // set in Create.
            EquipmentManagerService.AddSource(Item);

            return base.OnAffirmativeAsync();
        }

        protected override Task OnNegativeAsync()
        {
            UsageReporting.ReportUsage("Equipment_Source_Cancel", Item.DeviceName ?? "");
            return base.OnNegativeAsync();
        }

        [WCCommand]
        public async Task ShowAddNewResolution()
        {
            try
            {
                UsageReporting.ReportUsage("Equipment_Source_ShowAddNewResolution", Item.DeviceName ?? "");

                // Create a dialog VM
                using var dvm = ObjectCreator.CreateAndStart<AddNewResolutionDialogViewModel>(true, (VideoOutputConnector)null, (Resolution)null, false);

                // Any result other than Negative is taken as accepted, and the new resolution is
                // then selected.
                var result = await InteractionService.ShowContentDialogAsync(dvm);

                // unless declined, refresh the list and select the new resolution
                if (result != MessageDialogButtons.Negative)
                {
                    // Raised before the selection so the rebuilt list already holds the new
                    // resolution when SelectedResolution changes.
                    RaisePropertyChanged(nameof(Resolutions));

                    Item.SelectedResolution = dvm.Resolution;
                    UsageReporting.ReportUsage("Equipment_Source_ShowAddNewResolution_Set", $"{Item.DeviceName} {dvm.Resolution}");
                }
            }
            catch
            {
            }
        }

        [WCCommand]
        public async Task ShowResolutionEditor()
        {
            try
            {
                UsageReporting.ReportUsage("Equipment_Source_ShowResolutionEditor", Item.DeviceName ?? "");
                // Waits for the editor to close, then re-reads Resolutions so the list matches
                // what the editor left in configuration.
                await Mvx.IoCProvider.Resolve<IResolutionManagerProvider>().ShowAdvancedResolutionEditor();

                RaisePropertyChanged(nameof(Resolutions));
            }
            catch
            {
            }
        }
    }
}
