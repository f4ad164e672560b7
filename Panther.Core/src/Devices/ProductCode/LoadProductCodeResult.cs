/*
 * Outcomes of loading a product code; Success is the zero default.
 */
namespace Panther.Core.Devices.ProductCode;

public enum LoadProductCodeResult
{
    Success,
    Invalid,
    ModuleNotSupported,
    UnSupported,
    CPUNotSupported,
    MainBoardNotSupported
}
