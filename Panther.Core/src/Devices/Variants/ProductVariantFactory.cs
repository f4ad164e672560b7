/*
 * Maps a model ID to a new product variant through ObjectCreator, with UnknownProductVariant as
 * the fallback for any ID that matches neither known model.
 */
using Panther.Core.Model;
using Panther.Core.Providers;
using Panther.Core.Resources;

namespace Panther.Core.Devices.Variants
{
    public static class ProductVariantFactory
    {
        public static BaseProductVariant Create(string modelID)
        {
            // string.Equals here is an ordinal, case-sensitive comparison, so "vps10"-style case
            // variants fall through to Unknown. A null modelID throws.
            if (modelID.Equals(LocalStrings.VPS10_ModelID))
            {
                return ObjectCreator.Create<VPS10ProductVariant>();
            }                    
            if (modelID.Equals(LocalStrings.VPS7_ModelID))
            {
                return ObjectCreator.Create<VPS7ProductVariant>();
            }
            return ObjectCreator.Create<UnknownProductVariant>();
        }

      
    }
}
