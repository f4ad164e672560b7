/*
 * Settings sections that can be chosen, from general and networking through certificates, time and
 * the resolution editor.
 */
namespace Panther.Core.ViewModels
{
    public enum SettingTypes
    {
        /// <summary>
        /// First member (0), so an unassigned SettingTypes value is None.
        /// </summary>
        None,
        General,
        Application,
        Networking,
        Users,
        Connections,
        FirmwareAndDefaults,
        BackupAndRestore,
        System,
        SlotStatus,
        Playlists,
        Constraints,
        CardConfiguration,
        FrontPanelSettings,
        IPStreamConfiguration,
        Certificates,
        Time,
        EdidManagement,
        NetworkClients,
        SystemServices,
        SystemHealth,
        ResolutionEditor
    }
}
