/*
 * Edit form for an IP stream's name and URL. Each property setter checks its new value at once,
 * records or clears one error for that property, and raises change notifications for the property
 * and for CanExecuteAffirmative so the accept button is re-evaluated. Create must run first: it
 * sets the mode, title and buttons, and seeds both fields with empty strings, so each field holds
 * a blank-field error until the user types. Accept and cancel both log a usage event with the
 * mode, name and URL before the base handlers run.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

using Panther.Core.Extensions;
using Panther.Core.Model;
using Panther.Core.Resources;
using Panther.Core.Services;
using Panther.Core.ViewModels.Dialogs.Playlists;

namespace Panther.Core.ViewModels.Dialogs
{
    public class AddEditIPStreamDialogViewModel : MediaItemDialogViewModelBase<MessageDialogButtons>
    {
        /// <summary>
        /// The Name setter counts this limit in UTF-8 bytes, not characters.
        /// </summary>
        public const int NameMaxByteLength = 64;
        /// <summary>
        /// The URL is compared against this limit after Uri.EscapeUriString, so each escaped
        /// character counts as three.
        /// </summary>
        public const int URLMaxByteLength = 480;

        /// <summary>
        /// Each entry is matched as a case-insensitive prefix followed by a colon. The list is also
        /// joined into the unsupported-scheme error message.
        /// </summary>
        public static string[] SupportedProtocols = { "file", "http", "rtmp", "rtsp", "udp" };

        public bool Editing { get; private set; }

        private string _name;
        public string Name
        {
            get => _name;
            set
            {
                _name = value;

                // The checks run in order and only the first failing one adds an error. For
                // example, 64 ASCII letters pass the byte limit, but 22 three-byte characters (66
                // bytes) fail it.
                if (string.IsNullOrWhiteSpace(_name))
                {
                    AddError(string.Format(LocalStrings.Error_FieldCanNotBeBlank, "Name"), nameof(Name));
                }
                else if (System.Text.Encoding.UTF8.GetByteCount(_name) > NameMaxByteLength)
                {
                    AddError(string.Format("{0} is exceeding the maximum length.", "Name"), nameof(Name));
                }
                else if (value.Contains("\""))
                {
                    AddError(string.Format("{0} cannot contain a quote.", "Name"), nameof(Name));
                }
                else
                {
                    RemoveError(nameof(Name));
                }

                RaisePropertyChanged(nameof(Name));
                RaisePropertyChanged(nameof(CanExecuteAffirmative));
            }
        }

        private string _url;
        public string URL
        {
            get => _url;
            set
            {
                _url = Uri.IsWellFormedUriString(value, UriKind.Absolute) ? Uri.UnescapeDataString(value) : value;

                if (string.IsNullOrWhiteSpace(_url))
                {
                    AddError(string.Format(LocalStrings.Error_FieldCanNotBeBlank, "URL"), nameof(URL));
                }
                else if (Uri.EscapeUriString(_url).Length > URLMaxByteLength)
                {
                    AddError(string.Format("{0} is exceeding the maximum length.", "URL"), nameof(URL));
                }
                else if (!_url.ValidateUri(out var exception))
                {
                    AddError(exception.Message, nameof(URL));
                }
                else if (!ValidateProtocol(_url))
                {
                    AddError(string.Format("{0} scheme is not supported.\nSupported schemes: {1} ", "URL", String.Join(", ", SupportedProtocols)), nameof(URL));
                }
                else
                {
                    RemoveError(nameof(URL));
                }

                RaisePropertyChanged(nameof(URL));
                RaisePropertyChanged(nameof(CanExecuteAffirmative));
            }
        }

        private bool ValidateProtocol(string url) =>
            SupportedProtocols.Any(s => url.StartsWith(s + ":", StringComparison.InvariantCultureIgnoreCase));

        public string _errorMessage = null;
        public string ErrorMessage
        {
            get => _errorMessage;
            set
            {
                _errorMessage = value;
                RaisePropertyChanged(nameof(ErrorMessage));
            }
        }

        /// <summary>
        /// Encryption is editable only when both the configured variant and the vendor allow
        /// AES-encrypted IP streams.
        /// </summary>
        public override bool CanEditEncryption =>
            ConfigurationService.Configuration.Variant.SupportsAVIPEncryptedAesStreams &&
            VendorService.Vendor.AllowAesEncryptedIPStreams;

        public void Create(bool editing)
        {
            Editing = editing;
            Title = editing ? "Edit IP Stream" : "Add new IP Stream";
            ButtonOptions = MessageDialogOptions.AffirmativeAndNegative;
            Name = "";
            URL = "";
        }

        public override string AffirmativeButtonText
        {
            get
            {
                if (!Editing)
                {
                    return "Add IP Stream";
                }
                else
                {
                    return "Save";
                }
            }
        }

        /// <summary>
        /// Both setters raise a change for this property, so the button state is re-read after
        /// every edit.
        /// </summary>
        public override bool CanExecuteAffirmative => CanExecuteAccept;

        protected override Task OnAffirmativeAsync()
        {
            UsageReporting.ReportUsage(nameof(AddEditIPStreamDialogViewModel) + "_Accept", $"{Editing} {Name} {URL}");
            return base.OnAffirmativeAsync();
        }
        protected override Task OnNegativeAsync()
        {
            UsageReporting.ReportUsage(nameof(AddEditIPStreamDialogViewModel) + "_Cancel", $"{Editing} {Name} {URL}");
            return base.OnNegativeAsync();
        }
    }
}
