/*
 * Supplies shared length and prefix checks for product code generators. A code is a model prefix,
 * one version character, then a fixed number of data characters that each subclass sets.
 */
using Panther.Core.ViewModels;
using Panther.Core.ViewModels.ConfigurationEditor;

namespace Panther.Core.Devices.ProductCode;

public abstract class ProductCodeGeneratorBase : IProductCodeGenerator
{
    public abstract string ProductCodeModelNumber { get; }
    public int ProductCodeVersion { get; protected set; }
    protected int ProductCodeDataLength { get; set; }

    /// <summary>
    /// Example: a 5-character prefix with 4 data characters expects 10 characters in total.
    /// </summary>
    public int ProductCodeTotalLength => this.ProductCodeModelNumber.Length + 1 + this.ProductCodeDataLength;

    public IConfigurationViewModel ConfigurationViewModel { get; set; }
    public abstract string GenerateProductCode();

    public virtual ValidateProductCodeResult ValidateProductCode(string productCode)
    {
        // Length is checked before the prefix, so a wrong-length code reports TooShort or TooLong
        // even when it belongs to another product.
        if (productCode.Length < this.ProductCodeTotalLength)
            return ValidateProductCodeResult.TooShort;
        if (productCode.Length > this.ProductCodeTotalLength)
            return ValidateProductCodeResult.TooLong;
        if (!productCode.StartsWith(this.ProductCodeModelNumber))
            return ValidateProductCodeResult.IncorrectProduct;
        return ValidateProductCodeResult.Success;
    }

    public abstract LoadProductCodeResult LoadProductCode(string productCode);
}
