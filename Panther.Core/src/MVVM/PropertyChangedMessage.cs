using MvvmCross.Plugin.Messenger;

namespace Panther.Core.MVVM
{
    /// <summary>
    /// Published by a model when one of its stored values changes; AllowLiveUpdates says whether
    /// the change may be sent to the device straight away.
    /// </summary>
    public class PropertyChangedMessage : MvxMessage
    {
        public PropertyChangedMessage(object sender, string propertyName, bool isAnimating, int revision, bool allowLiveUpdates = true)
            : base(sender)
        {
            PropertyName = propertyName;
            IsAnimating = isAnimating;
            Revision = revision;
            AllowLiveUpdates = allowLiveUpdates;
        }

        public string PropertyName { get; }

        public object OldValue { get; set; }

        public object NewValue { get; set; }

        /// <summary>
        /// True when the change comes from storyboard playback.
        /// </summary>
        public bool IsAnimating { get; }

        /// <summary>
        /// The undo revision of the configuration when the change was made.
        /// </summary>
        public int Revision { get; }

        public bool AllowLiveUpdates { get; }

        /// <summary>
        /// One log line: who changed what, from and to.
        /// </summary>
        public string Trace()
        {
            return $"{Sender?.GetType().Name}.{PropertyName}: {OldValue} -> {NewValue} (rev {Revision}{(IsAnimating ? ", animating" : "")})";
        }
    }
}
