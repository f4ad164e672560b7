/*
 * Builds the export data for one product variant. The base constructor first stores the codes,
 * names and image bytes; this constructor then replaces the product description and appends a
 * software note and a warranty note to the additional-information list.
 */
using Panther.PDFExport.Model;

namespace Panther.PDFExport.Model
{
    public class VWP2ConfigurationExport : VWPConfigurationExport
    {
        private readonly string WarrantyStatement = "Five year manufacturer warranty included, http://vendor.example/warranty.";
        private readonly string SoftwareStatement = "CORIOgrapher and CORIOdiscover software included via download from vendor.example.";
        private readonly string VWP2ProductDescription = "CM2-547 CORIOmaster2 completely assembled and tested system includes:";
        public VWP2ConfigurationExport(string productCode, string deviceModelName, string configurationName, byte[] companyLogo, byte[] configImage)
        : base(productCode, deviceModelName, configurationName, companyLogo, configImage)
        {
            ProductDescription = VWP2ProductDescription;
            // These two calls run in this order, so the software note comes before the warranty
            // note, after any entries already in the list.
            AdditionalInformation.Add(SoftwareStatement);
            AdditionalInformation.Add(WarrantyStatement);
        }
    }
}
