/*
 * Declares one variant-info class per product, each deriving from BaseProductVariantInfo and
 * returning a fixed model-number string. Only MWPProductVariantInfo overrides ValidateModelNumber,
 * to accept a whole family of model numbers by prefix; every other class keeps the base class's
 * validation unchanged.
 */
namespace Panther.Core.Devices.Variants
{
    using System;
    using Panther.Core.Resources;

    public class VWP1S20ProductVariantInfo : BaseProductVariantInfo
    {
        public override string ModelNumber => "C3-540";
    }

    public class VWP1S6ProductVariantInfo : BaseProductVariantInfo
    {
        public override string ModelNumber => "C3-510";
    }

    public class VWP1S4ProductVariantInfo : BaseProductVariantInfo
    {
        public override string ModelNumber => "C3-503";
    }

    public class VWP2S17ProductVariantInfo : BaseProductVariantInfo
    {
        public override string ModelNumber => "CM2-547";
    }

    public class VWP2S17m4ProductVariantInfo : BaseProductVariantInfo
    {
        public override string ModelNumber => "CM2-547-m4";
    }

    public class VWP2S17m5ProductVariantInfo : BaseProductVariantInfo
    {
        public override string ModelNumber => "CM2-547-m5";
    }

    public class VWP2S3m4ProductVariantInfo : BaseProductVariantInfo
    {
        public override string ModelNumber => "CM2-541-m4";
    }

    public class MWPProductVariantInfo : BaseProductVariantInfo
    {
        public override string ModelNumber => "MWP-";

        /// <inheritdoc/>
        public override bool ValidateModelNumber(string modelNumber)
        {
            // Any model number that begins with "MWP-" matches, so "MWP-100" passes while "MWP"
            // alone does not. The single-argument StartsWith compares using the current culture,
            // and a null modelNumber throws here.
            return modelNumber.StartsWith(this.ModelNumber);
        }
    }

    public class EZTVVWP16ProductVariantInfo : BaseProductVariantInfo
    {
        public override string ModelNumber => "VWP-16";
    }

    public class EZTVVWP6ProductVariantInfo : BaseProductVariantInfo
    {
        public override string ModelNumber => "VWP-6";
    }

    public class EZTVVWP3ProductVariantInfo : BaseProductVariantInfo
    {
        public override string ModelNumber => "VWP-3";
    }
}
