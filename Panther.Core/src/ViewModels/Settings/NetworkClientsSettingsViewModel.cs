/*
 * Keeps a caller-supplied NetworkClientsSettings as the editable copy that every property on this
 * page reads and writes; most setters touch its nested FtpClientSettings and raise their own
 * change notice. Create must run before any property is read, because each getter dereferences the
 * copy. On save, the copy's top-level and FTP values are written into the live configuration, the
 * device gets a settings push and a system-settings save, and then the copy's changes are
 * accepted. On cancel, the live values are copied back over the copy.
 */
using MvvmCross.ViewModels;
using Panther.Core.Model;
using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace Panther.Core.ViewModels.Settings
{
    /// <summary>
    /// Edits a copy of the network client settings, including the nested FTP settings, until save.
    /// </summary>
    public class NetworkClientsSettingsViewModel : BaseSettingsPageViewModel
    {

        /// <summary>
        /// The given object becomes the copy itself, and accepting its changes here sets the
        /// baseline HasChanges compares against.
        /// </summary>
        public void Create(Model.NetworkClientsSettings item)
        {
            CopyNetworkClientsSettings = item;
            CopyNetworkClientsSettings.AcceptChanges();
        }

        public NetworkClientsSettings CopyNetworkClientsSettings { get; private set; }

        public override bool ShowSaveButton
        {
            get { return true; }
        }

        public override bool HasChanges
        {
            get { return CopyNetworkClientsSettings.HasChanges(); }
        }

        public override async Task OnSaveSettings()
        {
            if (HasChanges)
            {
                UpdateSettingsValues(CopyNetworkClientsSettings, ConfigurationService.Configuration.NetworkClientsSettings);
                // The nested FTP settings are copied on their own, so the top-level copy is taken
                // to leave them out.
                UpdateSettingsValues(CopyNetworkClientsSettings.FtpClientSettings, ConfigurationService.Configuration.NetworkClientsSettings.FtpClientSettings);
                await DeviceManagerService.DeviceContext.State.PushSettingsAsync();
                await DeviceManagerService.DeviceContext.State.SaveSystemSettingsAsync();
				// Reached only after both device calls finish; if either throws, the copy still
				// reports changes and HasChanges stays true.
				CopyNetworkClientsSettings.AcceptChanges();
			}
		}

        public override void OnCancelSettings()
		{
			// HasChanges covers only the top-level object, so a change made only to the FTP
			// settings may not be rolled back here.
			if(HasChanges)
			{
				UpdateSettingsValues(ConfigurationService.Configuration.NetworkClientsSettings, CopyNetworkClientsSettings);
                UpdateSettingsValues(ConfigurationService.Configuration.NetworkClientsSettings.FtpClientSettings, CopyNetworkClientsSettings.FtpClientSettings);
            }
		}

        public string FtpIpAddress
        {
            get { return CopyNetworkClientsSettings.FtpClientSettings.IPAddress; }

            set
            {
                var isValid = Regex.IsMatch(value, @"^(?:(?:\d|[1-9]\d|1\d\d|2[0-4]\d|25[0-5])\.){3}(?:\d|[1-9]\d|1\d\d|2[0-4]\d|25[0-5])$");
                if (isValid)
                {
                    RemoveError(nameof(FtpIpAddress));
                    // An invalid address is never stored; the copy keeps its last valid value and
                    // only the error is recorded.
                    CopyNetworkClientsSettings.FtpClientSettings.IPAddress = value;
                }
                else
                {
                    AddError($"IP Address ({value}) is not correctly formatted.", nameof(FtpIpAddress));
                }
                RaisePropertyChanged(() => FtpIpAddress);
                // Raised on every set, since adding or removing the FtpIpAddress error can change
                // whether saving is allowed.
                RaisePropertyChanged(() => CanExecuteSave);
            }
        }

        public string FtpUsername
        {
            get { return CopyNetworkClientsSettings.FtpClientSettings.User; }

            set
            {
                CopyNetworkClientsSettings.FtpClientSettings.User = value;
                RaisePropertyChanged(() => FtpUsername);
            }
        }

        public string FtpPassword
        {
            get { return CopyNetworkClientsSettings.FtpClientSettings.Password; }

            set
            {
                CopyNetworkClientsSettings.FtpClientSettings.Password = value;
                RaisePropertyChanged(() => FtpPassword);
            }
        }

        public int FtpPort
        {
            get { return CopyNetworkClientsSettings.FtpClientSettings.Port; }

            set
            {
                CopyNetworkClientsSettings.FtpClientSettings.Port = value;
                RaisePropertyChanged(() => FtpPort);
            }
        }

		public FtpUseTls FtpUseTls
		{
			get { return CopyNetworkClientsSettings.FtpClientSettings.Tls; }

			set
			{
				CopyNetworkClientsSettings.FtpClientSettings.Tls = value;
				RaisePropertyChanged(() => FtpUseTls);
			}
		}
	}
}
