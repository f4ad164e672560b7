namespace Panther.Core.Model.ProductCode
{
    /// <summary>
    /// Export record of a VPS7 configuration; the images are attached when the export is generated.
    /// </summary>
    public class VPS7ConfigurationExport : VWPConfigurationExport
    {
        public VPS7ConfigurationExport(string productCode, string deviceModelName, string configurationName)
            : base(productCode, deviceModelName, configurationName, null, null)
        {
        }
    }
}
