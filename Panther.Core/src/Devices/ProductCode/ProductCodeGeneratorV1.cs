/*
 * Builds and parses version-1 product codes. A code is the model number, the version digit, 17
 * slot characters taken from the shared ConfigurationViewModel, and two option characters for the
 * filter and redundant PSU. LoadProductCode reverses GenerateProductCode, writing the decoded
 * slots and flags back into that same view model.
 */
using System.Text;
using System.Text.RegularExpressions;

namespace Panther.Core.Devices.ProductCode
{
    public class ProductCodeGeneratorV1 : ProductCodeGeneratorBase
    {
        public ProductCodeGeneratorV1()
        {
            ProductCodeVersion = 1;
            // 19 = 17 slot characters + 2 option characters.
            ProductCodeDataLength = 19;
        }

        public override string GenerateProductCode(string productCodeModelNumber)
        {
            var sb = new StringBuilder(productCodeModelNumber);

            sb.Append(ProductCodeVersion); // Product code version number

            //Add slot product codes
            sb.Append(ConfigurationViewModel.GenerateSlotProductCodes());

            // Add PSU filter and redundancy code
            sb.Append(ConfigurationViewModel.HasFilterAssembly ? "F" : "0");
            sb.Append(ConfigurationViewModel.HasRedundantPSU ? "P" : "0");

            return sb.ToString();
        }

        public override LoadProductCodeResult LoadProductCode(string productCode)
        {
            // The doubled braces become {17} and {2} in the pattern. The pattern is anchored only
            // at the end, so text before the model number does not stop a match. For example, a
            // model number and version "1", then 17 slot characters, then "F0" matches with the
            // filter on and no redundant PSU.
            Match match = Regex.Match(productCode, $"{ProductCodeModelNumber}{ProductCodeVersion}(?<SLOTCODES>[0-9A-Z]{{17}})(?<OPTIONS>[0-9A-Z]{{2}})$");

            if (match.Success)
            {
                string slotProductCodes = match.Groups["SLOTCODES"].Value;
                char[] systemOptions = match.Groups["OPTIONS"].Value.ToCharArray();

                //Load slot product codes
                if (!ConfigurationViewModel.LoadSlotsFromProductCode(slotProductCodes))
                {
                    // Returns before the option flags are assigned, so on this path
                    // HasFilterAssembly and HasRedundantPSU keep their previous values.
                    return LoadProductCodeResult.ModuleNotSupported;
                }
                // Any character other than 'F' (or 'P' below) reads as false, not as invalid.
                ConfigurationViewModel.HasFilterAssembly = systemOptions[0] == 'F';
                ConfigurationViewModel.HasRedundantPSU = systemOptions[1] == 'P';


                return LoadProductCodeResult.Success;
            }

            return LoadProductCodeResult.Invalid;
        }
    }
}
