/*
 * Models an audio output connector whose settings (layout, enable, mute and followed window) are
 * kept in the base class's named value store. The constructor seeds each of those values, so the
 * casting getters always have a value to unbox. The connector offers no video resolutions.
 * Changing the followed window publishes a FollowedWindowChangedMessage through the messenger,
 * carrying both the previous and the new window number so subscribers can react to the move.
 */
using MvvmCross;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Devices.CustomTypeConverters;
using System.Collections.Generic;
using System.Linq;

namespace Panther.Core.Model
{
    public class AudioOutputConnector : OutputConnector, IAudioOutputConnector, IVPAudioOutputConnector
    {
        /// <summary>
        /// Defaults: layout 0, audio enabled, not muted, and following window 1.
        /// </summary>
        public AudioOutputConnector()
        {
            SetValue(0, nameof(Layout));
            SetValue(AudioEnable.On, nameof(AudioEnable));
            SetValue(AudioMute.Off, nameof(AudioMute));
            SetValue(1, nameof(AudioFollowWindow));
        }
        [PropertyTypeConverter(typeof(LayoutNameToIntTypeConverter))]
        public int Layout
        {
            get { return (int)GetValue(nameof(Layout)); }
            set { SetValue(value, nameof(Layout)); }
        }
        /// <summary>
        /// An audio connector has no video modes, so this overrides the card-filtered list in
        /// OutputConnector with an empty sequence.
        /// </summary>
        public override IEnumerable<Resolution> Resolutions { get { return Enumerable.Empty<Resolution>(); } }

        public bool CanAudioEnable
        {
            get
            {
                // False when Configuration is null. Otherwise it is true only if the system
                // settings support audio enable and the owning card is not an SPDIF1OutputCard.
                return (Configuration?.SystemSettings.SupportsAudioEnabled ?? false) && !(Card is SPDIF1OutputCard);
            }
        }
        public AudioEnable AudioEnable
        {
            get { return (AudioEnable)GetValue(nameof(AudioEnable)); }
            set { SetValue(value, nameof(AudioEnable)); }
        }
        public AudioMute AudioMute
        {
            get { return (AudioMute)GetValue(nameof(AudioMute)); }
            set { SetValue(value, nameof(AudioMute)); }
        }
        public int AudioFollowWindow
        {
            get { return (int)GetValue(nameof(AudioFollowWindow)); }
            set
            {
                // The message is built before SetValue so that OldWindow captures the
                // still-current value; e.g. a change from 1 to 3 carries OldWindow 1 and NewWindow
                // 3. Publishing after the store means handlers that read AudioFollowWindow see 3.
                FollowedWindowChangedMessage followedWindowChangedMessage = new FollowedWindowChangedMessage
                            (this, this, AudioFollowWindow, value);
                SetValue(value, nameof(AudioFollowWindow));
                Messenger.Publish(followedWindowChangedMessage);
            }
        }
    }
    /// <summary>
    /// Carries the connector and its old and new window numbers; the setters are protected, so
    /// values are fixed at construction unless a subclass changes them.
    /// </summary>
    public class FollowedWindowChangedMessage : MvxMessage
    {
        public AudioOutputConnector Channel { get; protected set; }
        public int OldWindow { get; protected set; }
        public int NewWindow { get; protected set; }
        public FollowedWindowChangedMessage(object sender, AudioOutputConnector channel, int oldWindow, int newWindow) : base(sender)
        {
            this.Channel = channel;
            this.OldWindow = oldWindow;
            this.NewWindow = newWindow;
        }
    }
}
