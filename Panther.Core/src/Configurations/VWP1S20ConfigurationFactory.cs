/*
 * Fills in the system settings for this model when the base factory calls OnConfigure. Model and
 * software identifiers come from localized strings and the variant name, along with a fixed build
 * stamp and API version, and both canvases and layouts are limited to four.
 */
using Panther.Core.Resources;
using System;

namespace Panther.Core.Configurations
{
  public class VWP1S20ConfigurationFactory : BaseConfigurationFactory
  {
    protected override void OnConfigure()
    {
      Configuration.SystemSettings.ModelNumber = LocalStrings.VWP1S20_ModelID;
      Configuration.SystemSettings.ModelName = Configuration.Variant.Name;
      Configuration.SystemSettings.SoftwareName = Configuration.Variant.Name;
      Configuration.SystemSettings.SoftwareVersion = LocalStrings.VWP1S20_Software_Version;
      Configuration.SystemSettings.SoftwareDate = "Jul 11 2019 10:29:39";
      Configuration.SystemSettings.APIVersion = new Version("4.10.15110");
      Configuration.SystemSettings.MaxCanvases = 4;
      Configuration.SystemSettings.MaxLayouts = 4;
    }
  }
}
