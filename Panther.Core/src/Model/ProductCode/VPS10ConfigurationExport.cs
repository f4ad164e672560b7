namespace Panther.Core.Model.ProductCode
{
    /// <summary>
    /// Export record of a VPS10 configuration; the images are attached when the export is generated.
    /// </summary>
    public class VPS10ConfigurationExport : VWPConfigurationExport
    {
        public VPS10ConfigurationExport(string productCode, string deviceModelName, string configurationName)
            : base(productCode, deviceModelName, configurationName, null, null)
        {
        }
    }
}
