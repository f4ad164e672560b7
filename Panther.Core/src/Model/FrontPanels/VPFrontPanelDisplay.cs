/*
 * Models the VP front panel display: whether it is on, its brightness, and whether it shows the IP
 * address and server name, each a stored value seeded in the constructor. Create only attaches the
 * device configuration, and edits through the setters are not undo-tracked.
 */
using Panther.Core.Devices;

namespace Panther.Core.Model.FrontPanels
{
    /// <summary>
    /// Display child of VPFrontPanel ("FrontPanel.Display"): whether it is on, its brightness and
    /// what it shows. Changes are not undo-tracked.
    /// </summary>
    public class VPFrontPanelDisplay : DeviceModel, IVPFrontPanelDisplay
    {
        public VPFrontPanelDisplay()
        {
            // Defaults are brightness 2, display on, and both IP address and server name shown.
            // They are stored before any configuration is attached.
            SetValue(2, nameof(Brightness));
            SetValue(DisplayEnabled.On, nameof(Enabled));
            SetValue(ShowIPAddress.Yes, nameof(ShowIPAddress));
            SetValue(ShowServerName.Yes, nameof(ShowServerName));
        }

        public void Create(DeviceConfiguration configuration)
        {
            Configuration = configuration;
        }

        /// <summary>
        /// The name is fixed; a value given to the setter goes to the base property, but this
        /// getter never reads it back.
        /// </summary>
        public override string FullName { get => "FrontPanel.Display"; set => base.FullName = value; }

        public int Brightness
        {
            get => GetValue<int>(nameof(Brightness));
            set => SetValueNoTrackUndo(value, nameof(Brightness));
        }

        public DisplayEnabled Enabled
        {
            get => GetValue<DisplayEnabled>(nameof(Enabled));
            set => SetValueNoTrackUndo(value, nameof(Enabled));
        }

        public ShowIPAddress ShowIPAddress
        {
            get => GetValue<ShowIPAddress>(nameof(ShowIPAddress));
            set => SetValueNoTrackUndo(value, nameof(ShowIPAddress));
        }

        public ShowServerName ShowServerName
        {
            get => GetValue<ShowServerName>(nameof(ShowServerName));
            set => SetValueNoTrackUndo(value, nameof(ShowServerName));
        }
    }
}
