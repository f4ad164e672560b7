namespace Panther.Core.Model.ProductCode
{
    /// <summary>
    /// Export record of a VWP2S3 configuration; the images are attached when the export is generated.
    /// </summary>
    public class VWP2S3ConfigurationExport : VWP2ConfigurationExport
    {
        public VWP2S3ConfigurationExport(string productCode, string deviceModelName, string configurationName)
            : base(productCode, deviceModelName, configurationName, null, null)
        {
        }
    }
}
