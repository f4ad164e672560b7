/*
 * Outcomes of validating a product code, including length and product mismatches.
 */
namespace Panther.Core.Devices.ProductCode;

public enum ValidateProductCodeResult
{
    Success,
    TooShort,
    TooLong,
    IncorrectProduct,
    UnSupported
}
