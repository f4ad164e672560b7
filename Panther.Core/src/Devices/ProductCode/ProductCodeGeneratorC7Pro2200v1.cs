/*
 * Builds and parses VPS10 product codes that have eight data characters after the version: board,
 * processor, reference lock, three slot codes and two option characters. GenerateProductCode draws
 * the codes and option flags from the configuration view model. LoadProductCode splits a code with
 * a regular expression and writes each part back into that view model.
 */
using System.Text;
using System.Text.RegularExpressions;
using Panther.Core.ViewModels;
using Panther.Core.ViewModels.ConfigurationEditor;

namespace Panther.Core.Devices.ProductCode;

//[Model]-[version][MBCODE][CPUCODE][REFLOCKCODE][SLOTCODES][OPTIONS]

public class ProductCodeGeneratorC7Pro2200v1 : ProductCodeGeneratorBase
{
    /* VPS10 - VPS10 model name
     * 1 - Product code version 1
     * F - Filter assembly option code
     * P - Redundant PSU
     */

    public ProductCodeGeneratorC7Pro2200v1()
    {
        this.ProductCodeVersion = 1;
        this.ProductCodeDataLength = 8;
    }
    
    public override string ProductCodeModelNumber => $"{Resources.LocalStrings.VPS10_ModelID}-";

    public override string GenerateProductCode()
    {
        var sb = new StringBuilder(this.ProductCodeModelNumber);
        sb.Append(this.ProductCodeVersion);
        sb.Append(this.ConfigurationViewModel.GenerateMainBoardCode());
        sb.Append(this.ConfigurationViewModel.GenerateSlotProductCodes());
        sb.Append(this.ConfigurationViewModel.HasFilterAssembly ? "F" : "0");
        // This is the second option position: 'P' for a redundant power supply, '0' otherwise. The
        // position matters because LoadProductCode reads the options by index.
        sb.Append(this.ConfigurationViewModel.HasRedundantPSU ? "P" : "0");

        return sb.ToString();
    }

    public override LoadProductCodeResult LoadProductCode(string productCode)
    {
        // Example: the prefix and version followed by "ABC123F0" gives board A, processor B,
        // reference lock C and slots 123, with filter assembly on and redundant PSU off.
        var match = Regex.Match(productCode, this.ProductCodeModelNumber + this.ProductCodeVersion + @"(?<MBCODE>[0-9A-Z])(?<CPUCODE>[0-9A-Z])(?<REFLOCKCODE>[0-9A-Z])(?<SLOTCODES>[0-9A-Z]{3})(?<OPTIONS>[0-9A-Z]{2})$");
        if (match.Success)
        {
            var processorCode = match.Groups["CPUCODE"].Value;
            var motherboardCode = match.Groups["MBCODE"].Value;
            var slotCodes = match.Groups["SLOTCODES"].Value;
            var options = match.Groups["OPTIONS"].Value.ToCharArray();

            if (!this.ConfigurationViewModel.TryLoadCPUFromProductCode(processorCode))
                return LoadProductCodeResult.CPUNotSupported;
            if (!this.ConfigurationViewModel.TryLoadMainBoardFromProductCode(motherboardCode))
                return LoadProductCodeResult.MainBoardNotSupported;
            // Checks run processor, then board, then slots, and return at the first failure. Parts
            // loaded earlier stay loaded, and the option flags stay unchanged.
            if (!this.ConfigurationViewModel.TryLoadSlotsFromProductCode(slotCodes))
                return LoadProductCodeResult.ModuleNotSupported;

            this.ConfigurationViewModel.HasFilterAssembly = options[0] == 'F';
            this.ConfigurationViewModel.HasRedundantPSU = options[1] == 'P';
            
            return LoadProductCodeResult.Success;
        }
        return LoadProductCodeResult.Invalid;
    }
}
