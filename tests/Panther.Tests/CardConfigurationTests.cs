using Device;
using MvvmCross;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Devices.Events;
using Panther.Core.Model;
using Panther.Core.ViewModels;
using Panther.Core.ViewModels.ConfigurationEditor;
using Panther.Core.ViewModels.Settings.CardConfiguration;
using Xunit;
using static Panther.Tests.TestProgram;

namespace Panther.Tests
{
    /// <summary>
    /// Card configuration: the settings page (CardConfigurationViewModel) shows the unit's slots as read; the
    /// media card's module settings (AvipCardSettingsViewModel, the slot's ConfigureCard) are read from the unit and
    /// saved back to it. The stand-in unit has its media card in slot 3.
    /// </summary>
    [Collection("Mvx.IoCProvider")]
    public class CardConfigurationTests : DeviceTestBase
    {
        public CardConfigurationTests() : base(new UnitOptions { MediaSlot = 3 })
        {
        }

        /// <summary>
        /// The module settings show the card's networking as the unit reports it (DHCP, the address it was given, its
        /// MAC address and link speed) and, while shown, the unit's core temperature alert for the card; the user gives
        /// the card a static address and saves: the unit stores it and restarts the card's network, and the page's
        /// question whether to save the live configuration now, answered yes, saves it on the unit.
        /// </summary>
        [Fact]
        public async Task CardConfiguration_MediaCardNetworkingReadAndSavedBack()
        {
            await ConnectAndReadAsync();
            var settings = await ShowSettingsAsync(pick: SettingTypes.CardConfiguration);
            var slot = Assert.IsType<VPS10ViewModel>(settings.CardConfigurationViewModel.Current).SlotViewModels.Single(s => s.Number == 3);
            var alerts = new List<ModuleCoreTemperatureAlertMessage>();
            using var token = Mvx.IoCProvider.Resolve<IMvxMessenger>().Subscribe<ModuleCoreTemperatureAlertMessage>(m => { lock (alerts) alerts.Add(m); });
            object read = null;
            User.OnDialogAsync = async d =>
            {
                // The shell's alert for the over-temperature, shown over the dialog, is dismissed.
                if (d is not AvipCardSettingsViewModel module)
                    return;
                await Until(() => module.MACAddress != null);
                read = (module.SelectedNetworkConfiguration, module.DHCP_IPAddress, module.MACAddress, module.LinkSpeed);
                Unit.SetCoreTemperature("Slot3", 90);
                await Until(() => { lock (alerts) return alerts.Count > 0; });
                Assert.Equal((slot.Card, ModuleHealthAlerts.OverTemperature, 90), (alerts[0].Card, alerts[0].Alerts, alerts[0].CoreTemperature));

                module.SelectedNetworkConfiguration = AvipNetworkMode.Static;
                module.IPAddress = "127.0.0.7";
                module.IPSubnetMask = "255.255.255.0";
                module.IPGateway = "127.0.0.1";
            };

            await slot.ConfigureCard();
            // The page saves the live configuration as the user answers its question, not awaited by the dialog.
            await Until(() => Unit.Value("System.SaveLiveConfig") != null);

            Assert.Equal((AvipNetworkMode.DHCP, "127.0.0.3", "00:11:22:33:44:55", 1000), read);
            Assert.Contains("Module health alert (Slot3)", User.DialogTitles);
            Assert.Equal(
                new[] { "Static", "127.0.0.7", "255.255.255.0", "127.0.0.1", "()", "()" },
                new[] { "Slot3.Networking.Mode", "Slot3.Networking.IPAddress", "Slot3.Networking.IPSubnetMask", "Slot3.Networking.IPGateway", "Slot3.Networking.RestartEthernet", "System.SaveLiveConfig" }.Select(Unit.Value));
            Assert.Equal("Save Network Settings [Slot3]", User.LastDialogTitle);
        }

        /// <summary>
        /// A changed operating mode is saved alone, once the user confirms the module's reboot: the unit takes the mode,
        /// the network edits made with it are not sent, and the page asks to save the live configuration.
        /// </summary>
        [Fact]
        public async Task CardConfiguration_AChangedOperatingModeIsSavedWithoutTheNetworkEdits()
        {
            await ConnectAndReadAsync();
            var settings = await ShowSettingsAsync(pick: SettingTypes.CardConfiguration);
            var slot = Assert.IsType<VPS10ViewModel>(settings.CardConfigurationViewModel.Current).SlotViewModels.Single(s => s.Number == 3);
            User.OnDialogAsync = async d =>
            {
                var module = (AvipCardSettingsViewModel)d;
                await Until(() => module.MACAddress != null);
                module.OperatingMode = MediaInputCardOperatingMode.Sync_1x8;
                module.SelectedNetworkConfiguration = AvipNetworkMode.Static;
                module.IPAddress = "127.0.0.7";
            };

            await slot.ConfigureCard();
            // The page saves the live configuration as the user answers its question, not awaited by the dialog.
            await Until(() => Unit.Value("System.SaveLiveConfig") != null);

            Assert.Equal(
                new[] { "Sync_1x8", "DHCP", "0.0.0.0", null, "()" },
                new[] { "Slot3.OperatingMode", "Slot3.Networking.Mode", "Slot3.Networking.IPAddress", "Slot3.Networking.RestartEthernet", "System.SaveLiveConfig" }.Select(Unit.Value));
            Assert.Equal(new[] { "Change operating mode?", "Save Operating Mode [Slot3]" }, User.DialogTitles.TakeLast(2));
        }
    }
}
