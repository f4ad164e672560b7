using System.Threading.Tasks;

namespace Panther.Core.Features
{
    /// <summary>
    /// Interface for a feature instance.
    /// </summary>
    public interface IFeature
    {
        #region properties

        /// <summary>
        /// Flag to tell if the feature is enabled.
        /// </summary>
        bool IsEnabled { get; }

        #endregion properties

        #region methods

        /// <summary>
        /// Turn the feature on or off.
        /// </summary>
        Task Enable();
        Task Disable();

        Task ResetToDefault();
        /// <summary>
        /// Capture stores the feature state and Restore puts the stored state back.
        /// </summary>
        Task Capture();
        Task Restore();

        #endregion methods
    }
}
