/*
 * Builds and parses VPS7 product codes that have four data characters after the version: main
 * board, processor, reference lock and one option character. GenerateProductCode asks the
 * configuration view model for the board and slot codes. LoadProductCode splits a code with a
 * regular expression and writes each part back into the same view model.
 */
using System.Text;
using System.Text.RegularExpressions;
using Panther.Core.ViewModels;
using Panther.Core.ViewModels.ConfigurationEditor;

namespace Panther.Core.Devices.ProductCode;

//[Model]-[version][MBCODE][CPUCODE][REFLOCKCODE][OPTIONS]

public class ProductCodeGeneratorC7Pro1200v1 : ProductCodeGeneratorBase
{
    /* VPS7 - C7PRO1200 model name
     * 1 - Product code version 1
     * F - Filter assembly option code
     */

    public ProductCodeGeneratorC7Pro1200v1()
    {
        this.ProductCodeVersion = 1;
        this.ProductCodeDataLength = 4;
    }
    
    public override string ProductCodeModelNumber => $"{Resources.LocalStrings.VPS7_ModelID}-";

    public override string GenerateProductCode()
    {
        var sb = new StringBuilder(this.ProductCodeModelNumber);
        sb.Append(this.ProductCodeVersion);
        sb.Append(this.ConfigurationViewModel.GenerateMainBoardCode());
        sb.Append(this.ConfigurationViewModel.GenerateSlotProductCodes());
        // 'F' marks a filter assembly, and '0' fills the option position otherwise.
        sb.Append(this.ConfigurationViewModel.HasFilterAssembly ? "F" : "0");

        return sb.ToString();
    }

    public override LoadProductCodeResult LoadProductCode(string productCode)
    {
        // Example: the prefix and version followed by "ABCF" gives board A, processor B, reference
        // lock C and option F.
        var match = Regex.Match(productCode, this.ProductCodeModelNumber + this.ProductCodeVersion + @"(?<MBCODE>[0-9A-Z])(?<CPUCODE>[0-9A-Z])(?<REFLOCKCODE>[0-9A-Z])(?<OPTIONS>[0-9A-Z]{1})$");
        if (match.Success)
        {
            var processorCode = match.Groups["CPUCODE"].Value;
            var motherboardCode = match.Groups["MBCODE"].Value;
            var options = match.Groups["OPTIONS"].Value.ToCharArray();

            // The processor is loaded before the main board, and each failure returns at once. A
            // board failure therefore leaves the processor already loaded and the filter flag
            // unchanged.
            if (!this.ConfigurationViewModel.TryLoadCPUFromProductCode(processorCode))
                return LoadProductCodeResult.CPUNotSupported;
            if (!this.ConfigurationViewModel.TryLoadMainBoardFromProductCode(motherboardCode))
                return LoadProductCodeResult.MainBoardNotSupported;
            
            this.ConfigurationViewModel.HasFilterAssembly = options[0] == 'F';
            
            return LoadProductCodeResult.Success;
        }
        return LoadProductCodeResult.Invalid;
    }
}
