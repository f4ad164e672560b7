using System;

using Panther.Core.Model;
using Panther.Core.Services.Products;

namespace Panther.Core.Services
{
    /// <summary>
    /// Chooses the product-specific variant that later rules go through, so SetupFor must run
    /// before Product is read.
    /// </summary>
    public interface IProductService
    {
        /// <summary>
        /// Selects the product service best matching the given product to apply product specifc things like window limiting rules etc.
        /// </summary>
        void SetupFor(string modelNumber);

        /// <summary>
        /// Current product service being used.
        /// </summary>
        ProductServiceVariantBase Product { get; }

        /// <summary>
        /// Gets the type of the landing page.
        /// </summary>
        /// <returns>Type of the initial landing page.</returns>
        Type GetLandingPageForUserRole(UserRole userRole);
    }
}
