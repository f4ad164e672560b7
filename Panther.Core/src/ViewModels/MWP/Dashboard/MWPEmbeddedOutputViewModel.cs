/*
 * Exposes the first configured video output and offers commands to open its settings or to rotate
 * it by a quarter turn. The output is looked up once in Start and cleared on dispose.
 */
using Panther.Core.ViewModels.Dashboard;
using System.Linq;


namespace Panther.Core.ViewModels.MWP.Dashboard
{
    public class MWPEmbeddedOutputViewModel : BaseViewModel
    {
        private Model.VideoOutputConnector _output;

        public Model.VideoOutputConnector Output { get { return _output; } set { _output = value; RaisePropertyChanged(nameof(Output)); } }

        public override void Start()
        {
            // Output is null when no video output is configured.
            Output = ConfigurationService.Configuration.AllVideoOutputs.FirstOrDefault();
        }

        protected override void OnDisposeManaged()
        {
            Output = null;
        }

        [WCCommand]
        public void ShowOutputSettings()
        {
            UsageReporting.ReportUsage("MWP_Dashboard_Output_ShowSettings", $"{Output?.FullName}");
            Messenger.Publish(new RequestShowSettingsMessage(this, Output, true));
        }

        [WCCommand]
        public void RotateDisplay()
        {
            UsageReporting.ReportUsage("MWP_Dashboard_Output_RotateDisplay", $"{Output?.FullName}");
            // Usage is reported even when there is no output to rotate.
            if (Output == null)
                return;
            // Steps through 0, 90, 180 and 270 degrees; for example, 270 + 90 = 360, and 360 % 360
            // wraps back to 0.
            Output.RotateOutDeg = (Output.RotateOutDeg + 90) % 360; ;
        }
    }
}
