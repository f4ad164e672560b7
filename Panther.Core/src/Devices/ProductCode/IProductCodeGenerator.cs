/*
 * Generates, loads and validates product code strings for a configuration view model, and returns
 * typed results. The version, total length and model number describe the code format.
 */
using Panther.Core.ViewModels.ConfigurationEditor;

namespace Panther.Core.Devices.ProductCode;

public interface IProductCodeGenerator
{
    #region properties

    IConfigurationViewModel ConfigurationViewModel { get; set; }

    int ProductCodeVersion { get; }

    int ProductCodeTotalLength { get; }

    string ProductCodeModelNumber { get; }

    #endregion properties

    #region methods

    string GenerateProductCode();
    LoadProductCodeResult LoadProductCode(string productCode);
    ValidateProductCodeResult ValidateProductCode(string productCode);

    #endregion methods
}
