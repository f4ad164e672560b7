/*
 * Loads the VWP2 front panel's backlight and display settings objects from the current
 * configuration when the page starts. Its save command asks the device state to store the
 * front-panel settings.
 */
using Panther.Core.Model.FrontPanels;

using System;
using System.Threading.Tasks;

namespace Panther.Core.ViewModels.Settings
{
    public class VWP2FrontPanelSettingsViewModel : BaseSettingsPageViewModel
    {
        public VWP2FrontPanelBacklight? Backlight
        {
            get;
            private set;
        }

        public VWP2FrontPanelDisplay? Display
        {
            get;
            private set;
        }

        public override void Start()
        {
            base.Start();

            // The view model keeps references to the configuration's own objects, not copies.
            // Start must run before either property is read, or both stay null.
            Backlight = ConfigurationService.Configuration.VWP2FrontPanel.Backlight;
            Display = ConfigurationService.Configuration.VWP2FrontPanel.Display;
        }

        [WCCommand("SaveFrontPanelSettings", "CanSaveFrontPanelSettings")]
        public async Task SaveSaveFrontPanelSettingsAsync()
        {
            UsageReporting.ReportUsage("VWP2FrontPanelSettingsViewModel_SaveFrontPanelSettings", "");

            await DeviceManagerService.DeviceContext.State.SaveVWP2FrontPanelSettingsAsync();
        }
    }
}
