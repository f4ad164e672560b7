/*
 * Wraps one Resolution in the resolutions list and carries out editing and deleting for it. The
 * list page supplies the resolution, the AutoSave flag and two callbacks through Create. Every
 * change ends by handing the resolution to UpdateActionAsync or DeleteActionAsync, which handle
 * saving. Deleting first asks for confirmation through ShowConfirmDelete.
 */
using MvvmCross.IoC;
using MvvmCross.Localization;
using Panther.Core.MVVM;
using Panther.Core.Model;
using Panther.Core.Providers;
using Panther.Core.Resources;
using Panther.Core.ViewModels.Dialogs;
using System;
using System.Threading.Tasks;

namespace Panther.Core.ViewModels
{
    public class ResolutionViewModel : BaseViewModel
    {
        private bool _showConfirmDelete;

        public Resolution Resolution { get; set; }
        public bool AutoSave { get; set; }
        public Func<Resolution, Task> UpdateActionAsync { get; private set; }
        public Func<Resolution, Task> DeleteActionAsync { get; private set; }

        /// <summary>
        /// The parameter names match the anonymous-object members the page passes when it creates
        /// this view model.
        /// </summary>
        public void Create(Resolution resolution, bool autoSave, Func<Resolution, Task> updateActionAsync, Func<Resolution, Task> deleteActionAsync)
        {
            Resolution = resolution;
            AutoSave = autoSave;
            UpdateActionAsync = updateActionAsync;
            DeleteActionAsync = deleteActionAsync;
        }

        public bool ShowConfirmDelete
        {
            get => _showConfirmDelete;
            set { _showConfirmDelete = value; RaisePropertyChanged(nameof(ShowConfirmDelete)); }
        }

        [WCCommand]
        public void ShowDeleteResolution()
        {
            UsageReporting.ReportUsage("ResolutionViewModel_ShowDeleteResolution", $"{Resolution.Number} {Resolution.Name}");
            // Only shows the confirmation; DeleteAsync does the work.
            ShowConfirmDelete = true;
        }
        [WCCommand("Delete")]
        public async Task DeleteAsync()
        {
            UsageReporting.ReportUsage("ResolutionViewModel_Delete", $"{Resolution.Number} {Resolution.Name}");
            ShowConfirmDelete = false;
            // Outputs and inputs that use this resolution are moved to their defaults before it is
            // wiped, so none is left pointing at an emptied slot. The slot keeps its Number and is
            // renamed before the page callback runs; for example, Number 5 becomes "Empty5".
            foreach (var output in Resolution.InUseByOutputs)
            {
                output.SetDefaultResolution();
            }
            foreach (var input in Resolution.InUseByInputs)
            {
                input.SetDefaultResolution(true);
            }
            Resolution.RevertToDefaults();
            Resolution.Name = $"Empty{Resolution.Number}";
            await DeleteActionAsync(Resolution);
        }

        [WCCommand("Edit")]
        public async void EditAsync()
        {
            try
            {
                UsageReporting.ReportUsage("ResolutionViewModel_AddNewOutput", "");
                using (var aervm = ObjectCreator.CreateAndStart<AddNewResolutionDialogViewModel>(new { allowSelect = false, connector = (VideoOutputConnector)null, resolutionToUpdate = Resolution, autoSave = AutoSave }))
                {
                    // The dialog is prefilled with the current size, and the frequency is set to
                    // the nearest value the dialog supports.
                    aervm.HorizontalPixels = Resolution.HActive;
                    aervm.VerticalLines = Resolution.VActive;
                    aervm.VerticalFrequency = aervm.FindNearestSupportedVerticalFrequency(Resolution.VFrequency);
                    var aervResponse = await InteractionService.ShowContentDialogAsync(aervm);
                    if (aervResponse == MessageDialogButtons.Affirmative)
                    {
                        // The dialog's Resolution, not this view model's, is passed to the page.
                        UpdateActionAsync(aervm.Resolution);
                    }
                }
            }
            catch { }
        }

        [WCCommand("EditAdvanced")]
        public async void EditAdvancedAsync()
        {
            UsageReporting.ReportUsage("ResolutionViewModel_EditAdvanced", $"{Resolution.Number} {Resolution.Name}");
            try
            {
                // Edits go to a copy with the same Number, so cancelling the dialog leaves
                // Resolution untouched. Only an affirmative answer copies the values back and
                // reports the update.
                Resolution copy = new Resolution();
                copy.Update(Resolution, Resolution.Number);
                var aervm = ObjectCreator.Create<AddEditResolutionDialogViewModel>(new { resolution = copy, editing = true, autoSave = AutoSave });
                var aervResponse = await InteractionService.ShowContentDialogAsync(aervm);
                if (aervResponse == MessageDialogButtons.Affirmative)
                {
                    Resolution.Update(copy);
                    await UpdateActionAsync(Resolution);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
