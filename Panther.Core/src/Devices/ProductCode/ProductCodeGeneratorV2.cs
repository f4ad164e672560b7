/*
 * Builds and parses version-2 product codes. These have the same model, version and 17 slot
 * characters as version 1, followed by four option characters. The four characters are filter,
 * redundancy combined with power class, power class, and the enforced 700 W PSU flag.
 * LoadProductCode writes the decoded values back into the shared ConfigurationViewModel.
 */
using System.Text;
using System.Text.RegularExpressions;

namespace Panther.Core.Devices.ProductCode
{
    public class ProductCodeGeneratorV2 : ProductCodeGeneratorBase
    {
        public ProductCodeGeneratorV2()
        {
            ProductCodeVersion = 2;
            // 21 = 17 slot characters + 4 option characters.
            ProductCodeDataLength = 21;
        }

        public override string GenerateProductCode(string productCodeModelNumber)
        {
            var sb = new StringBuilder(productCodeModelNumber);

            sb.Append(ProductCodeVersion); // Product code version number

            //Add slot product codes
            sb.Append(ConfigurationViewModel.GenerateSlotProductCodes());

            // Add PSU filter and redundancy code
            sb.Append(ConfigurationViewModel.HasFilterAssembly ? "F" : "0");
            // The 400 W threshold is strict. A redundant PSU at 500 W gives "Q", a redundant PSU
            // at exactly 400 W gives "P", and no redundant PSU gives "0" at any power.
            sb.Append(ConfigurationViewModel.HasRedundantPSU
                              ? ConfigurationViewModel.RequiredPowerWatts > 400 ? "Q" : "P"
                              : "0");
            // Written regardless of redundancy. For example, 500 W without redundancy gives "0"
            // then "S".
            sb.Append(ConfigurationViewModel.RequiredPowerWatts > 400 ? "S" : "R");
            sb.Append(ConfigurationViewModel.Is700WPsuEnforced ? "1" : "0");

            return sb.ToString();
        }

        public override LoadProductCodeResult LoadProductCode(string productCode)
        {
            // Four option characters here, against two in version 1, so a version-1 code fails
            // this match on length as well as on the version digit.
            Match match = Regex.Match(productCode, $"{ProductCodeModelNumber}{ProductCodeVersion}(?<SLOTCODES>[0-9A-Z]{{17}})(?<OPTIONS>[0-9A-Z]{{4}})$");

            if (match.Success)
            {
                string slotProductCodes = match.Groups["SLOTCODES"].Value;
                char[] systemOptions = match.Groups["OPTIONS"].Value.ToCharArray();

                //Load slot product codes
                if (!ConfigurationViewModel.LoadSlotsFromProductCode(slotProductCodes))
                {
                    return LoadProductCodeResult.ModuleNotSupported;
                }
                ConfigurationViewModel.HasFilterAssembly = systemOptions[0] == 'F';
                // Both 'P' and 'Q' mean redundant, because the power class encoded in 'Q' is not
                // what this flag stores.
                ConfigurationViewModel.HasRedundantPSU = systemOptions[1] == 'P' || systemOptions[1] == 'Q';
                ConfigurationViewModel.Is700WPsuEnforced = systemOptions[3] == '1';

                return LoadProductCodeResult.Success;
            }

            return LoadProductCodeResult.Invalid;
        }
    }
}
