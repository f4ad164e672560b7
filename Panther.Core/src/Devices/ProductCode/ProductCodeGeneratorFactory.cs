/*
 * Picks the product code generator for a product view model and code version. Any other product or
 * version falls back to the not-supported generator. Each generator is built through ObjectCreator
 * with the configuration view model.
 */
using Panther.Core.ViewModels.ConfigurationEditor;
using Panther.Core.Resources;
using Panther.Core.ViewModels;
using Panther.Core.Providers;

namespace Panther.Core.Devices.ProductCode;

public static class ProductCodeGeneratorFactory
{
    public static IProductCodeGenerator Create(int productCodeVersion, BaseProductViewModel selectedProduct,
        IConfigurationViewModel configurationViewModel)
    {
        // Pattern checks use the runtime type, so a null product matches neither check and reaches
        // the fallback.
        if (selectedProduct is C7PRO2200ProductViewModel)
        {
            var result = productCodeVersion switch
            {
                1 => (IProductCodeGenerator)ObjectCreator.Create<ProductCodeGeneratorC7Pro2200v1>(new { configurationViewModel }),
                _ => ObjectCreator.Create<ProductCodeGeneratorNotSupported>(new { configurationViewModel })
            };
        
            return result;
        }
        if (selectedProduct is C7PRO1200ProductViewModel)
        {
            var result = productCodeVersion switch
            {
                1 => (IProductCodeGenerator)ObjectCreator.Create<ProductCodeGeneratorC7Pro1200v1>(new { configurationViewModel }),
                _ => ObjectCreator.Create<ProductCodeGeneratorNotSupported>(new { configurationViewModel })
            };
        
            return result;
        }
        else
        {
            return ObjectCreator.Create<ProductCodeGeneratorNotSupported>(new { configurationViewModel });
        }
    }
}
