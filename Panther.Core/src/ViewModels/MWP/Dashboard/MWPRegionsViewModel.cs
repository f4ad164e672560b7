/*
 * Turns each configured region into a started MWPRegionViewModel through an
 * ObservableViewModelCollection built in Start. The collection is disposed and cleared when this
 * view model is disposed.
 */
using Panther.Core.MVVM;
using Panther.Core.Providers;
using Panther.Core.ViewModels.Dashboard;

namespace Panther.Core.ViewModels.MWP.Dashboard
{
    public class MWPRegionsViewModel : BaseViewModel
    {
        private ObservableViewModelCollection<MWPRegionViewModel, Model.Region> _regions;

        public ObservableViewModelCollection<MWPRegionViewModel, Model.Region> Regions { get { return _regions; } set { _regions = value; RaisePropertyChanged(nameof(Regions)); } }

        public override void Start()
        {
            // The configuration's region collection is passed directly, not copied.
            Regions = new ObservableViewModelCollection<MWPRegionViewModel, Model.Region>(ConfigurationService.Configuration.Regions,
                (m) => ObjectCreator.CreateAndStart<MWPRegionViewModel>(new { Region = m }));
        }

        protected override void OnDisposeManaged()
        {
            Regions.Dispose();
            Regions = null;
        }
    }
}
