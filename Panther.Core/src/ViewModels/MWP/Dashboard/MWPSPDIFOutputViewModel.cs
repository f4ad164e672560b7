/*
 * Binds the S/PDIF audio output to a choice of which input it follows. Start picks the first
 * S/PDIF output, numbers every input from 1 in a list of view models, and listens to the output's
 * property changes. SelectedInputConnectorViewModel maps the output's AudioFollowWindow number to
 * the matching list entry and back. Dispose detaches the handler before dropping the output.
 */
using System.Linq;
using Panther.Core.Model;
using Panther.Core.MVVM;
using System.Collections.ObjectModel;
using Panther.Core.Providers;
using Panther.Core.ViewModels.Dashboard;

namespace Panther.Core.ViewModels.MWP.Dashboard
{
    public class MWPSPDIFOutputViewModel : BaseViewModel
    {
        private SPDIFOutputConnector _output;


        public ObservableViewModelCollection<MWPInputConnectorViewModel, InputConnector> InputViewModels { get; private set; }

        public SPDIFOutputConnector Output { get { return _output; } set { _output = value; RaisePropertyChanged(nameof(Output)); } }

        public MWPInputConnectorViewModel SelectedInputConnectorViewModel
        {
            // For example, AudioFollowWindow 3 selects the third input's view model; when nothing
            // matches, the result is null.
            get => InputViewModels.FirstOrDefault(a => a.Number == Output.AudioFollowWindow);
            set
            {
                // A null selection leaves the output unchanged.
                if (value == null)
                    return;

                if (Output != null)
                {
                    Output.AudioFollowWindow = value.Number;
                }

                RaisePropertyChanged(nameof(SelectedInputConnectorViewModel));
            }
        }

        public override void Start()
        {
            // First throws when the configuration holds no S/PDIF output.
            Output = ConfigurationService.Configuration.AllAudioOutputs.OfType<SPDIFOutputConnector>().First();

            ObservableCollection<InputConnector> inputs = new ObservableCollection<InputConnector>(ConfigurationService.Configuration.AllInputs);

            // The lambda captures this counter and increments it on each call, so inputs are
            // numbered 1, 2, 3 in the order the generator runs.
            int inputNumber = 1;
            InputViewModels = new ObservableViewModelCollection<MWPInputConnectorViewModel, InputConnector>(inputs,
                (i) => ObjectCreator.CreateAndStart<MWPInputConnectorViewModel>(new { Input = i, Number = inputNumber++ }));

            Output.PropertyChanged += Output_PropertyChanged;

        }

        private void Output_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Keeps the selection in step when AudioFollowWindow changes on the output itself.
            if (sender == Output && e.PropertyName == nameof(Output.AudioFollowWindow))
            {
                SelectedInputConnectorViewModel = InputViewModels.FirstOrDefault(a => a.Number == Output.AudioFollowWindow);
            }
        }

        protected override void OnDisposeManaged()
        {
            Output.PropertyChanged -= Output_PropertyChanged;
            Output = null;

            InputViewModels.Dispose();
            InputViewModels = null;
        }


        [WCCommand]
        public void ShowOutputSettings()
        {
            UsageReporting.ReportUsage("MWP_Dashboard_Output_ShowSettings", $"{Output?.FullName}");
            Messenger.Publish(new RequestShowSettingsMessage(this, Output, true));
        }
    }
}
