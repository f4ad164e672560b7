/*
 * Exposes the configuration's system settings, captured once in Start, and keeps the device's
 * system polling running only while the page is shown: it starts on arrival and stops on leave.
 */
using Panther.Core.Model;

namespace Panther.Core.ViewModels.Settings
{
    public class SystemHealthViewModel : BaseSettingsPageViewModel
    {
        public override void Start()
        {
            base.Start();
            SystemSettings = ConfigurationService.Configuration.SystemSettings;
        }

        public SystemSettings SystemSettings { get; private set; }

        protected override void OnNavigatingTo()
        {
            DeviceManagerService.DeviceContext.State.StartPollingSystemAsync(); 
            base.OnNavigatingTo();
        }

        protected override void OnNavigatingFrom()
        {
            DeviceManagerService.DeviceContext.State.StopPollingSystemAsync(); 
            base.OnNavigatingFrom();
        }
    }
}
