/*
 * Creates and owns the embedded and S/PDIF output view models. Both are created and started in
 * Start, then disposed and cleared in OnDisposeManaged. Each assignment raises a change
 * notification so that bound views switch to the new child.
 */
using Panther.Core.Providers;

namespace Panther.Core.ViewModels.MWP.Dashboard
{
    public class MWPOutputsViewModel : BaseViewModel
    {
        private MWPEmbeddedOutputViewModel _embeddedOutputViewModel;
        private MWPSPDIFOutputViewModel _SPDIFOutput;

        public MWPEmbeddedOutputViewModel EmbeddedOutputViewModel { get => _embeddedOutputViewModel; set { _embeddedOutputViewModel = value; RaisePropertyChanged(nameof(EmbeddedOutputViewModel)); } }

        public MWPSPDIFOutputViewModel SPDIFOutputViewModel { get => _SPDIFOutput; set { _SPDIFOutput = value; RaisePropertyChanged(nameof(SPDIFOutputViewModel)); } }

        public override void Start()
        {
            EmbeddedOutputViewModel = ObjectCreator.CreateAndStart<MWPEmbeddedOutputViewModel>();
            SPDIFOutputViewModel = ObjectCreator.CreateAndStart<MWPSPDIFOutputViewModel>();

        }

        protected override void OnDisposeManaged()
        {
            // Each child is disposed before its property is cleared, so the child can release its
            // own output references and handlers.
            EmbeddedOutputViewModel.Dispose();
            EmbeddedOutputViewModel = null;

            SPDIFOutputViewModel.Dispose();
            SPDIFOutputViewModel = null;
        }
    }
}
