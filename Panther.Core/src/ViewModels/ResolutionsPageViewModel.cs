/*
 * Runs the resolutions page. It lists the device configuration's resolutions that have a pixel
 * clock above zero, wraps each in a ResolutionViewModel and adds new ones through dialogs.
 * Resolutions is the source collection, and ResolutionViewModels is built from it with a factory;
 * changes to the rows trigger Refresh. The callbacks given to each row send edits and deletions
 * back here, where SendToTheDevice writes them to the device only when AutoSave is set.
 */
using MvvmCross.IoC;
using Panther.Core.MVVM;
using Panther.Core.Model;
using Panther.Core.Providers;
using Panther.Core.Resources;
using Panther.Core.Services;
using Panther.Core.ViewModels.Dialogs;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace Panther.Core.ViewModels
{
    public class ResolutionsPageViewModel : BasePageViewModel
    {
        private ResolutionViewModel _selectedItem;

        [MvxInject] public IResolutionManagerProvider ResolutionManager { get; set; }

        public bool IsShowAllResolutions { get; set; }
        public bool AutoSave { get; set; }

        /// <summary>
        /// A custom slot counts as used when its pixel clock is above zero. MaxCustomResolutions
        /// counts all custom slots, used or not, so with 8 slots and 3 used, CanAddNew is true.
        /// </summary>
        public int NumberOfCustomResolutions => ConfigurationService.Configuration.Resources.Resolutions.Where(r => r.IsCustom && r.PixelClock > 0.0).Count();
        public int MaxCustomResolutions => ConfigurationService.Configuration.Resources.Resolutions.Where(r => r.IsCustom).Count();
        /// <summary>
        /// CanCopyToClipboard depends on the selection, so it is raised with it to refresh the
        /// command's enabled state.
        /// </summary>
        public ResolutionViewModel SelectedItem { get => _selectedItem; set { _selectedItem = value; RaisePropertyChanged(nameof(SelectedItem));
                RaisePropertyChanged(nameof(CanCopyToClipboard));
            } }

    public ObservableCollection<Resolution> Resolutions { get; set; }
        public ObservableViewModelCollection<ResolutionViewModel, Resolution> ResolutionViewModels
        {
            get => _resolutionViewModels;
            set { _resolutionViewModels = value; RaisePropertyChanged(nameof(ResolutionViewModels)); }
        }
        private ObservableViewModelCollection<ResolutionViewModel, Resolution> _resolutionViewModels;

        public async Task UpdateActionAsync(Resolution resolution)
        {
            SendToTheDevice(resolution);
        }

        public async Task DeleteActionAsync(Resolution resolution)
        {
            // The resolution is taken out of the source list before it is sent, so the page stops
            // showing it.
            Resolutions.Remove(resolution);
            SendToTheDevice(resolution);
        }

        private async Task SendToTheDevice(Resolution resolution)
        {
            // Puts the single resolution and then saves resources, in that order; without AutoSave
            // nothing is sent.
            if (AutoSave)
            {
                await DeviceManagerService.DeviceContext.State.PutObject(resolution, true);
                await DeviceManagerService.DeviceContext.State.SaveResourcesAsync();
            }
        }


        public override void Start()
        {
            base.Start();
            // Only resolutions with a pixel clock above zero are listed, so empty slots stay
            // hidden.
            Resolutions = new ObservableCollection<Resolution>(
                ConfigurationService.Configuration.Resources.Resolutions.Where(r => r.PixelClock > 0.0));
            // The factory reads AutoSave each time it creates a row and passes the page's two
            // actions as the row's callbacks, under member names that match
            // ResolutionViewModel.Create.
            ResolutionViewModels = new ObservableViewModelCollection<ResolutionViewModel, Resolution>(Resolutions, 
                r => ObjectCreator.Create<ResolutionViewModel>(new { resolution = r, autoSave = AutoSave, updateActionAsync = (Func<Resolution, Task>)UpdateActionAsync, deleteActionAsync = (Func<Resolution, Task>)DeleteActionAsync }) );
            ResolutionViewModels.CollectionChanged += ResolutionViewModels_CollectionChanged;
        }

    protected override void OnDisposeManaged()
    {
      base.OnDisposeManaged();
      // The handler is detached before the clear, so clearing does not run Refresh on a page that
      // is being torn down.
      ResolutionViewModels.CollectionChanged -= ResolutionViewModels_CollectionChanged;
      ResolutionViewModels.Clear();
      ResolutionViewModels = null;
    }

    private void ResolutionViewModels_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            Refresh();
        }

        public void Refresh()
        {
            // Recomputes whether adding is allowed and the used-slot count after the rows change.
            RaisePropertyChanged(nameof(CanAddNew));
            RaisePropertyChanged(nameof(NumberOfCustomResolutions));
            RaisePropertyChanged(nameof(ResolutionViewModels));
        }

        public bool CanAddNew => NumberOfCustomResolutions < MaxCustomResolutions;
        public bool SupportsCustomOutputResolutions => ResolutionManager.SupportsCustomOutputResolutions;
        /// <summary>
        /// Gives "Add input or output resolution (advanced)" when custom output resolutions are
        /// supported, otherwise "Add input resolution (advanced)".
        /// </summary>
        public string AddAdvancedText => "Add input " + (SupportsCustomOutputResolutions ? "or output " : "") + "resolution (advanced)";

        [WCCommand("AddAdvanced", nameof(CanAddNew))]
        public async Task AddAdvancedAsync()
        {
            try
            {
                UsageReporting.ReportUsage("ResolutionsPageViewModel_AddAdvanced", "");
                // Picks the first custom slot whose pixel clock is below 0.01 and treats it as
                // free. The dialog edits a copy that carries the slot's Number. On an affirmative
                // answer the values go into the slot, the slot is added to the list, its new row
                // is selected by Number and the update is sent.
                var cr = ConfigurationService.Configuration.Resources.Resolutions.FirstOrDefault(r => r.IsCustom && r.PixelClock < 0.01);
                Resolution copy = new Resolution();
                copy.Update(cr, cr.Number);
                if (cr != null)
                {
                    using (var aervm = ObjectCreator.CreateAndStart<AddEditResolutionDialogViewModel>(new { resolution = copy, editing = false, autoSave = AutoSave }))
                    {
                            var aervResponse = await InteractionService.ShowContentDialogAsync(aervm);
                            if (aervResponse == MessageDialogButtons.Affirmative)
                        {
                            cr.Update(copy);
                            Resolutions.Add(cr);
                            SelectedItem = ResolutionViewModels.First(rvm => rvm.Resolution.Number == cr.Number);
                            await UpdateActionAsync(cr);
                        }
                    }
                }
            }
            catch { }
        }

        [WCCommand("AddNewOutput", nameof(CanAddNew))]
        public async Task AddNewOutputAsync()
        {
            try
            {
                UsageReporting.ReportUsage("ResolutionsPageViewModel_AddNewOutput", "");
                // A null resolutionToUpdate asks the dialog for a new resolution. After an
                // affirmative answer, the dialog's Resolution is listed, selected by Number and
                // sent.
                using (var aervm = ObjectCreator.CreateAndStart<AddNewResolutionDialogViewModel>(new { allowSelect = false, connector = (VideoOutputConnector)null, resolutionToUpdate = (Resolution)null, autoSave = AutoSave }))
                {
                    var aervResponse = await InteractionService.ShowContentDialogAsync(aervm);
                    if (aervResponse == MessageDialogButtons.Affirmative)
                    {
                        Resolutions.Add(aervm.Resolution);
                        SelectedItem = ResolutionViewModels.First(rvm => rvm.Resolution.Number == aervm.Resolution.Number);
                        UpdateActionAsync(aervm.Resolution);
                    }
                }
            }
            catch { }
        }

        public bool CanCopyToClipboard => SelectedItem != null;

        [WCCommand(nameof(CopyToClipboard), nameof(CanCopyToClipboard))]
        public void CopyToClipboard()
        {
            UsageReporting.ReportUsage("ResolutionsPageViewModel_CopyToClipboard", "");
            // Formats the selected row's resolution details as text; the command is enabled only
            // while a row is selected.
            ClipboardService.SetText(DetailedResolutionInfo.FromResolution(SelectedItem.Resolution).ToString());
        }
    }
}
