/*
 * Add/edit form for a playlist on an input channel, holding a checked name and a resolution.
 * Create stores the mode and channel, seeds an empty name (which starts with a blank-field error)
 * and picks the channel's 1920x1080p60 entry as the default resolution. On accept, the chosen
 * resolution is replaced with 3840x2160p30 when the channel's card runs in Sync_1x8 mode. Both
 * buttons log a usage event first.
 */
using System.Linq;
using System.Threading.Tasks;
using Panther.Core.Model;
using Panther.Core.Resources;
using Panther.Core.Services;

namespace Panther.Core.ViewModels.Dialogs
{
    public class AddEditPlaylistDialogViewModel : MessageDialogViewModel
    {
        public const int NameMaxByteLength = 64;

        public bool Editing { get; private set; }

        public Media4KInputConnector Channel { get; private set; }

        private string _name;
        public string Name
        {
            get => _name;
            set
            {
                _name = value;

                // Only the first failing check records an error. The limit counts UTF-8 bytes, so
                // multi-byte characters use up the 64 sooner.
                if (string.IsNullOrWhiteSpace(_name))
                {
                    AddError(string.Format(LocalStrings.Error_FieldCanNotBeBlank, "Name"),
                        nameof(Name));
                }
                else if (System.Text.Encoding.UTF8.GetByteCount(_name) > NameMaxByteLength)
                {
                    AddError(string.Format("{0} is exceeding the maximum length.", "Name"),
                        nameof(Name));
                }
                else if (value.Contains("\""))
                {
                    AddError(string.Format("{0} cannot contain a quote.", "Name"),
                        nameof(Name));
                }
                else
                {
                    RemoveError(nameof(Name));
                }

                RaisePropertyChanged(nameof(Name));
                RaisePropertyChanged(nameof(CanExecuteAffirmative));
            }
        }

        private Resolution _resolution;
        public Resolution Resolution
        {
            get => _resolution;
            set
            {
                // No checking happens here. The CanExecuteAffirmative notification only prompts
                // the button to re-read HasErrors.
                _resolution = value;
                RaisePropertyChanged(nameof(Resolution));
                RaisePropertyChanged(nameof(CanExecuteAffirmative));
            }
        }

        public string _errorMessage;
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
        /// Assumes the channel's card is a Media4KInputCard; the as-cast gives null for any other
        /// card type.
        /// </summary>
        public bool IsAvipSynchronisedOperatingMode => (Channel.Card as Media4KInputCard).OperatingMode == MediaInputCardOperatingMode.Sync_1x8;

        public void Create(bool editing, Media4KInputConnector channel)
        {
            Editing = editing;
            // Channel must be set before the default resolution is chosen, since that lookup reads
            // Channel.Resolutions. First throws if no entry is named 1920x1080p60.
            Channel = channel;
            Title = editing ? "Edit playlist" : "Add new playlist";
            Name = "";
            Resolution = Channel.Resolutions.First(r => r.Name == "1920x1080p60");
            ButtonOptions = MessageDialogOptions.AffirmativeAndNegative;
        }

        public override string AffirmativeButtonText
        {
            get
            {
                if (!Editing)
                {
                    return "Add playlist";
                }
                else
                {
                    return "Save";
                }
            }
        }
        public override bool CanExecuteAffirmative => !HasErrors;

        protected override Task OnAffirmativeAsync()
        {
            // This is logged before the Sync_1x8 override below, so the event records the
            // resolution the user chose.
            UsageReporting.ReportUsage(nameof(AddEditPlaylistDialogViewModel) + "_Accept", $"{Editing} {Name} {Resolution}");

            if (IsAvipSynchronisedOperatingMode)
                Resolution = ConfigurationService.Configuration.Resources.Resolutions.First(r => r.Name == "3840x2160p30");

            return base.OnAffirmativeAsync();
        }

        protected override Task OnNegativeAsync()
        {
            UsageReporting.ReportUsage(nameof(AddEditPlaylistDialogViewModel) + "_Cancel", $"{Editing} {Name} {Resolution}");
            return base.OnNegativeAsync();
        }
    }
}
