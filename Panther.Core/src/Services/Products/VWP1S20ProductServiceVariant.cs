/*
 * Fills FileExtension with the same VWP extension string that the VWP1SXX base uses, so this
 * variant adds nothing beyond the inherited setup.
 */
using Panther.Core.Resources;

namespace Panther.Core.Services.Products
{
    public class VWP1S20ProductServiceVariant : VWP1SXXProductServiceVariant
    {
        //--------------------------------------------------------------
        #region Class Member Overrides
        //--------------------------------------------------------------
        public override string FileExtension { get; set; } = LocalStrings.Vendor_VWP_FileExtension;
        #endregion Class Member Overrides
    }
}
