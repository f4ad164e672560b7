using System;
using Panther.Core.Resources;

namespace Panther.Core.Configurations
{
    /// <summary>
    /// The Mk2 keeps the parent's resolution and fixed window setup and only changes the model
    /// identity and API version.
    /// </summary>
    public class VWP2S17Mk2ConfigurationFactory : VWP2S17ConfigurationFactory 
    {
        #region Configuration

        protected override void OnConfigure()
        {
            Configuration.SystemSettings.Model_Number = LocalStrings.VWP2S17Mk2_ModelID;
            Configuration.SystemSettings.Model_Name = Configuration.Variant.Name;
            Configuration.SystemSettings.Software_Name = Configuration.Variant.Name;
            Configuration.SystemSettings.Software_Version = LocalStrings.VWP2S17Mk2_Software_Version;
            Configuration.SystemSettings.Software_Date = "Aug  1 2023 00:00:00";
            Configuration.SystemSettings.API_Version = System.Version.Parse("6.0.0");

            Configuration.SystemSettings.MaxCanvases = 3;
            Configuration.SystemSettings.MaxLayouts = 3;
        }

        #endregion

    }
}
