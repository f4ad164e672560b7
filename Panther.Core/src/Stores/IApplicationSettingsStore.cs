using Panther.Core.Model;

namespace Panther.Core.Stores
{
    /// <summary>
    /// Defines an abstract store for saving / loading application settings.
    /// </summary>
    public interface IApplicationSettingsStore
    {
        /// <summary>
        /// Saves settings to a given source.
        /// </summary>
        /// <param name="appSettings">Application settings.</param>
        void SaveSettings(IApplicationSettings appSettings);

        /// <summary>
        /// Loads settings from a given source.
        /// </summary>
        /// <returns>Application settings.</returns>
        IApplicationSettings LoadSettings();
    }
}
