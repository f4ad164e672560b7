/*
 * Concrete variant that uses the VWP1SXX setup with no changes.
 */
namespace Panther.Core.Services.Products
{
    public class VWP1S6ProductServiceVariant : VWP1SXXProductServiceVariant
    {
    }
}
