/*
 * Holds the product variant chosen from a device model number and forwards landing-page lookups to
 * it. SetupFor must run before GetLandingPageForUserRole. Replacing the variant cleans up the old
 * one and initialises the new one.
 */
using MvvmCross.IoC;
using Panther.Core.MVVM;
using Panther.Core.Model;
using Panther.Core.Resources;
using Panther.Core.Services.Products;
using System;

namespace Panther.Core.Services
{
    public class ProductService : ObservableObject, IProductService
    {
        private ProductServiceVariantBase _product;

        public ProductServiceVariantBase Product
        {
            get => _product;
            private set
            {
                _product?.CleanUp();
                _product = value;
                _product?.Initialise();
                RaisePropertyChanged();
            }
        }

        public void SetupFor(string modelNumber)
        {
            // Prefixes are checked in order, so the first match wins. An unknown model throws and
            // leaves the current variant in place.
            if (modelNumber.StartsWith(LocalStrings.VPS10_ModelID))
                Product = Providers.ObjectCreator.Create<VPS10ProductServiceVariant>();
            else if (modelNumber.StartsWith(LocalStrings.VPS7_ModelID))
                Product = Providers.ObjectCreator.Create<VPS7ProductServiceVariant>();
            else
                throw new NotSupportedException("Unsupported product!");
        }

        public Type GetLandingPageForUserRole(UserRole userRole)
        {
            return Product.GetLandingPageForUserRole(userRole);
        }
    }
}
