/*
 * Backs a dialog that saves the queue as a playlist, either into a free slot or over an existing
 * playlist picked from a list. Create must run first: it stores the channel, fills the list,
 * preselects a new playlist when a free slot exists and seeds Name and Resolution. The Name setter
 * validates on every change and raises CanExecuteAffirmative, which gates the save button together
 * with the new-or-existing choice. Both buttons report usage with the current name, number and
 * resolution before handing off to the base dialog.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using MvvmCross.Commands;
using Panther.Core.Model;
using Panther.Core.Resources;
using Panther.Core.Services;
using DeviceModel = Panther.Core.Model.DeviceModel;

namespace Panther.Core.ViewModels.Dialogs
{
    public class SaveQueueAsPlaylistDialogViewModel : MessageDialogViewModel
    {
        /// <summary>
        /// Limit on the UTF-8 byte count of Name, not its character count: 64 ASCII characters fit,
        /// but only 32 two-byte characters such as 'é'.
        /// </summary>
        public const int NameMaxByteLength = 64;

        public SaveQueueAsPlaylistDialogViewModel()
        {
            AvailablePlaylists = new ObservableCollection<SelectedPlaylistItem>();
        }

        public void Create(IEnumerable<Playlist> availablePlaylists, Media4KInputConnector channel)
        {
            Channel = channel;

            Title = "Save as playlist";

            ButtonOptions = MessageDialogOptions.AffirmativeAndNegative;

            foreach (var playlist in availablePlaylists)
            {
                AvailablePlaylists.Add(new SelectedPlaylistItem(playlist.Number, playlist.Name));
            }

            // Defaults to a new playlist only when a free slot exists; setting IsNewPlaylist also
            // fills Number with that slot's number.
            if (IsNewPlaylistAvailable)
            {
                IsNewPlaylist = true;
            }

            // Assigning an empty name goes through the setter's validation, so the name starts
            // flagged as blank.
            Name = "";
            // The channel must list a resolution with exactly this name, since First throws when
            // none matches.
            Resolution = Channel.Resolutions.First(r => r.Name == "1920x1080p60");
        }

        public Media4KInputConnector Channel { get; private set; }

        public ObservableCollection<SelectedPlaylistItem> AvailablePlaylists { get; private set; }
        public bool IsAvailablePlaylists => AvailablePlaylists.Count > 0;

        private SelectedPlaylistItem _selectedPlaylist;
        /// <summary>
        /// Choosing an existing playlist copies its name and number in, so Name is revalidated,
        /// then every property is notified because several depend on the choice.
        /// </summary>
        public SelectedPlaylistItem SelectedPlaylist
        {
            get => _selectedPlaylist;
            set
            {
                _selectedPlaylist = value;
                Name = _selectedPlaylist.Name;
                Number = _selectedPlaylist.Number;
                this.RaiseAllPropertiesChanged();
            }
        }

        private int _number;
        public int Number
        {
            get => _number;
            set
            {
                _number = value;
                this.RaisePropertyChanged(() => Number);
            }
        }

        private string _name;
        public string Name
        {
            get => _name;
            set
            {
                _name = value;

                // Rules are checked in order and only the first failure is recorded; for example a
                // 70-byte name containing a quote reports the length error, not the quote.
                if (string.IsNullOrWhiteSpace(_name))
                {
                    AddError(string.Format(LocalStrings.Error_FieldCanNotBeBlank, "Name"), "Name");
                }
                else if (Encoding.UTF8.GetByteCount(_name) > NameMaxByteLength)
                {
                    AddError(string.Format("{0} is exceeding the maximum length.", "Name"), "Name");
                }
                else if (value.Contains("\""))
                {
                    AddError(string.Format("{0} cannot contain a quote.", "Name"), "Name");
                }
                else
                {
                    RemoveError("Name");
                }

                this.RaisePropertyChanged(() => Name);
                // The save button's state depends on HasErrors, which the validation above has
                // just changed.
                this.RaisePropertyChanged(() => CanExecuteAffirmative);
            }
        }

        private Resolution _resolution;
        public Resolution Resolution
        {
            get => _resolution;
            set
            {
                _resolution = value;

                this.RaisePropertyChanged(() => Resolution);
                this.RaisePropertyChanged(() => CanExecuteAffirmative);
            }
        }

        public string _errorMessage;
        public string ErrorMessage
        {
            get => _errorMessage;
            set
            {
                _errorMessage = value;
                this.RaisePropertyChanged(() => ErrorMessage);
            }
        }

        public string SaveAsNewTooltip
        {
            get
            {
                if (!IsNewPlaylistAvailable)
                {
                    return LocalStrings.Playlist_NoFreePlaylists;
                }

                return LocalStrings.Playlist_CreateNew;
            }
        }

        private bool _isNewPlaylist;
        public bool IsNewPlaylist
        {
            get => _isNewPlaylist;
            set
            {
                _isNewPlaylist = value;
                // Runs whether the value is true or false: Number becomes the first slot whose
                // name is empty or whose Slot equals DeviceModel.NULL.
                Number = ConfigurationService.Configuration.Resources.Playlists.FirstOrDefault(p => p.Name == string.Empty || p.Slot == DeviceModel.NULL).Number;
                this.RaisePropertyChanged(() => IsNewPlaylist);
            }
        }

        /// <summary>
        /// Same search as the IsNewPlaylist setter; a match means at least one slot can take a new
        /// playlist.
        /// </summary>
        public bool IsNewPlaylistAvailable => ConfigurationService.Configuration.Resources.Playlists.FirstOrDefault(p => p.Name == string.Empty || p.Slot == DeviceModel.NULL) != null;

        public override string AffirmativeButtonText => "Save playlist";

        /// <summary>
        /// Saving needs a valid name and either the new-playlist option or a chosen existing
        /// playlist.
        /// </summary>
        public override bool CanExecuteAffirmative => !HasErrors && (IsNewPlaylist || SelectedPlaylist != null);

        protected override Task OnAffirmativeAsync()
        {
            // Reports the final name, slot number and resolution before the base class completes
            // the dialog.
            UsageReporting.ReportUsage($"{nameof(SaveQueueAsPlaylistDialogViewModel)}_Save", $"{Name} {Number} {Resolution}");
            return base.OnAffirmativeAsync();
        }

        protected override Task OnNegativeAsync()
        {
            UsageReporting.ReportUsage($"{nameof(SaveQueueAsPlaylistDialogViewModel)}_Cancel", $"{Name} {Number} {Resolution}");
            return base.OnNegativeAsync();
        }
    }

    public class SelectedPlaylistItem
    {
        public int Number { get; set; }
        public string Name { get; set; }

        public SelectedPlaylistItem(int number, string name)
        {
            Number = number;
            Name = name;
        }
    }

}
