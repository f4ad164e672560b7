using System.Threading.Tasks;

namespace Panther.Core.Features
{
    /// <summary>
    /// Interface for a class that operates and modifies the features (IFeature) of a product.
    /// e.g. capture, 
    /// </summary>
    public interface IMode
    {
        #region properties

        /// <summary>
        /// Manager holding the features this mode works on.
        /// </summary>
        FeatureManager FeatureManager { get; set; }

        #endregion properties

        #region methods

        /// <summary>
        /// Activate and Deactivate switch the mode on and off.
        /// </summary>
        Task Activate();
        Task Deactivate();

        #endregion methods
    }
}
