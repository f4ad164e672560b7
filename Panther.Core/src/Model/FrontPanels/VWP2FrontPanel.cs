/*
 * Groups the VWP2 front panel's backlight and display children, builds both through the
 * configuration's model builder in Create and drops them on close. AcceptChanges goes to both
 * children, so Create must have run first.
 */
using Panther.Core.Devices;

namespace Panther.Core.Model.FrontPanels
{
    /// <summary>
    /// VWP2 front panel ("FrontPanel") with its backlight and display; both are null until
    /// Create runs.
    /// </summary>
    public class VWP2FrontPanel : DeviceModel
    {
        public void Create(DeviceConfiguration configuration)
        {
            Configuration = configuration;
            Backlight = Configuration.ModelBuilder.Create<VWP2FrontPanelBacklight>(Configuration);
            Display = Configuration.ModelBuilder.Create<VWP2FrontPanelDisplay>(Configuration);
        }

        protected override void OnClosed()
        {
            // The children are released before the base close runs.
            Backlight = null;
            Display = null;

            base.OnClosed();
        }

        public override string FullName { get => "FrontPanel"; set => base.FullName = value; }

        public VWP2FrontPanelBacklight Backlight { get; set; }

        public VWP2FrontPanelDisplay Display { get; set; }

        /// <summary>
        /// Only the two children accept their changes; the base implementation is not called.
        /// </summary>
        public override void AcceptChanges()
        {
            Backlight.AcceptChanges();
            Display.AcceptChanges();
        }
    }
}
