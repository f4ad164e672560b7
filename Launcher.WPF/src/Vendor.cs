/*
 * Declares the vendor that App assigns to the vendor service, whose supported product variants are
 * the two listed in its constructor.
 */
using System.Collections.Generic;
using Panther.Core.Devices.Variants;
using Panther.Core.Services;

namespace Launcher.WPF
{
    public class Vendor : VendorBase
    {
        public Vendor()
        {
            SupportedProductVariants = new List<BaseProductVariantInfo>()
            {
                new VPS10ProductVariantInfo(),
                new VPS7ProductVariantInfo()
            };
        }
    }
}
