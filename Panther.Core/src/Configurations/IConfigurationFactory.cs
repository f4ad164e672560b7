using Panther.Core.Devices;

namespace Panther.Core.Configurations
{
    /// <summary>
    /// Interface for configuration factories.
    /// </summary>
    public interface IConfigurationFactory
    {
        #region properties

        /// <summary>
        /// The device configuration the factory works with; set this before calling Create.
        /// </summary>
        DeviceConfiguration Configuration { get; set; }

        #endregion properties

        #region methods

        /// <summary>
        /// Create a new instance of IConfiguration
        /// </summary>
        /// <returns></returns>
        IConfiguration Create();

        /// <summary>
        /// Called after Create to finish building the configuration.
        /// </summary>
        void Complete();

        #endregion methods
    }

}
