/*
 * Derived factory that replaces only OnConfigure, with its own model ID, software details and API
 * version. Resolutions and fixed windows still come from VWP2S17ConfigurationFactory.
 */
using System;
using Panther.Core.Resources;

namespace Panther.Core.Configurations
{
    public class VWP2S17Mk2ConfigurationFactory : VWP2S17ConfigurationFactory 
    {
        #region Configuration

        protected override void OnConfigure()
        {
            Configuration.SystemSettings.ModelNumber = LocalStrings.VWP2S17Mk2_ModelID;
            Configuration.SystemSettings.ModelName = Configuration.Variant.Name;
            Configuration.SystemSettings.SoftwareName = Configuration.Variant.Name;
            Configuration.SystemSettings.SoftwareVersion = LocalStrings.VWP2S17Mk2_Software_Version;
            Configuration.SystemSettings.SoftwareDate = "Aug  1 2023 00:00:00";
            Configuration.SystemSettings.APIVersion = System.Version.Parse("6.0.0");

            // The limits match the parent's three canvases and three layouts.
            Configuration.SystemSettings.MaxCanvases = 3;
            Configuration.SystemSettings.MaxLayouts = 3;
        }

        #endregion

    }
}
