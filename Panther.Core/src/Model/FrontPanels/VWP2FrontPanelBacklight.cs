/*
 * Holds the VWP2 front panel backlight brightness, seeded to 2 in the constructor and edited
 * without undo tracking; Create only attaches the device configuration.
 */
using Panther.Core.Devices;

namespace Panther.Core.Model.FrontPanels
{
    /// <summary>
    /// Backlight of the VWP2 front panel ("FrontPanel.Backlight"); changes are not undo-tracked.
    /// </summary>
    public class VWP2FrontPanelBacklight : DeviceModel
    {
        public VWP2FrontPanelBacklight()
        {
            SetValue(2, nameof(Brightness));
        }

        public void Create(DeviceConfiguration configuration)
        {
            Configuration = configuration;
        }

        /// <summary>
        /// Fixed name; the value passed to the setter is never read back here.
        /// </summary>
        public override string FullName { get => "FrontPanel.Backlight"; set => base.FullName = value; }

        public int Brightness
        {
            get => GetValue<int>(nameof(Brightness));
            set => SetValueNoTrackUndo(value, nameof(Brightness));
        }
    }
}
