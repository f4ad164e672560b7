/*
 * Generator used for unknown products or versions: it yields only the "NONE-" prefix, and
 * validation and loading report UnSupported without reading the code.
 */
namespace Panther.Core.Devices.ProductCode;

public class ProductCodeGeneratorNotSupported : ProductCodeGeneratorBase
{
    public override string ProductCodeModelNumber => "NONE-";
    public override string GenerateProductCode() => this.ProductCodeModelNumber;

    public override ValidateProductCodeResult ValidateProductCode(string productCode) => ValidateProductCodeResult.UnSupported;
    public override LoadProductCodeResult LoadProductCode(string productCode) => LoadProductCodeResult.UnSupported;
}
