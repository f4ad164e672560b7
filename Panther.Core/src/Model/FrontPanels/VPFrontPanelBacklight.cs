using Panther.Core.Devices;

namespace Panther.Core.Model.FrontPanels
{
    /// <summary>
    /// Backlight child of VPFrontPanel. Brightness defaults to 2, and changes are not undo-tracked.
    /// </summary>
    public class VPFrontPanelBacklight: DeviceModel, IVPFrontPanelBacklight
    {
        public VPFrontPanelBacklight()
        {            
            this.SetValue<int>(2, nameof(Brightness));
        }

        /// <summary>
        /// Only stores the configuration. VPFrontPanel passes its own configuration here.
        /// </summary>
        public void Create(DeviceConfiguration configuration)
        {
            Configuration = configuration;            
        }

        /// <summary>
        /// This is the same thing as the models name.
        /// </summary>
        public override string FullName { get => "FrontPanel.Backlight"; set => base.FullName = value; }

        /// <summary>
        /// FrontPanel.Backlight.Brightness: Controls the brightness of the buttons on the front panel.
        /// </summary>
        public int Brightness
        {
            get { return GetValue<int>(nameof(Brightness)); }
            set { SetValueNoTrackUndo(value, nameof(Brightness)); }
        }
    }
}
