/*
 * Configures the base factory for this model. OnConfigure fills model number and software version
 * from LocalStrings, model name from the variant, API version 1.0.16, and four canvases and
 * layouts.
 */
using Panther.Core.Resources;

namespace Panther.Core.Configurations
{
    public class VPS10ConfigurationFactory : BaseConfigurationFactory
    {
        protected override void OnConfigure()
        {
            Configuration.SystemSettings.ModelNumber = LocalStrings.VPS10_ModelID;
            Configuration.SystemSettings.ModelName = Configuration.Variant.Name;
            Configuration.SystemSettings.SoftwareVersion = LocalStrings.VPS10_Software_Version;
            Configuration.SystemSettings.SoftwareDate = "Jan 1 2025 00:00:00";
            Configuration.SystemSettings.APIVersion = new System.Version(1, 0, 16);
            // OnCreateLayoutsAndCanvases runs after OnConfigure and reads this, giving four canvas
            // and layout pairs.
            Configuration.SystemSettings.MaxCanvases = 4;
            Configuration.SystemSettings.MaxLayouts = 4;
        }

        protected override void OnCreateResolutions()
        {
            // Standard resolutions come from this resource, then custom ones from 1000.
            CreateResolutionsFromEmbeddedResource("Resolutions Default C7-PRO.xml");
            CreateCustomResolutions();
        }
    }
}
