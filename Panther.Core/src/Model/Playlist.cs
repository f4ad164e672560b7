using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using Panther.Core.Devices;
using Panther.Core.Devices.CustomTypeConverters;
using Panther.Core.Model.Playlists;

namespace Panther.Core.Model
{
    /// <summary>
    /// A playlist stored on the unit ("Playlists.Playlist{n}"): its name, the card it belongs to
    /// and its resolution, with its items under "Playlists.Playlist{n}.Items". A free slot has no
    /// name and no card (NULL).
    /// </summary>
    public class Playlist : DeviceModel
    {
        public static readonly string NameFormat = "Playlists.Playlist{0}";

        public Playlist()
        {
            RaiseEvents = false;
            SetValue(string.Empty, nameof(Name), Operation.DefaultValue, true, true);
            SetValue(NULL, nameof(Slot), Operation.DefaultValue, true, true);
            SetValue(Resolution.NullResolution, nameof(Resolution), Operation.DefaultValue, true, true);
            RaiseEvents = true;
        }

        public void Create(DeviceConfiguration configuration, int number)
        {
            Configuration = configuration;
            Number = number;
        }

        [DoNotResetProperty]
        public int Number
        {
            get => GetValue<int>(nameof(Number));
            set { if (SetValueNoTrackUndo(value, nameof(Number))) RaisePropertyChanged(nameof(FullName)); }
        }

        public override string FullName
        {
            get => string.Format(NameFormat, Number);
            set
            {
                var match = Regex.Match(value ?? string.Empty, @"(?<NUMBER>\d+)$");
                if (match.Success)
                {
                    Number = int.Parse(match.Groups["NUMBER"].Value);
                }
            }
        }

        public string Name
        {
            get => (string)GetValue(nameof(Name));
            set => SetValueNoTrackUndo(value ?? string.Empty, nameof(Name));
        }

        /// <summary>
        /// FullName of the card whose channels play it ("Slot3"); NULL when free.
        /// </summary>
        public string Slot
        {
            get => (string)GetValue(nameof(Slot));
            set => SetValueNoTrackUndo(value ?? NULL, nameof(Slot));
        }

        [PropertyTypeConverter(typeof(ReferencedResolutionTypeConverter))]
        public Resolution Resolution
        {
            get => (Resolution)GetValue(nameof(Resolution));
            set => SetValueNoTrackUndo(value ?? Resolution.NullResolution, nameof(Resolution));
        }

        public ObservableCollection<IActiveQueueItem> Items { get; } = new ObservableCollection<IActiveQueueItem>();

        /// <summary>
        /// Items were changed here and not yet written to the unit.
        /// </summary>
        public bool HasUnsavedChanges { get; set; }

        /// <summary>
        /// Frees the slot.
        /// </summary>
        public void Clear()
        {
            Name = string.Empty;
            Slot = NULL;
            Items.Clear();
        }
    }
}
