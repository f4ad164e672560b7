/*
 * Edits system settings and default security settings on working objects handed in through Create,
 * validating the device name and the default MPEG-TS IV as they are set. Saving copies the working
 * values into the live configuration, pushes and saves them on the device, then accepts the
 * changes. Cancelling copies the configuration back over whichever working object has changes.
 * Create must run before any other member, since every property reads the working objects. A
 * confirmed factory reset runs behind a progress dialog and records its outcome in
 * FactoryResetSucceeded, which has three states.
 */
using MvvmCross.ViewModels;
using Panther.Core.Model;
using Panther.Core.Providers;
using Panther.Core.ViewModels.Dialogs;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Text.RegularExpressions;

namespace Panther.Core.ViewModels.Settings
{
    public class GeneralSettingsViewModel : BaseSettingsPageViewModel
    {
        public void Create(SystemSettings item, SecurityDefaultsSettings securityDefaults)
        {
            CopySystemSettings = item;
            CopySecurityDefaultsSettings = securityDefaults;
            // Accepting here makes HasChanges start out false, so only later edits through the
            // properties mark the page as changed.
            CopySystemSettings.AcceptChanges();
            CopySecurityDefaultsSettings.AcceptChanges();
        }

        public SystemSettings CopySystemSettings { get; private set; }

		public SecurityDefaultsSettings CopySecurityDefaultsSettings { get; private set; }

		public override bool ShowSaveButton
        {
            get { return true; }
        }

        public override bool HasChanges
        {
            get { return CopySystemSettings.HasChanges() || CopySecurityDefaultsSettings.HasChanges(); }
        }

        public override async Task OnSaveSettings()
        {
            if (HasChanges)
            {
                // Here the working object comes first and the configuration second, the reverse of
                // the order in OnCancelSettings.
                UpdateSettingsValues(CopySystemSettings, ConfigurationService.Configuration.SystemSettings);
                UpdateSettingsValues(CopySecurityDefaultsSettings, ConfigurationService.Configuration.Security.DefaultSettings);
                await DeviceManagerService.DeviceContext.State.PushSettingsAsync();
                await DeviceManagerService.DeviceContext.State.SaveSystemSettingsAsync();
				// Changes are accepted only after both device calls complete, so if either one
				// throws, HasChanges stays true and the edits can be saved again.
				CopySystemSettings.AcceptChanges();
				CopySecurityDefaultsSettings.AcceptChanges();
			}
		}

        public override void OnCancelSettings()
		{
			if (CopySystemSettings.HasChanges())
			{
				UpdateSettingsValues(ConfigurationService.Configuration.SystemSettings, CopySystemSettings);
			}
			if (CopySecurityDefaultsSettings.HasChanges())
			{
				UpdateSettingsValues(ConfigurationService.Configuration.Security.DefaultSettings, CopySecurityDefaultsSettings);
			}
		}

        public string DeviceName
        {
            get { return CopySystemSettings.UnitDescription; }

            set
            {
                // The name is stored even when it is invalid, and the error only flags it. For
                // example, a 31-character name is kept but reported as too long. CanExecuteSave is
                // raised again so the save button can follow the errors.
                if (value.Length > 30)
                {
                    AddError(string.Format(Resources.LocalStrings.Error_InvalidDeviceNameLength, Resources.LocalStrings.Settings_General_DeviceName), nameof(DeviceName));
                }
                else if (value.Contains(@"""")) // Used double quote
                {
                    AddError(string.Format(Resources.LocalStrings.Error_InvalidDeviceNameValue, Resources.LocalStrings.Settings_General_DeviceName), nameof(DeviceName));
                }
                else
                {
                    RemoveError(nameof(DeviceName));
                }

                CopySystemSettings.UnitDescription = value;
                RaisePropertyChanged(() => DeviceName);
                RaisePropertyChanged(() => CanExecuteSave);
            }
        }

		public PresetEasing PresetEasing
		{
			get { return CopySystemSettings.PresetEasing; }

			set
			{
				CopySystemSettings.PresetEasing = value;
				RaisePropertyChanged(() => PresetEasing);
			}
		}

		public string DefaultMpegtsIV
		{
			get { return CopySecurityDefaultsSettings.MpegtsIV; }

			set
			{
				CopySecurityDefaultsSettings.MpegtsIV = value;
				// The pattern needs at least two hex pairs joined by colons. The next check
				// requires the match to cover the whole input, so "AB:CD:" (which matches only
				// "AB:CD") or text around valid pairs is rejected.
				var match = Regex.Match(CopySecurityDefaultsSettings.MpegtsIV, "([0-9A-Fa-f]{2}[:])+([0-9A-Fa-f]{2})");
				if (!match.Success)
				{
					AddError(string.Format(Resources.LocalStrings.Error_InvalidKeyFormat, nameof(DefaultMpegtsIV)), nameof(DefaultMpegtsIV));
				}
				else if (match.Value != CopySecurityDefaultsSettings.MpegtsIV)
				{
					AddError(string.Format(Resources.LocalStrings.Error_InvalidKeyFormat, nameof(DefaultMpegtsIV)), nameof(DefaultMpegtsIV));
				}
				else if (match.Success)
				{
					RemoveError(nameof(DefaultMpegtsIV));
					// 128 bits is 32 hex digits (128 / 4), so once the colons are stripped exactly
					// 16 pairs pass. For example, 15 pairs leave 30 digits and 17 pairs leave 34,
					// and both raise the error.
					int vlen = 128;//spec says 128;
					string IVInput = value.Replace(":", "");
					if (IVInput.Length > vlen / 4)
					{
						AddError("IV must be 128-bit", nameof(DefaultMpegtsIV));
					}
					else if (IVInput.Length < vlen / 4)
					{
						AddError("IV must be 128-bit", nameof(DefaultMpegtsIV));
					}
				}
				else
				{
					RemoveError(nameof(DefaultMpegtsIV));
				}

				RaisePropertyChanged(() => DefaultMpegtsIV);
				RaisePropertyChanged(() => CanExecuteSave);
			}
		}

		private bool? _factoryResetSucceeded = null;

		public bool? FactoryResetSucceeded
		{
			get { return _factoryResetSucceeded; }
			set
			{
				_factoryResetSucceeded = value;
				RaisePropertyChanged(() => FactoryResetSucceeded);
			}
		}


		[WCCommand("FactoryReset", nameof(CanExecuteFactoryReset))]
		public async Task FactoryReset()
		{
            UsageReporting.ReportUsage("Settings_FactoryReset");

            var frvm = ObjectCreator.CreateAndStart<FactoryResetDialogViewModel>();
            if (await InteractionService.ShowContentDialogAsync(frvm) == MessageDialogButtons.Affirmative)
            {
                try
                {
                    // The progress dialog is disposed when the using block ends, whether the reset
                    // succeeds or throws.
                    using (var progress = ObjectCreator.CreateAndStart<ProgressDialogViewModel>())
                    {
                        // messages
                        progress.Title = "Device Factory Resetting";
                        progress.Message = "Please wait...\n\nDevice: " + DeviceManagerService.DeviceContext.Device.Connection.Name + "\nUsername: " + DeviceManagerService.DeviceContext.Device.LoggedInUser;

                        // show dialog
                        InteractionService.ShowProgressDialog(progress);
                        FactoryResetSucceeded = null;

						await DeviceManagerService.DeviceContext.State.FactoryResetAsync(frvm.ShouldResetSettings, frvm.ShouldResetPresets, frvm.ShouldResetPlaylists, frvm.ShouldResetIPStreams, frvm.ShouldClearImages, frvm.ShouldClearEDIDs);

						// Determine if we should redirect
						if (frvm.ShouldResetSettings || frvm.ShouldResetPresets || frvm.ShouldResetPlaylists || frvm.ShouldResetIPStreams)
						{
							// Resetting any of settings, presets, playlists or IP streams loads a
							// blank configuration into the device state and returns to the home
							// page. Clearing only images or EDIDs stays on this page.
							await ConfigurationService.LoadBlankAsync();
							await DeviceManagerService.DeviceContext.State.LoadConfigurationAsync(ConfigurationService.Configuration);
							await NavigationService.Navigate<HomePageViewModel>();
						}
						FactoryResetSucceeded = true;
					}
				}
                catch
                {
                    // Any failure in the dialogs, the reset or the reload lands here. A declined
                    // confirmation never reaches the try block, so no finished report is sent for
                    // it.
                    FactoryResetSucceeded = false;
                }
                finally
                {
                    // FactoryResetSucceeded is always true or false by this point, so its text is
                    // sent with the report.
                    UsageReporting.ReportUsage("Settings_FactoryReset_Finished", FactoryResetSucceeded?.ToString());
				}
            }
		}

		public bool CanExecuteFactoryReset
		{
			get
			{
				return DeviceManagerService.DeviceContext.State.CanFactoryResetAsync;
			}
		}
    }
}
