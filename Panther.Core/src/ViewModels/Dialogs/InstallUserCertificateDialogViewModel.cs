/*
 * Drives a dialog that installs a user certificate from a PKCS#12 file. The caller sets the file
 * path and passwords first. Start then resolves the install service and reads the file's
 * attributes into a dictionary, which the certificate name, date and CA properties read from.
 * StartInstall runs the install and turns its result into Status text. The dialog opens with only
 * a cancel button; once an install finishes, whatever the outcome, cancel is hidden and a Close
 * auxiliary button is shown.
 */
using MvvmCross;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Model;
using Panther.Core.Resources;
using Panther.Core.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Panther.Core.ViewModels.Dialogs
{
    public class InstallUserCertificateDialogViewModel : MessageDialogViewModel
    {
        /// <summary>
        /// Must be set, together with Pkcs12Password, before Start, because Start reads the file's
        /// attributes once from these two values; KeyPassword is read only by StartInstall.
        /// </summary>
        public string Pkcs12FilePath { get; set; } = "";
        public string Pkcs12Password { get; set; } = string.Empty;
        public string KeyPassword { get; set; } = string.Empty;

        string _status;
        public string Status
        {
            get
            {
                return _status;
            }
            set
            {
                _status = value;
                RaisePropertyChanged("Status");
            }
        }

        /// <summary>
        /// Turned on only at the end of StartInstall, at the same moment the Close auxiliary button
        /// appears.
        /// </summary>
        bool _isCloseButtonVisible;
        public bool IsCloseButtonVisible
        {
            get
            {
                return _isCloseButtonVisible;
            }
            set
            {
                _isCloseButtonVisible = value;
                RaisePropertyChanged("IsCloseButtonVisible");
            }
        }

        /// <summary>
        /// True only while the install call is being awaited, then set back to false whatever the
        /// result.
        /// </summary>
        bool _isUpdating;
        public bool IsUpdating
        {
            get
            {
                return _isUpdating;
            }
            set
            {
                _isUpdating = value;
                RaisePropertyChanged("IsUpdating");
            }
        }

        /// <summary>
        /// Set at the start of StartInstall and never cleared, so it marks that an install has been
        /// attempted.
        /// </summary>
        bool _isUpdateStarted;
        public bool IsUpdateStarted
        {
            get
            {
                return _isUpdateStarted;
            }
            set
            {
                _isUpdateStarted = value;
                RaisePropertyChanged("IsUpdateStarted");
            }
        }

        /// <summary>
        /// Username of current user certificate or blank
        /// </summary>
        public string UserCertificateCN
        {
            get
            {
                // Reads the dictionary filled in Start; a missing CN key gives an empty string
                // rather than an exception, and the date properties below follow the same pattern.
                if (!_pkcs12Attributes.ContainsKey("CN"))
                {
                    return "";
                }

                return _pkcs12Attributes["CN"];
            }
        }

        /// <summary>
        /// Start date of current user certificate or blank
        /// </summary>
        public string UserCertificateStartDate
        {
            get
            {
                if (!_pkcs12Attributes.ContainsKey("StartDate"))
                {
                    return "";
                }

                return _pkcs12Attributes["StartDate"];
            }
        }

        /// <summary>
        /// Expiry date of current user certificate or blank
        /// </summary>
        public string UserCertificateExpiryDate
        {
            get
            {
                if (!_pkcs12Attributes.ContainsKey("ExpiryDate"))
                {
                    return "";
                }

                return _pkcs12Attributes["ExpiryDate"];
            }
        }

        /// <summary>
        /// Does the pkcs12 file supplied, contain a CA
        /// </summary>
        public bool HasCaCertificate
        {
            get
            {
                bool iscert = false;
                // The stored text goes through bool.TryParse, so only a case-insensitive "true" or
                // "false" parses; any other text, such as "yes", leaves iscert false.
                bool.TryParse(_pkcs12Attributes["HasCA"], out iscert);

                return iscert;
            }
        }

        /// <summary>
        /// Filled by Start and read by every certificate property above, so those properties only
        /// have meaning after Start has run.
        /// </summary>
        Dictionary<string, string> _pkcs12Attributes = null;
        IUserCertificateInstallService _userCertService = null;

        public override void Start()
        {
            base.Start();

            Title = "Install user certificate";
            // The single auxiliary button serves as the Close button and stays hidden until an
            // install finishes.
            ButtonOptions = MessageDialogOptions.NegativeAndSingleAuxiliary;
            ShowFirstAuxiliary = false;

            _userCertService = Mvx.IoCProvider.Resolve<IUserCertificateInstallService>();
            // Attributes are read with the same path and PKCS#12 password that StartInstall later
            // passes to InstallAsync.
            _pkcs12Attributes = _userCertService.GetPkcs12CertificateAttributes(Pkcs12FilePath, Pkcs12Password);
        }

        [WCCommand("StartInstall")]
        public async Task StartInstall()
        {
            UsageReporting.ReportUsage("InstallUserCertificateDialogViewModel_Accept");
            // Flags and messages are set before the await, so the dialog shows progress while the
            // install runs.
            IsUpdateStarted = true;
            IsUpdating = true;
            Message = LocalStrings.Settings_Certificates_User_InstallingMessage;
            Status = "Updating";

            UserCertificateInstallResult result = await _userCertService?.InstallAsync(Pkcs12FilePath, Pkcs12Password, KeyPassword);
            // Any result other than Success also replaces Message with the failure text before a
            // Status is chosen.
            if (result == UserCertificateInstallResult.Success)
            {
                Status = "Update successful";
            }
            else
            {
                Message = LocalStrings.Settings_Certificates_User_InstallingFailedMessage;

                switch (result)
                {
                    case UserCertificateInstallResult.FailedInvalidPrivateKey:
                        {
                            Status = "Private key must be EC";
                        }
                        break;

                    case UserCertificateInstallResult.FailedPKCS12Password:
                        {
                            Status = "Invalid PKCS12 password or corrupt file";
                        }
                        break;

                    case UserCertificateInstallResult.Failed:
                        {
                            // Failed has no friendlier text and shows the enum member's name, as
                            // the default branch does for any result not listed.
                            Status = result.ToString();
                        }
                        break;

                    case UserCertificateInstallResult.FailedTimeout:
                        {
                            Status = "Update certificate timed out";
                        }
                        break;

                    case UserCertificateInstallResult.FailedInvalidUserCertificate:
                        {
                            Status = "User certificate is invalid";
                        }
                        break;

                    case UserCertificateInstallResult.FailedDecryptProblem:
                        {
                            Status = "Could not decrypt the user certificate";
                        }
                        break;

                    case UserCertificateInstallResult.FailedFileCorrupt:
                        {
                            Status = "User certificate is corrupt";
                        }
                        break;

                    // A missing file and a missing directory share one message.
                    case UserCertificateInstallResult.FailedFileNotFound:
                    case UserCertificateInstallResult.FailedDirectoryMissing:
                        {
                            Status = "User certificate could not be found";
                        }
                        break;

                    case UserCertificateInstallResult.FailedWriteError:
                        {
                            Status = "User certificate could not be saved";
                        }
                        break;
                    case UserCertificateInstallResult.FailedNoEncryptionKey:
                        {
                            Status = "Could not get encryption key from device";
                        }
                        break;                    

                    default:
                        {
                            Status = result.ToString();
                        }
                        break;
                }
            }
            // Runs after success and failure alike. The cancel button is swapped for Close, so the
            // dialog can no longer be cancelled once an install has run.
            ShowFirstAuxiliary = true;
            ShowNegative = false;
            IsCloseButtonVisible = true;
            IsUpdating = false;
        }

        protected override Task OnNegativeAsync()
        {
            UsageReporting.ReportUsage("InstallUserCertificateDialogViewModel_Cancel");
            return base.OnNegativeAsync();
        }


        /// <summary>
        /// Close and cancel report separate usage events, so the two ways out of the dialog can be
        /// told apart.
        /// </summary>
        public override string FirstAuxiliaryButtonText => "Close";
        protected override Task OnFirstAuxiliaryAsync()
        {
            UsageReporting.ReportUsage("InstallUserCertificateDialogViewModel_Close");
            return base.OnFirstAuxiliaryAsync();
        }
    }
}
