/*
 * Models a media channel's play queue, whose FullName is built from the connector that Create
 * attaches. Before Create, the name is just ".ActiveQueue", and writes to FullName are ignored.
 * CurrentIndex and PlayMode also raise change notifications for CurrentItem and IsRepeatEnabled,
 * which are derived from them, when their own value actually changes. Every setter uses
 * SetValueNoTrackUndo.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Panther.Core.Devices;
using Panther.Core.Devices.CustomTypeConverters;

namespace Panther.Core.Model.Playlists
{
    /// <summary>
    /// The play queue of a media channel ("{channel}.ActiveQueue"): its items, which one plays
    /// (CurrentIndex, 1-based), the player's status, repeat and the queue's resolution.
    /// </summary>
    public class ActiveQueue : DeviceModel
    {
        public ActiveQueue()
        {
            // Seeds the resolution with NullResolution as the default, with events off so nothing
            // is raised.
            RaiseEvents = false;
            SetValue(Resolution.NullResolution, nameof(Resolution), Operation.DefaultValue, true, true);
            RaiseEvents = true;
        }

        public void Create(DeviceConfiguration configuration, Media4KInputConnector connector)
        {
            Configuration = configuration;
            Connector = connector;
        }

        public Media4KInputConnector Connector { get; private set; }

        public override string FullName
        {
            get => $"{Connector?.FullName}.ActiveQueue";
            set { }
        }

        public ObservableCollection<IActiveQueueItem> Items { get; } = new ObservableCollection<IActiveQueueItem>();

        public PlayerStatus Status
        {
            get => GetValue<PlayerStatus>(nameof(Status));
            set => SetValueNoTrackUndo(value, nameof(Status));
        }

        public int CurrentIndex
        {
            get => GetValue<int>(nameof(CurrentIndex));
            set
            {
                // The notification for CurrentItem is raised only when the index really changed.
                // Changes to Items raise none.
                if (SetValueNoTrackUndo(value, nameof(CurrentIndex)))
                {
                    RaisePropertyChanged(nameof(CurrentItem));
                }
            }
        }

        /// <summary>
        /// Matches on each item's Index rather than its position: CurrentIndex 2 finds the item
        /// whose Index is 2. When no item matches, the result is null.
        /// </summary>
        public IActiveQueueItem CurrentItem => Items.FirstOrDefault(i => i.Index == CurrentIndex);

        public PlayMode PlayMode
        {
            get => GetValue<PlayMode>(nameof(PlayMode));
            set
            {
                if (SetValueNoTrackUndo(value, nameof(PlayMode)))
                {
                    RaisePropertyChanged(nameof(IsRepeatEnabled));
                }
            }
        }

        public bool IsRepeatEnabled => PlayMode == PlayMode.Repeat;

        [PropertyTypeConverter(typeof(ReferencedResolutionTypeConverter))]
        public Resolution Resolution
        {
            get => (Resolution)GetValue(nameof(Resolution));
            // A null value is stored as NullResolution, so the getter never returns null.
            set => SetValueNoTrackUndo(value ?? Resolution.NullResolution, nameof(Resolution));
        }
    }
}
