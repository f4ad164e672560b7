/*
 * Fills in default system settings for a new VWP2S3 configuration by overriding the VWP2S17
 * factory's OnConfigure hook, without calling base.OnConfigure.
 */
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
			Configuration.SystemSettings.ModelNumber = LocalStrings.VWP2S3_ModelID;
			// The model name and the software name below both come from the configuration's
			// variant name.
			Configuration.SystemSettings.ModelName = Configuration.Variant.Name;
			Configuration.SystemSettings.SoftwareName = Configuration.Variant.Name;
			Configuration.SystemSettings.SoftwareVersion = LocalStrings.VWP2S3_Software_Version;
			// Stored as a fixed string rather than a parsed date value.
			Configuration.SystemSettings.SoftwareDate = "Jun  1 2023 00:00:00";
			// Version.Parse throws if the literal is malformed.
			Configuration.SystemSettings.APIVersion = Version.Parse("5.0.0");
			// This model supports only one canvas and one layout.
			Configuration.SystemSettings.MaxCanvases = 1;
			Configuration.SystemSettings.MaxLayouts = 1;
        }
    }
}
