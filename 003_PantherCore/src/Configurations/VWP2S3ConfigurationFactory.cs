using System;
using Panther.Core.Resources;

namespace Panther.Core.Configurations
{
	public class VWP2S3ConfigurationFactory : VWP2S17ConfigurationFactory
	{
		//-------------------------------------------------------------------------------------------------
		protected override void OnConfigure()
		{
			// Default system settings for a new VWP2S3 configuration.
			Configuration.SystemSettings.Model_Number = LocalStrings.VWP2S3_ModelID;
			Configuration.SystemSettings.Model_Name = Configuration.Variant.Name;
			Configuration.SystemSettings.Software_Name = Configuration.Variant.Name;
			Configuration.SystemSettings.Software_Version = LocalStrings.VWP2S3_Software_Version;
			Configuration.SystemSettings.Software_Date = "Jun  1 2023 00:00:00";
			Configuration.SystemSettings.API_Version = Version.Parse("5.0.0");
			// This model supports only one canvas and one layout.
			Configuration.SystemSettings.MaxCanvases = 1;
			Configuration.SystemSettings.MaxLayouts = 1;
        }
    }
}
