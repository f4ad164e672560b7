/*
 * Sets the system settings for a model with four canvases and four layouts. Only OnConfigure is
 * overridden; every other hook is left to the base factory.
 */
using Panther.Core.Resources;

namespace Panther.Core.Configurations
{
    public class VWP1S6ConfigurationFactory : BaseConfigurationFactory
    {
        #region Configuration

        protected override void OnConfigure()
        {
            Configuration.SystemSettings.ModelNumber = LocalStrings.VWP1S6_ModelID;
            Configuration.SystemSettings.ModelName = Configuration.Variant.Name;
            Configuration.SystemSettings.SoftwareName = Configuration.Variant.Name;
            Configuration.SystemSettings.SoftwareVersion = LocalStrings.VWP1S6_Software_Version;
            Configuration.SystemSettings.SoftwareDate = "Jul 11 2019 10:29:39";
            // System.Version.Parse throws if this text is malformed.
            Configuration.SystemSettings.APIVersion = System.Version.Parse("4.10.15110");

            Configuration.SystemSettings.MaxCanvases = 4;
            Configuration.SystemSettings.MaxLayouts = 4;
        }

        #endregion
    }
}
