/*
 * A product variant built on the VWP2S17 variant, with its own name and model ID, no front-panel
 * backlight, and one output group.
 */
using Panther.Core.Resources;

namespace Panther.Core.Devices.Variants
{
    public class VWP2S3ProductVariant : VWP2S17ProductVariant
    {
        public VWP2S3ProductVariant()
        {
            Name = LocalStrings.VWP2S3_Name;
            Model = LocalStrings.VWP2S3_ModelID;
            HasFrontPanelBacklight = false;
        }

        protected override void CreateOutputGroups()
        {
            // Only this group is added; the base CreateOutputGroups is not called.
            OutputGroups.Add(new OutputGroup(17, 3));

        }
    }
}
