/*
 * Shows the configuration's system limits as read-only properties. Each get reads
 * ConfigurationService.Configuration.SystemSettings, with no caching and no change notification of
 * its own. Refreshes come from the base class, which re-raises all properties when the device
 * context changes after Start.
 */
namespace Panther.Core.ViewModels.Settings
{
    public class ConstraintsViewModel : BaseSettingsPageViewModel
    {
        public int MaximumInputs
        {
            get
            {
                return ConfigurationService.Configuration.SystemSettings.MaxInputs;
            }
        }
        
        public int MaximumOutputs
        {
            get
            {
                return ConfigurationService.Configuration.SystemSettings.MaxOutputs;
            }
        }
        
        public int MaximumWindows
        {
            get
            {
                return ConfigurationService.Configuration.SystemSettings.MaxWindows;
            }
        }
        
        /// <summary>
        /// Reads MaxCanvases; the page property and the setting have different names.
        /// </summary>
        public int MaximumVideoWalls
        {
            get
            {
                return ConfigurationService.Configuration.SystemSettings.MaxCanvases;
            }
        }
        
        /// <summary>
        /// Reads MaxStoryboards under the page name MaximumPresets.
        /// </summary>
        public int MaximumPresets
        {
            get
            {
                return ConfigurationService.Configuration.SystemSettings.MaxStoryboards;
            }
        }
    }
}
