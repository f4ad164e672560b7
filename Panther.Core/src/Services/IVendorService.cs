/*
 * Holds the current vendor as a property that can be read and replaced.
 */
namespace Panther.Core.Services
{
    public interface IVendorService
    {
        VendorBase Vendor { get; set; }
    }
}
