/*
 * Exposes the front panel backlight and display settings from the configuration and saves them to
 * the device through the device state, with saving enabled only when that state allows it.
 */
using MvvmCross.ViewModels;
using Panther.Core.Model;

using System;
using System.Threading.Tasks;
using Panther.Core.Model.FrontPanels;

namespace Panther.Core.ViewModels.Settings
{
    public class FrontPanelSettingsViewModel : BaseSettingsPageViewModel
    {
		public VPFrontPanelBacklight Backlight { get; private set; }

		public VPFrontPanelDisplay Display { get; private set; }

		public override void Start()
		{
			base.Start();
			Backlight = ConfigurationService.Configuration.VPFrontPanel.Backlight;
			Display = ConfigurationService.Configuration.VPFrontPanel.Display;
		}

		[WCCommand("SaveFrontPanelSettings", nameof(CanSaveFrontPanelSettings))]
		public async Task SaveSaveFrontPanelSettingsAsync()
		{
			UsageReporting.ReportUsage("FrontPanelSettingsViewModel_SaveFrontPanelSettings");
			await DeviceManagerService.DeviceContext.State.SaveFrontPanelSettingsAsync();
		}

		public bool CanSaveFrontPanelSettings
		{
			get
			{
				return DeviceManagerService.DeviceContext.State.CanSaveFrontPanelSettingsAsync;
			}
		}

		public bool SupportsFrontPanelBrightness
		{
			get
			{
				// Every step is null-conditional, so a missing service, configuration or system
				// settings object reads as no brightness support.
				return ConfigurationService?.Configuration?.SystemSettings?.SupportsFrontPanelBrightness ?? false;
			}
		}

	}
}
