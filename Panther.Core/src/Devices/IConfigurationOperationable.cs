namespace Panther.Core.Devices
{
    /// <summary>
    /// Interface for a class that needs to know when the device configuration operation has changed.
    /// </summary>
    public interface IConfigurationOperationable
    {
        /// <summary>
        /// Called whenever the device configuration operation changes.
        /// </summary>
        void ConfigurationOperationChanged();
    }
}
