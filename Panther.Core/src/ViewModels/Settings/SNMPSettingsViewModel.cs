/*
 * Wraps the SNMPSettings object handed to Create and exposes each field as a bindable property
 * that writes straight into it, recording validation errors per property name. Create must run
 * before any property is read, since every getter dereferences SNMPSettings. DownloadMIB asks for
 * a local folder, fetches the MIB file from the device through the FTP client service while a
 * progress dialog is shown, and reports the outcome through Message and DownloadSucceed.
 * HasChanges compares the wrapped object against the baseline set in Create.
 */
using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using MvvmCross;
using Panther.Core.Devices;
using Panther.Core.Model;
using Panther.Core.Providers;
using Panther.Core.Services;
using Panther.Core.ViewModels.Dialogs;
using FluentFTP;
using FluentFTP.Exceptions;

namespace Panther.Core.ViewModels.Settings
{
    /// <summary>
    /// Edits a copy of the SNMP settings and downloads the device MIB file over FTP.
    /// </summary>
    public class SNMPSettingsViewModel : BaseSettingsPageViewModel
    {
        /// <summary>
        /// The file name and the remote directory are passed together to the FTP service; the file
        /// name also appears in every result message.
        /// </summary>
        private readonly string pelbetoMiBFileName = "pelbeTo.mib";
        private readonly string pelbetoMiBDirectory = "/snmp";
        /// <summary>
        /// Three states: null while no result is known, true for a completed download, false for a
        /// reported failure.
        /// </summary>
        private bool? _downloadSucceed;
        /// <summary>
        /// Backing field for Message, which carries success text as well as failure text.
        /// </summary>
        public string _errorMessage;

        public void Create(SNMPSettings item)
        {
            SNMPSettings = item;
            // AcceptChanges marks the given values as the baseline, so HasChanges reports only
            // edits made on this page.
            SNMPSettings.AcceptChanges();
        }

        protected override void OnNavigatingTo()
        {
            base.OnNavigatingTo();
            // Reset on every navigation so a result from an earlier visit is not shown when the
            // page reopens.
            DownloadSucceed = null;
        }

        public SNMPSettings SNMPSettings { get; private set; }

        public bool Enabled
        {
            // Any value other than SNMP_Enabled.On reads as false.
            get { return SNMPSettings.Enabled == SNMP_Enabled.On; }
            set
            {
                SNMPSettings.Enabled = (value ? SNMP_Enabled.On : SNMP_Enabled.Off);
                RaisePropertyChanged(nameof(Enabled));
            }
        }

        public string Community
        {
            get { return SNMPSettings.Community; }
            set
            {
                SNMPSettings.Community = value;
                // Throws on a null value. A length of exactly 32 is rejected as well, so at most
                // 31 characters pass.
                if (value.Contains(" ") || value.Length > 32)
                {
                    AddError("Community cannot contain space and must be less than 32 characters.", nameof(Community));
                }
                else
                {
                    RemoveError(nameof(Community));
                }
                RaisePropertyChanged(nameof(Community));
            }
        }

        public string Subnet
        {
            get { return SNMPSettings.Subnet; }
            set
            {
                SNMPSettings.Subnet = value;
                if (string.IsNullOrEmpty(value) || Regex.IsMatch(value, @"^(?:(?:\d|[1-9]\d|1\d\d|2[0-4]\d|25[0-5])\.){3}(?:\d|[1-9]\d|1\d\d|2[0-4]\d|25[0-5])\/(?:\d|[1-2][0-9]|3[0-2])$"))
                {
                    RemoveError(nameof(Subnet));
                }
                else
                {
                    // The invalid value is still stored in SNMPSettings; the error only blocks
                    // saving through HasErrors.
                    AddError("Subnet (" + value + ") is not correctly formatted.", nameof(Subnet));
                }
                RaisePropertyChanged(nameof(Subnet));
            }
        }

        public string ManagerIPAddress
        {
            get { return SNMPSettings.ManagerIPAddress; }
            set
            {
                SNMPSettings.ManagerIPAddress = value;
                if (string.IsNullOrEmpty(value) || Regex.IsMatch(value, @"^(?:(?:\d|[1-9]\d|1\d\d|2[0-4]\d|25[0-5])\.){3}(?:\d|[1-9]\d|1\d\d|2[0-4]\d|25[0-5])$"))
                {
                    RemoveError(nameof(ManagerIPAddress));
                }
                else
                {
                    AddError("IP Address (" + value + ") is not correctly formatted.", nameof(ManagerIPAddress));
                }
                RaisePropertyChanged(nameof(ManagerIPAddress));
            }
        }

        public int ManagerPort
        {
            get { return SNMPSettings.ManagerPort; }
            set
            {
                // Ports are stored with no range check and add no validation error.
                SNMPSettings.ManagerPort = value;
                RaisePropertyChanged(nameof(ManagerPort));
            }
        }

        public int AgentPort
        {
            get { return SNMPSettings.AgentPort; }
            set
            {
                SNMPSettings.AgentPort = value;
                RaisePropertyChanged(nameof(AgentPort));
            }
        }

        public string SysContact
        {
            get { return SNMPSettings.SysContact; }
            set
            {
                SNMPSettings.SysContact = value;
                // Throws on null; up to 255 characters pass, in spite of the message wording.
                if (value.Length > 255)
                {
                    AddError("Contact must be less than 255 characters.", nameof(SysContact));
                }
                else
                {
                    RemoveError(nameof(SysContact));
                }
                RaisePropertyChanged(nameof(SysContact));
            }
        }

        public string SysLocation
        {
            get { return SNMPSettings.SysLocation; }
            set
            {
                SNMPSettings.SysLocation = value;
                // Same rule as SysContact: a null value throws, 255 characters pass, and 256 add
                // an error.
                if (value.Length > 255)
                {
                    AddError("Location must be less than 255 characters.", nameof(SysLocation));
                }
                else
                {
                    RemoveError(nameof(SysLocation));
                }
                RaisePropertyChanged(nameof(SysLocation));
            }
        }

        public bool? DownloadSucceed
        {
            get { return _downloadSucceed; }
            set { _downloadSucceed = value;  RaisePropertyChanged(nameof(DownloadSucceed)); }
        }

        public string Message
        {
            get { return _errorMessage; }
            set { _errorMessage = value; RaisePropertyChanged(nameof(Message)); }
        }

        /// <summary>
        /// Registered with no can-execute condition, so the command is always available.
        /// </summary>
        [WCCommand(nameof(DownloadMIB), null)]
        public async Task DownloadMIB()
        {
            try
            {
                string directoryName = "";
                // Clears the previous result so the view shows no outcome until this attempt
                // finishes.
                DownloadSucceed = null;

                // If the user cancels the folder picker, nothing is downloaded and no usage is
                // reported.
                if (InteractionService.TrySelectDirectory(ref directoryName, "Select directory to save MIB file."))
                {
                    // The using block closes the progress dialog on every exit from it, including
                    // the early return in the unreachable branch.
                    using (ProgressDialogViewModel progress = ObjectCreator.CreateAndStart<ProgressDialogViewModel>())
                    {
                        progress.Title = "Downloading MIB file";
                        progress.Message = "Please wait...";
                        InteractionService.ShowProgressDialog(progress);

                        IFtpClientService ftpClientService = Mvx.IoCProvider.Resolve<IFtpClientService>();

                        // A null service takes the unreachable branch below instead of attempting
                        // a connection.
                        if (ftpClientService != null)
                        {
                            try
                            {
                                // The connection name is used as the FTP host.
                                string deviceIpAddress = DeviceManagerService.DeviceContext.Device.Connection.Name;
                                var downloadStatus = await ftpClientService.DownloadFileFromDeviceAsync(deviceIpAddress,
                                                          directoryName, pelbetoMiBFileName, pelbetoMiBDirectory);

                                // Keeps the progress dialog up at least 1.5 s after the transfer
                                // before the result is shown.
                                await Task.Delay(1500);

                                switch (downloadStatus)
                                {
                                    case FtpStatus.Failed:
                                        Message = $"Unable to download {pelbetoMiBFileName}. Error transferring file.";
                                        DownloadSucceed = false;
                                        break;
                                    case FtpStatus.Success:
                                        Message = $"Download MiB [{pelbetoMiBFileName}] complete";
                                        DownloadSucceed = true;
                                        break;
                                    // A skipped transfer is reported as a failure, so
                                    // DownloadSucceed is false and not null.
                                    case FtpStatus.Skipped:
                                        Message = "Download cancelled by user.";
                                        DownloadSucceed = false;
                                        break;
                                }
                            }
                            catch (FtpMissingObjectException)
                            {
                                // A missing remote file gets its own message. This catch is listed
                                // before the general one, which would otherwise take it first.
                                Message = $"Unable to download {pelbetoMiBFileName}. File not found on remote device.";
                                DownloadSucceed = false;
                            }
                            catch (Exception)
                            {
                                Message = $"Unable to download {pelbetoMiBFileName}.";
                                DownloadSucceed = false;
                            }
                        }
                        else
                        {
                            Message = $"Unable to download {pelbetoMiBFileName}. Remote device unreachable.";
                            // Returning here leaves DownloadSucceed null and skips usage
                            // reporting.
                            return;
                        }
                    }

                    // Reached after every FTP outcome, including the caught exceptions, with the
                    // chosen directory sent as the detail.
                    UsageReporting.ReportUsage("Settings_DownloadMIB", directoryName);
                }
            }
            catch
            {
                // Covers failures outside the inner handler, such as the folder picker or the
                // progress dialog. DownloadSucceed keeps whatever value it had, which is null when
                // the failure came after the reset.
                Message = $"Unable to download {pelbetoMiBFileName}.";
            }
        }

        public bool HasChanges()
        {
            // Edits that carry validation errors still count as changes, because the setters store
            // the value before validating it.
            return SNMPSettings.HasChanges();
        }
    }
}
