/*
 * Configures a three-canvas model. Its resolution list comes from an embedded resource plus custom
 * resolutions. On completion, each video input gets a fixed window numbered from its card slot and
 * input number. VWP2S17Mk2ConfigurationFactory inherits this behaviour.
 */
using Panther.Core.Model;
using Panther.Core.Resources;

namespace Panther.Core.Configurations
{
    public class VWP2S17ConfigurationFactory : BaseConfigurationFactory
    {
        #region Configuration

        protected override void OnConfigure()
        {
            Configuration.SystemSettings.ModelNumber = LocalStrings.VWP2S17_ModelID;
            Configuration.SystemSettings.ModelName = Configuration.Variant.Name;
            Configuration.SystemSettings.SoftwareName = Configuration.Variant.Name;
            Configuration.SystemSettings.SoftwareVersion = LocalStrings.VWP2S17_Software_Version;
            Configuration.SystemSettings.SoftwareDate = "Apr  1 2019 00:00:00";
            Configuration.SystemSettings.APIVersion = System.Version.Parse("5.0.0");

            Configuration.SystemSettings.MaxCanvases = 3;
            Configuration.SystemSettings.MaxLayouts = 3;
        }

        protected override void OnCreateResolutions()
        {
            // Embedded resolutions are created before the custom ones.
            CreateResolutionsFromEmbeddedResource("Resolutions Default Master2.xml");
            CreateCustomResolutions();
        }
        protected override void OnComplete()
        {
            AssignFixedWindowsBasedOnInputs();
        }

        #endregion

        #region Methods

        private void AssignFixedWindowsBasedOnInputs()
        {
            // Create a fixed window per input (unit will advertise this as the number of windows).
            Configuration.UpdateFixedWindows();

            var inputEnumerator = Configuration.AllVideoInputs.GetEnumerator();
            var windowEnumurator = Configuration.FixedWindows.GetEnumerator();

            // Inputs and fixed windows pair in order until either runs out. Each paired window is
            // bound to its input and takes that input's best window quality.
            while (inputEnumerator.MoveNext() && windowEnumurator.MoveNext())
            {
                var window = windowEnumurator.Current;
                // Window number is slot × 1000 + input number, e.g. slot 3 input 2 gives 3002.
                // Numbers stay distinct only while input numbers are below 1000.
                window.Number = inputEnumerator.Current.Card.Slot.Number * 1000 + inputEnumerator.Current.Number;
                window.Input = inputEnumerator.Current as WindowSourceVideoInputConnector;
                window.WDPQ = ((VideoInputConnector)window.Input).BestWindowQuality;
            }
        }
        #endregion
    }
}
