using Panther.Core.Devices;
using Panther.Core.Devices.CustomTypeConverters;

namespace Panther.Core.Model.FrontPanels
{
    /// <summary>
    /// Front panel holding a backlight and a display child model. Both are null until Create runs.
    /// </summary>
    public class VPFrontPanel : DeviceModel
    {     
        /// <summary>
        /// FrontPanel: Make the object persist
        /// </summary>
        public VPFrontPanel()
        {
            
        }

        /// <summary>
        /// Called immediately after the create method to inialize
        /// the backlight and display objects
        /// </summary>
        public void Create(DeviceConfiguration configuration)
        {
            Configuration = configuration;
            // Each child is created with this panel's configuration as its init object.
            Backlight = Configuration.ModelBuilder.Create<VPFrontPanelBacklight>(Configuration);
            Display = Configuration.ModelBuilder.Create<VPFrontPanelDisplay>(Configuration);
        }

        /// <summary>
        /// close any stuff we dont need
        /// </summary>
        protected override void OnClosed()
        {
            Backlight = null;
            Display = null;
           
            base.OnClosed();
        }

        /// <summary>
        /// This is the same thing as the models name.
        /// </summary>
        public override string FullName { get => "FrontPanel"; set => base.FullName = value; }

        /// <summary>
        /// FrontPanel: The backlight settings of the front panel.
        /// </summary>
        public VPFrontPanelBacklight Backlight{ get; set; }
        /// <summary>
        /// FrontPanel: The display settings of the front panel.
        /// </summary>
        public VPFrontPanelDisplay Display { get; set; }

        /// <summary>
        /// Accepting is forwarded only to the two children, and base.AcceptChanges is not called.
        /// Both children must be non-null, which holds only after Create and before OnClosed.
        /// </summary>
        public override void AcceptChanges()
        {                     
            Backlight.AcceptChanges();
            Display.AcceptChanges();
        }
    }
}
