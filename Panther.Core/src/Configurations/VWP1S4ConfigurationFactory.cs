/*
 * Configures a two-canvas model with an eight-button front panel. OnConfigure fills the system
 * settings, OnCreateFrontPanel adds buttons 1 to 8, and OnComplete maps video inputs onto those
 * buttons in order.
 */
using Panther.Core.Resources;

namespace Panther.Core.Configurations
{
    public class VWP1S4ConfigurationFactory : BaseConfigurationFactory
    {
        #region Configuration

        protected override void OnConfigure()
        {
            Configuration.SystemSettings.ModelNumber = LocalStrings.VWP1S4_ModelID;
            Configuration.SystemSettings.ModelName = Configuration.Variant.Name;
            Configuration.SystemSettings.SoftwareName = Configuration.Variant.Name;
            Configuration.SystemSettings.SoftwareVersion = LocalStrings.VWP1S4_Software_Version;
            Configuration.SystemSettings.SoftwareDate = "Jul 11 2019 10:29:39";
            Configuration.SystemSettings.APIVersion = System.Version.Parse("4.10.15110");

            Configuration.SystemSettings.MaxCanvases = 2;
            Configuration.SystemSettings.MaxLayouts = 2;
        }

        protected override void OnCreateFrontPanel()
        {
            Configuration.FrontPanel = Configuration.ModelBuilder.Create<Model.FrontPanels.FrontPanel>(new { Configuration });

            // Buttons are numbered 1 to 8, and each button's preset and window equal its own
            // number, so button 3 maps preset 3 and window 3.
            for (int i = 1, total = 8; i <= total; i++)
            {
                var button = Configuration.ModelBuilder.Create<Model.FrontPanels.FrontPanelButton>(new { Configuration });
                button.Number = i;
                button.Preset = i;
                button.Window = i;

                Configuration.FrontPanel.Buttons.Add(button);
            }
        }

        protected override void OnComplete()
        {
            AssignDefaultInputsForFrontPanelButtonMapping();
        }

        #endregion

        #region Methods

        private void AssignDefaultInputsForFrontPanelButtonMapping()
        {
            var inputEnumerator = Configuration.AllVideoInputs.GetEnumerator();
            var buttonsEnumurator = Configuration.FrontPanel.Buttons.GetEnumerator();

            // Pairing stops at whichever runs out first: with 5 inputs, buttons 6 to 8 keep no
            // input, and with 10 inputs the last two inputs are not mapped.
            while (inputEnumerator.MoveNext() && buttonsEnumurator.MoveNext())
            {
                buttonsEnumurator.Current.Input = inputEnumerator.Current;
            }
        }

        #endregion
    }
}
