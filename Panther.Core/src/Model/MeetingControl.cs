/*
 * Device model for meeting-wide state: view state, current preset, cut to black, audio mute and
 * label visibility. Each value lives in the base GetValue/SetValue store. The constructor seeds
 * view state, mute, cut and labels, and Create only attaches the configuration.
 */
using Panther.Core.Devices;
using Panther.Core.Devices.CustomTypeConverters;

namespace Panther.Core.Model
{
    public class MeetingControl : DeviceModel, IXmlableOverride
    {
        public static readonly string NameFormat = "Control";

        public MeetingControl()
        {
            SetValue(MWPMeetingViewState.Lobby, nameof(ViewState));
            SetValue(AudioMute.Off, nameof(AudioMute));
            SetValue(CutToBlack.Off, nameof(CutToBlack));
            SetValue(LabelsShow.Yes, nameof(LabelsShow));
        }

        public void Create(DeviceConfiguration configuration) {
            Configuration = configuration;
        }

        /// <summary>
        /// FullName always returns NameFormat, and the empty setter discards any assigned name, so
        /// every instance reports Control.
        /// </summary>
        public override string FullName {
            get {
                return NameFormat;
            }
            set { }
        }

        public MWPMeetingViewState ViewState { get { return (MWPMeetingViewState)GetValue(); } set { SetValue(value); } }

        /// <summary>
        /// PresetCurrent gets no constructor default, unlike the four values seeded above; it
        /// carries a NoValueToIntTypeConverter attribute.
        /// </summary>
        [PropertyTypeConverter(typeof(NoValueToIntTypeConverter))]
        public int PresetCurrent { get { return (int)GetValue(); } set { SetValue(value); } }
        /// <summary>
        /// PresentCurrent is a separate string value from PresetCurrent above, stored under its own
        /// property name.
        /// </summary>
        public string PresentCurrent { get { return (string)GetValue(); } set { SetValue(value); } }
        public CutToBlack CutToBlack { get { return (CutToBlack)GetValue(); } set { SetValue(value); } }
        public AudioMute AudioMute { get { return (AudioMute)GetValue(); } set { SetValue(value); } }
        public LabelsShow LabelsShow { get { return (LabelsShow)GetValue(); } set { SetValue(value); } }

    }
}
