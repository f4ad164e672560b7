/*
 * Models the VWP2 front panel display: on or off, brightness, and whether it shows the IP address
 * and server name. Each is a stored value seeded in the constructor, and edits are not
 * undo-tracked. Create only attaches the device configuration that VWP2FrontPanel passes in.
 */
using Panther.Core.Devices;

namespace Panther.Core.Model.FrontPanels
{
    /// <summary>
    /// Display of the VWP2 front panel ("FrontPanel.Display"); changes are not undo-tracked.
    /// </summary>
    public class VWP2FrontPanelDisplay : DeviceModel
    {
        public VWP2FrontPanelDisplay()
        {
            // Defaults are brightness 2, display on, and both the IP address and the server name
            // shown.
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
        /// The name is fixed; a value passed to the setter goes to the base property and is never
        /// read back by this getter.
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
