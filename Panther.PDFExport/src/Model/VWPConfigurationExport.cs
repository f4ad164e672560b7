/*
 * Holds the data for a configuration export: codes, names, logo and image bytes, a parts list and
 * extra text lines. The constructor copies its arguments into properties unchanged.
 */
using System.Collections.Generic;

namespace Panther.Core.Model.ProductCode
{
    public class VWPConfigurationExport
    {
        public byte[] CompanyLogo { get; set; }
        public byte[] ConfigurationImage { get; set; }
        public string ProductCode { get; set; }
        /// <summary>
        /// The base constructor never sets this, so it stays null unless a subclass assigns it.
        /// </summary>
        public string ProductDescription { get; protected set; }
        public string DeviceModelName { get; set; }
        public string ConfiguationName { get; set; }
        /// <summary>
        /// The dictionary starts empty, so entries can be added without creating it first.
        /// </summary>
        public Dictionary<string, int> PartsList { get; set; } = new Dictionary<string, int>();
        /// <summary>
        /// Only subclasses can replace the list, but anyone holding a reference can add to it.
        /// </summary>
        public List<string> AdditionalInformation { get; protected set; } = new List<string>();
        public VWPConfigurationExport(string productCode, string deviceModelName, string configurationName, byte[] companyLogo, byte[] configImage)
        {
            ProductCode = productCode;
            DeviceModelName = deviceModelName;
            CompanyLogo = companyLogo;
            ConfigurationImage = configImage;
            ConfiguationName = configurationName;
        }

    }
}
