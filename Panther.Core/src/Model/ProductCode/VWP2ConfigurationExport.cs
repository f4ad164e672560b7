/*
 * Builds an export from the five constructor arguments passed to the base export, then sets this
 * export's product description and appends two fixed text lines to its additional information.
 */
namespace Panther.Core.Model.ProductCode
{
    public class VWP2ConfigurationExport : VWPConfigurationExport
    {
        private readonly string WarrantyStatement = $"Five year manufacturer warranty included, http://vendor.example/warranty.";
        private readonly string SoftwareStatement = $"CORIOgrapher and CORIOdiscover software included via download from vendor.example.";
        private readonly string VWP2ProductDescription = $"CM2-547 CORIOmaster2 completely assembled and tested system includes:";
        
        public VWP2ConfigurationExport(string productCode, string deviceModelName, string configurationName,
                                            byte[] companyLogo, byte[] configImage)
                                                                        : base(productCode, deviceModelName,
                                                                                configurationName, companyLogo, configImage)
        {
            // This assignment runs after the base constructor, so it replaces any description the
            // base set.
            ProductDescription = VWP2ProductDescription;
            // AdditionalInformation must be non-null by now, or Add throws; the software line goes
            // before the warranty line.
            AdditionalInformation.Add(SoftwareStatement);
            AdditionalInformation.Add(WarrantyStatement);
        }
    }
}
