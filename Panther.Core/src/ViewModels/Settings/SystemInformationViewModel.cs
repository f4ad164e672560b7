/*
 * Read-only device identity and version details, each read from the current configuration's system
 * settings on every access, plus the application's own version; nothing is cached.
 */
using System;
using Panther.Core.Devices;

namespace Panther.Core.ViewModels.Settings
{
    public class SystemInformationViewModel : BaseSettingsPageViewModel
    {
        public string ModelName => ConfigurationService.Configuration.SystemSettings.ModelName;
        
        public string ModelNumber => ConfigurationService.Configuration.SystemSettings.ModelNumber;
        
        public string SerialNumber => ConfigurationService.Configuration.SystemSettings.SerialNumber;

        public Version APIVersion => ConfigurationService.Configuration.SystemSettings.APIVersion;

        public string FirmwareVersion => ConfigurationService.Configuration.SystemSettings.SoftwareVersion;

        public string FirmwareDate => ConfigurationService.Configuration.SystemSettings.SoftwareDate;

        public Version ApplicationVersion => Application.ApplicationVersion;
    }
}
