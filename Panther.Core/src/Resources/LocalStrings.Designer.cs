namespace Panther.Core.Resources {
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public partial class LocalStrings {
        private static LocalStrings.MultiResourceManager _manager;

        public static LocalStrings.MultiResourceManager Manager {
            get {
                if ((_manager == null)) {
                    _manager = new LocalStrings.MultiResourceManager(typeof(LocalStrings).Namespace + ".LocalStrings", typeof(LocalStrings).GetTypeInfo().Assembly);
                }
                return _manager;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Thumbnail.
        /// </summary>
        public static string Thumbnail {
            get {
                return Manager.GetString("Thumbnail");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Clear the playlist queue?.
        /// </summary>
        public static string Playlist_ClearQueue_Warning {
            get {
                return Manager.GetString("Playlist_ClearQueue_Warning");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Clear queue.
        /// </summary>
        public static string Playlist_ClearQueue_Warning_Header {
            get {
                return Manager.GetString("Playlist_ClearQueue_Warning_Header");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to remove the selected item?.
        /// </summary>
        public static string Playlist_RemoveItem_Warning {
            get {
                return Manager.GetString("Playlist_RemoveItem_Warning");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Remove item.
        /// </summary>
        public static string Playlist_RemoveItem_Warning_Header {
            get {
                return Manager.GetString("Playlist_RemoveItem_Warning_Header");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Remove.
        /// </summary>
        public static string Playlist_Remove {
            get {
                return Manager.GetString("Playlist_Remove");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Name should start with an alphabetic character, followed by alphanumeric, dash and underscore characters.
        /// </summary>
        public static string AliasFormatInformation {
            get {
                return Manager.GetString("AliasFormatInformation");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Name already exists.
        /// </summary>
        public static string AliasAlreadyInUse {
            get {
                return Manager.GetString("AliasAlreadyInUse");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to mm.
        /// </summary>
        public static string Millimeter {
            get {
                return Manager.GetString("Millimeter");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to in.
        /// </summary>
        public static string Inch {
            get {
                return Manager.GetString("Inch");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Display(s).
        /// </summary>
        public static string EquipmentDisplays_DisplayName {
            get {
                return Manager.GetString("EquipmentDisplays_DisplayName");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Delete.
        /// </summary>
        public static string Delete {
            get {
                return Manager.GetString("Delete");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Source(s).
        /// </summary>
        public static string EquipmentSources_SourceName {
            get {
                return Manager.GetString("EquipmentSources_SourceName");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Channel is busy.
        /// </summary>
        public static string Playlist_LoadPlaylistChannel2_Warning {
            get {
                return Manager.GetString("Playlist_LoadPlaylistChannel2_Warning");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Load playlist.
        /// </summary>
        public static string Playlist_LoadPlaylistChannel2_Warning_Header {
            get {
                return Manager.GetString("Playlist_LoadPlaylistChannel2_Warning_Header");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Load and play.
        /// </summary>
        public static string Playlist_LoadAndPlay {
            get {
                return Manager.GetString("Playlist_LoadAndPlay");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Load Playlist and Play.
        /// </summary>
        public static string Playlist_LoadAndPlayPlaylist_Warning {
            get {
                return Manager.GetString("Playlist_LoadAndPlayPlaylist_Warning");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Load and Play Playlist.
        /// </summary>
        public static string Playlist_LoadAndPlayPlaylist_Warning_Header {
            get {
                return Manager.GetString("Playlist_LoadAndPlayPlaylist_Warning_Header");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Load Playlist.
        /// </summary>
        public static string Playlist_LoadPlaylist_Warning {
            get {
                return Manager.GetString("Playlist_LoadPlaylist_Warning");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Load Playlist.
        /// </summary>
        public static string Playlist_LoadPlaylist_Warning_Header {
            get {
                return Manager.GetString("Playlist_LoadPlaylist_Warning_Header");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Settings.
        /// </summary>
        public static string Settings {
            get {
                return Manager.GetString("Settings");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Remove user certificate.
        /// </summary>
        public static string Settings_Certificates_RemoveUserCertificate {
            get {
                return Manager.GetString("Settings_Certificates_RemoveUserCertificate");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to This will remove the current user certificate..
        /// </summary>
        public static string Settings_Certificates_RemoveUserCertificate_Message {
            get {
                return Manager.GetString("Settings_Certificates_RemoveUserCertificate_Message");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Remove.
        /// </summary>
        public static string Settings_Certificates_RemoveUserCertificate_WarningMessage {
            get {
                return Manager.GetString("Settings_Certificates_RemoveUserCertificate_WarningMessage");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Warning.
        /// </summary>
        public static string Settings_Certificates_RemoveUserCertificate_Title {
            get {
                return Manager.GetString("Settings_Certificates_RemoveUserCertificate_Title");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The specified password is incorrect. If the certificate has no password, leave the password field empty..
        /// </summary>
        public static string Settings_Certificates_Error_Pkcs12Error {
            get {
                return Manager.GetString("Settings_Certificates_Error_Pkcs12Error");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Certificate file could not be opened..
        /// </summary>
        public static string Settings_Certificates_Error_Pkcs12Open {
            get {
                return Manager.GetString("Settings_Certificates_Error_Pkcs12Open");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Error.
        /// </summary>
        public static string Error {
            get {
                return Manager.GetString("Error");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Device Name.
        /// </summary>
        public static string Settings_General_DeviceName {
            get {
                return Manager.GetString("Settings_General_DeviceName");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to minimum 3 maximum 64 characters.
        /// </summary>
        public static string Error_InvalidDeviceNameLength {
            get {
                return Manager.GetString("Error_InvalidDeviceNameLength");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to _,-,:,0-9,A-Z,a-z.
        /// </summary>
        public static string Error_InvalidDeviceNameValue {
            get {
                return Manager.GetString("Error_InvalidDeviceNameValue");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Remove all IP stream configurations?.
        /// </summary>
        public static string Settings_IPStreams_RemoveAll_Message {
            get {
                return Manager.GetString("Settings_IPStreams_RemoveAll_Message");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Remove all IP streams.
        /// </summary>
        public static string Settings_IPStreams_RemoveAll_Title {
            get {
                return Manager.GetString("Settings_IPStreams_RemoveAll_Title");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Remove all.
        /// </summary>
        public static string Settings_IPStreams_RemoveAll {
            get {
                return Manager.GetString("Settings_IPStreams_RemoveAll");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Remove all configurations in the library that are no longer on the device?.
        /// </summary>
        public static string Playlist_Remove_All_Warning {
            get {
                return Manager.GetString("Playlist_Remove_All_Warning");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Playlist remove all warning header.
        /// </summary>
        public static string Playlist_Remove_All_Warning_Header {
            get {
                return Manager.GetString("Playlist_Remove_All_Warning_Header");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Module is operating above the safe temperature..
        /// </summary>
        public static string Module_Health_ToolTip_OverTemperature {
            get {
                return Manager.GetString("Module_Health_ToolTip_OverTemperature");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        public static string Settings_Users_Username {
            get {
                return Manager.GetString("Settings_Users_Username");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to minimum 3 characters.
        /// </summary>
        public static string Settings_Users_UsernameHint {
            get {
                return Manager.GetString("Settings_Users_UsernameHint");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Invalid value.
        /// </summary>
        public static string Error_InvalidValue {
            get {
                return Manager.GetString("Error_InvalidValue");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Password.
        /// </summary>
        public static string Settings_Users_Password {
            get {
                return Manager.GetString("Settings_Users_Password");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to minimum 10 maximum 24 characters using only letters(A-Z) or digits(0-9).
        /// </summary>
        public static string Settings_Users_PasswordHint {
            get {
                return Manager.GetString("Settings_Users_PasswordHint");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Confirm.
        /// </summary>
        public static string Settings_Users_ConfirmPassword {
            get {
                return Manager.GetString("Settings_Users_ConfirmPassword");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Passwords do not match..
        /// </summary>
        public static string Settings_Users_ConfirmPasswordDoNotMatch {
            get {
                return Manager.GetString("Settings_Users_ConfirmPasswordDoNotMatch");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to VisionPro Video Wall.
        /// </summary>
        public static string DirectoryApplication {
            get {
                return Manager.GetString("DirectoryApplication");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Equipment.
        /// </summary>
        public static string DirectoryEquipment {
            get {
                return Manager.GetString("DirectoryEquipment");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Display.
        /// </summary>
        public static string EquipmentDisplays_UserFolder {
            get {
                return Manager.GetString("EquipmentDisplays_UserFolder");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Source.
        /// </summary>
        public static string EquipmentSources_UserFolder {
            get {
                return Manager.GetString("EquipmentSources_UserFolder");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Benchmaking failure..
        /// </summary>
        public static string Module_Status_BootFailed {
            get {
                return Manager.GetString("Module_Status_BootFailed");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Card Failure.
        /// </summary>
        public static string Module_Status_CardFailed {
            get {
                return Manager.GetString("Module_Status_CardFailed");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Matrox VisionPro Video Wall.
        /// </summary>
        public static string ApplicationName {
            get {
                return Manager.GetString("ApplicationName");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Interactive Console.
        /// </summary>
        public static string InteractiveConsoleTitle {
            get {
                return Manager.GetString("InteractiveConsoleTitle");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Benchmarking.
        /// </summary>
        public static string Module_Status_Booting {
            get {
                return Manager.GetString("Module_Status_Booting");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Updating....
        /// </summary>
        public static string Module_Status_Updating {
            get {
                return Manager.GetString("Module_Status_Updating");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Update failure..
        /// </summary>
        public static string Module_Status_UpdateFailed {
            get {
                return Manager.GetString("Module_Status_UpdateFailed");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Add.
        /// </summary>
        public static string Add {
            get {
                return Manager.GetString("Add");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Add Display.
        /// </summary>
        public static string AddDisplay {
            get {
                return Manager.GetString("AddDisplay");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Add Display.
        /// </summary>
        public static string AddDisplay_Title {
            get {
                return Manager.GetString("AddDisplay_Title");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Add Source.
        /// </summary>
        public static string AddSource_Title {
            get {
                return Manager.GetString("AddSource_Title");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to User Display(s).
        /// </summary>
        public static string EquipmentDisplays_Displays {
            get {
                return Manager.GetString("EquipmentDisplays_Displays");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Source Configuration.
        /// </summary>
        public static string SourceConfiguration {
            get {
                return Manager.GetString("SourceConfiguration");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to User Source(s).
        /// </summary>
        public static string EquipmentSources_Sources {
            get {
                return Manager.GetString("EquipmentSources_Sources");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Preset.
        /// </summary>
        public static string Preset_Title {
            get {
                return Manager.GetString("Preset_Title");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Use Input Frame.
        /// </summary>
        public static string Settings_Encoder100_UseInputFrame {
            get {
                return Manager.GetString("Settings_Encoder100_UseInputFrame");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to N/A.
        /// </summary>
        public static string Settings_Encoder100_NoInput {
            get {
                return Manager.GetString("Settings_Encoder100_NoInput");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Field cannot be blank!.
        /// </summary>
        public static string Error_FieldCanNotBeBlank {
            get {
                return Manager.GetString("Error_FieldCanNotBeBlank");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Apply Settings.
        /// </summary>
        public static string Settings_Encoder100_ApplySettings {
            get {
                return Manager.GetString("Settings_Encoder100_ApplySettings");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to This will apply the current settings. The encoder may need to be restarted for some settings to take effect..
        /// </summary>
        public static string Settings_Encoder100_ApplyMessage {
            get {
                return Manager.GetString("Settings_Encoder100_ApplyMessage");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Applying....
        /// </summary>
        public static string Settings_Encoder100_Applying {
            get {
                return Manager.GetString("Settings_Encoder100_Applying");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to This will apply the current settings. The encoder may need to be restarted for some settings to take effect..
        /// </summary>
        public static string Settings_Encoder100_Close_Message {
            get {
                return Manager.GetString("Settings_Encoder100_Close_Message");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unsaved Changes.
        /// </summary>
        public static string Settings_Encoder100_Close_Title {
            get {
                return Manager.GetString("Settings_Encoder100_Close_Title");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Text files (*.txt)|*.txt.
        /// </summary>
        public static string TextFiles {
            get {
                return Manager.GetString("TextFiles");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Reboot.
        /// </summary>
        public static string Settings_Encoder100_Reboot {
            get {
                return Manager.GetString("Settings_Encoder100_Reboot");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Reboot Encoder.
        /// </summary>
        public static string Settings_Encoder100_RebootEncoder {
            get {
                return Manager.GetString("Settings_Encoder100_RebootEncoder");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unit is operating above the factory limit. Consider moving the VisonPro Video Wall to a better position or lowering the ambient air temperature..
        /// </summary>
        public static string Module_Health_Reason_OverTemperature {
            get {
                return Manager.GetString("Module_Health_Reason_OverTemperature");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to This will reboot the encoder..
        /// </summary>
        public static string Settings_Encoder100_RebootMessage {
            get {
                return Manager.GetString("Settings_Encoder100_RebootMessage");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Rebooting....
        /// </summary>
        public static string Settings_Encoder100_Rebooting {
            get {
                return Manager.GetString("Settings_Encoder100_Rebooting");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unit took evasive action due to very high temperature and powered down..
        /// </summary>
        public static string Module_Health_Result_OverTemperature {
            get {
                return Manager.GetString("Module_Health_Result_OverTemperature");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Reboot failed..
        /// </summary>
        public static string Settings_Encoder100_RebootFailed_Message {
            get {
                return Manager.GetString("Settings_Encoder100_RebootFailed_Message");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Reboot Encoder.
        /// </summary>
        public static string Settings_Encoder100_RebootFailed_Title {
            get {
                return Manager.GetString("Settings_Encoder100_RebootFailed_Title");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Apply Settings failed..
        /// </summary>
        public static string Settings_Encoder100_ApplyFailed_Message {
            get {
                return Manager.GetString("Settings_Encoder100_ApplyFailed_Message");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Apply Settings.
        /// </summary>
        public static string Settings_Encoder100_ApplyFailed_Title {
            get {
                return Manager.GetString("Settings_Encoder100_ApplyFailed_Title");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No playlists available (click to add).
        /// </summary>
        public static string Playlist_NoFreePlaylists {
            get {
                return Manager.GetString("Playlist_NoFreePlaylists");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to New playlist.
        /// </summary>
        public static string Playlist_CreateNew {
            get {
                return Manager.GetString("Playlist_CreateNew");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to remove the playlist?.
        /// </summary>
        public static string Playlist_Remove_Warning {
            get {
                return Manager.GetString("Playlist_Remove_Warning");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Remove playlist.
        /// </summary>
        public static string Playlist_Remove_Warning_Header {
            get {
                return Manager.GetString("Playlist_Remove_Warning_Header");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Installing....
        /// </summary>
        public static string Settings_Certificates_User_InstallingMessage {
            get {
                return Manager.GetString("Settings_Certificates_User_InstallingMessage");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Installation failed or timeout. After waiting, navigate back to this page for status..
        /// </summary>
        public static string Settings_Certificates_User_InstallingFailedMessage {
            get {
                return Manager.GetString("Settings_Certificates_User_InstallingFailedMessage");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to System.
        /// </summary>
        public static string SettingsContainer_System {
            get {
                return Manager.GetString("SettingsContainer_System");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Slot Status.
        /// </summary>
        public static string SettingsContainer_SlotStatus {
            get {
                return Manager.GetString("SettingsContainer_SlotStatus");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Constraints.
        /// </summary>
        public static string SettingsContainer_Constraints {
            get {
                return Manager.GetString("SettingsContainer_Constraints");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to General.
        /// </summary>
        public static string SettingsContainer_General {
            get {
                return Manager.GetString("SettingsContainer_General");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Networking.
        /// </summary>
        public static string SettingsContainer_Networking {
            get {
                return Manager.GetString("SettingsContainer_Networking");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Time.
        /// </summary>
        public static string SettingsContainer_Time {
            get {
                return Manager.GetString("SettingsContainer_Time");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to HTTPS.
        /// </summary>
        public static string SettingsContainer_HttpsCertificates {
            get {
                return Manager.GetString("SettingsContainer_HttpsCertificates");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Module Configuration.
        /// </summary>
        public static string SettingsContainer_ModuleConfiguration {
            get {
                return Manager.GetString("SettingsContainer_ModuleConfiguration");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Playlists.
        /// </summary>
        public static string SettingsContainer_Playlists {
            get {
                return Manager.GetString("SettingsContainer_Playlists");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to IP Streams.
        /// </summary>
        public static string SettingsContainer_IPStreams {
            get {
                return Manager.GetString("SettingsContainer_IPStreams");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Application.
        /// </summary>
        public static string SettingsContainer_Application {
            get {
                return Manager.GetString("SettingsContainer_Application");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Users.
        /// </summary>
        public static string SettingsContainer_Users {
            get {
                return Manager.GetString("SettingsContainer_Users");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Backup and Restore.
        /// </summary>
        public static string SettingsContainer_BackupAndRestore {
            get {
                return Manager.GetString("SettingsContainer_BackupAndRestore");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Available playlists.
        /// </summary>
        public static string Settings_Playlists_AvailablePlaylists {
            get {
                return Manager.GetString("Settings_Playlists_AvailablePlaylists");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Total Supported.
        /// </summary>
        public static string Settings_Playlists_TotalPlaylists {
            get {
                return Manager.GetString("Settings_Playlists_TotalPlaylists");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Used by Playlists.
        /// </summary>
        public static string Settings_Playlists_UsedPlaylists {
            get {
                return Manager.GetString("Settings_Playlists_UsedPlaylists");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Name of new playlist.
        /// </summary>
        public static string Playlist_CreateNew_Name {
            get {
                return Manager.GetString("Playlist_CreateNew_Name");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Playlist Resolution.
        /// </summary>
        public static string Playlist_CreateNew_Resolution {
            get {
                return Manager.GetString("Playlist_CreateNew_Resolution");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Setting the date and time can only be performed if the unit is equipped with a real time clock and there is a working battery present..
        /// </summary>
        public static string Settings_Networking_NoRtcMessage {
            get {
                return Manager.GetString("Settings_Networking_NoRtcMessage");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Subnet Mask.
        /// </summary>
        public static string Settings_Networking_SubnetMask {
            get {
                return Manager.GetString("Settings_Networking_SubnetMask");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to close the application?.
        /// </summary>
        public static string Application_AskToClose {
            get {
                return Manager.GetString("Application_AskToClose");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Default Gateway.
        /// </summary>
        public static string Settings_Networking_DefaultGateway {
            get {
                return Manager.GetString("Settings_Networking_DefaultGateway");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Immediate.
        /// </summary>
        public static string Immediate {
            get {
                return Manager.GetString("Immediate");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Secure Connection.
        /// </summary>
        public static string Settings_Networking_SecureConnection {
            get {
                return Manager.GetString("Settings_Networking_SecureConnection");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to MAC Address.
        /// </summary>
        public static string Settings_Networking_MACAddress {
            get {
                return Manager.GetString("Settings_Networking_MACAddress");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Synchronized.
        /// </summary>
        public static string Synchronized {
            get {
                return Manager.GetString("Synchronized");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Configuration.
        /// </summary>
        public static string Settings_Networking_Configuration {
            get {
                return Manager.GetString("Settings_Networking_Configuration");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to IP Address.
        /// </summary>
        public static string Settings_Networking_IPAddress {
            get {
                return Manager.GetString("Settings_Networking_IPAddress");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cut to Black.
        /// </summary>
        public static string CutAllToBlack {
            get {
                return Manager.GetString("CutAllToBlack");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Apply Network Settings succeeded..
        /// </summary>
        public static string Message_ApplyNetworkSettingsSucceeded {
            get {
                return Manager.GetString("Message_ApplyNetworkSettingsSucceeded");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Apply Network Settings failed..
        /// </summary>
        public static string Message_ApplyNetworkSettingsFailed {
            get {
                return Manager.GetString("Message_ApplyNetworkSettingsFailed");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Presets.
        /// </summary>
        public static string Presets {
            get {
                return Manager.GetString("Presets");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No.
        /// </summary>
        public static string No {
            get {
                return Manager.GetString("No");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No Presets Defined.
        /// </summary>
        public static string NoPresetsDefined {
            get {
                return Manager.GetString("NoPresetsDefined");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Window Sources.
        /// </summary>
        public static string WindowSources {
            get {
                return Manager.GetString("WindowSources");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Close without saving changes. Are you sure?.
        /// </summary>
        public static string SourceCropEditor_CloseTip {
            get {
                return Manager.GetString("SourceCropEditor_CloseTip");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Window.
        /// </summary>
        public static string Window {
            get {
                return Manager.GetString("Window");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No Source Inputs Defined.
        /// </summary>
        public static string NoSourceInputsDefined {
            get {
                return Manager.GetString("NoSourceInputsDefined");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Take.
        /// </summary>
        public static string Take {
            get {
                return Manager.GetString("Take");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Refresh.
        /// </summary>
        public static string Refresh {
            get {
                return Manager.GetString("Refresh");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Play.
        /// </summary>
        public static string Playlist_Play {
            get {
                return Manager.GetString("Playlist_Play");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Playlist.
        /// </summary>
        public static string Playlist_Playlist {
            get {
                return Manager.GetString("Playlist_Playlist");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Playlists.
        /// </summary>
        public static string Playlist_Playlists {
            get {
                return Manager.GetString("Playlist_Playlists");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Remove all playlists.
        /// </summary>
        public static string Settings_Playlists_RemoveAllPlaylists {
            get {
                return Manager.GetString("Settings_Playlists_RemoveAllPlaylists");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No.
        /// </summary>
        public static string Settings_Playlists_Number {
            get {
                return Manager.GetString("Settings_Playlists_Number");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        public static string Settings_Playlists_Name {
            get {
                return Manager.GetString("Settings_Playlists_Name");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Slot.
        /// </summary>
        public static string Settings_Playlists_Slot {
            get {
                return Manager.GetString("Settings_Playlists_Slot");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Resolution.
        /// </summary>
        public static string Settings_Playlists_Resolution {
            get {
                return Manager.GetString("Settings_Playlists_Resolution");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Skip backwards.
        /// </summary>
        public static string Playlist_TransportControl_SkipBackwards {
            get {
                return Manager.GetString("Playlist_TransportControl_SkipBackwards");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Pause.
        /// </summary>
        public static string Playlist_TransportControl_Pause {
            get {
                return Manager.GetString("Playlist_TransportControl_Pause");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Play.
        /// </summary>
        public static string Playlist_TransportControl_Play {
            get {
                return Manager.GetString("Playlist_TransportControl_Play");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Find.
        /// </summary>
        public static string Settings_IPStreams_FindEncoder {
            get {
                return Manager.GetString("Settings_IPStreams_FindEncoder");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Stop Playlist.
        /// </summary>
        public static string Playlist_TransportControl_Stop {
            get {
                return Manager.GetString("Playlist_TransportControl_Stop");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Skip forwards.
        /// </summary>
        public static string Playlist_TransportControl_SkipForwards {
            get {
                return Manager.GetString("Playlist_TransportControl_SkipForwards");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Resolution.
        /// </summary>
        public static string Resolution {
            get {
                return Manager.GetString("Resolution");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Repeat.
        /// </summary>
        public static string Playlist_TransportControl_Repeat {
            get {
                return Manager.GetString("Playlist_TransportControl_Repeat");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Remove selected.
        /// </summary>
        public static string Playlist_ActiveQueue_RemoveSelected {
            get {
                return Manager.GetString("Playlist_ActiveQueue_RemoveSelected");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Play on connect.
        /// </summary>
        public static string Playlist_ActiveQueue_PlayOnStartup {
            get {
                return Manager.GetString("Playlist_ActiveQueue_PlayOnStartup");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Save to disk.
        /// </summary>
        public static string Playlist_Save {
            get {
                return Manager.GetString("Playlist_Save");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Load in queue.
        /// </summary>
        public static string Playlist_LoadInQueue {
            get {
                return Manager.GetString("Playlist_LoadInQueue");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Getting Started.
        /// </summary>
        public static string GettingStarted {
            get {
                return Manager.GetString("GettingStarted");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Start.
        /// </summary>
        public static string GettingStarted_Expander_Start {
            get {
                return Manager.GetString("GettingStarted_Expander_Start");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Input Slots.
        /// </summary>
        public static string Settings_SlotStatus_InputSlots {
            get {
                return Manager.GetString("Settings_SlotStatus_InputSlots");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Drop file here.
        /// </summary>
        public static string PlaylistItems_DropHereMessage {
            get {
                return Manager.GetString("PlaylistItems_DropHereMessage");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Slot.
        /// </summary>
        public static string Settings_SlotStatus_Slot {
            get {
                return Manager.GetString("Settings_SlotStatus_Slot");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        public static string Settings_SlotStatus_Name {
            get {
                return Manager.GetString("Settings_SlotStatus_Name");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Audio.
        /// </summary>
        public static string Settings_SlotStatus_AudioEnabled {
            get {
                return Manager.GetString("Settings_SlotStatus_AudioEnabled");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Status.
        /// </summary>
        public static string Settings_SlotStatus_Status {
            get {
                return Manager.GetString("Settings_SlotStatus_Status");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Card Type.
        /// </summary>
        public static string Settings_SlotStatus_CardType {
            get {
                return Manager.GetString("Settings_SlotStatus_CardType");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to HDMI.
        /// </summary>
        public static string Settings_SlotStatus_HDMI {
            get {
                return Manager.GetString("Settings_SlotStatus_HDMI");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to HDCP.
        /// </summary>
        public static string Settings_SlotStatus_HDCP {
            get {
                return Manager.GetString("Settings_SlotStatus_HDCP");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Measured Resolution.
        /// </summary>
        public static string Settings_SlotStatus_MeasuredResolution {
            get {
                return Manager.GetString("Settings_SlotStatus_MeasuredResolution");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Type.
        /// </summary>
        public static string Settings_SlotStatus_Type {
            get {
                return Manager.GetString("Settings_SlotStatus_Type");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Output Slots.
        /// </summary>
        public static string Settings_SlotStatus_OutputSlots {
            get {
                return Manager.GetString("Settings_SlotStatus_OutputSlots");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Recent Configurations.
        /// </summary>
        public static string GettingStarted_Expander_RecentConfigurations {
            get {
                return Manager.GetString("GettingStarted_Expander_RecentConfigurations");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Align Left.
        /// </summary>
        public static string WallEditor_ToolTip_AlignLeft {
            get {
                return Manager.GetString("WallEditor_ToolTip_AlignLeft");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Align Center.
        /// </summary>
        public static string WallEditor_ToolTip_AlignCenter {
            get {
                return Manager.GetString("WallEditor_ToolTip_AlignCenter");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Display Configuration.
        /// </summary>
        public static string DisplayConfiguration {
            get {
                return Manager.GetString("DisplayConfiguration");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Resolution.
        /// </summary>
        public static string DisplayConfiguration_Resolution {
            get {
                return Manager.GetString("DisplayConfiguration_Resolution");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Lock status.
        /// </summary>
        public static string DisplayConfiguration_LockModeAndStatus {
            get {
                return Manager.GetString("DisplayConfiguration_LockModeAndStatus");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Frame Lock Source.
        /// </summary>
        public static string DisplayConfiguration_LockSource {
            get {
                return Manager.GetString("DisplayConfiguration_LockSource");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Discovered Devices.
        /// </summary>
        public static string GettingStarted_Expander_DiscoveredDevices {
            get {
                return Manager.GetString("GettingStarted_Expander_DiscoveredDevices");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Saved Connections.
        /// </summary>
        public static string GettingStarted_Expander_SavedConnections {
            get {
                return Manager.GetString("GettingStarted_Expander_SavedConnections");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Align Right.
        /// </summary>
        public static string WallEditor_ToolTip_AlignRight {
            get {
                return Manager.GetString("WallEditor_ToolTip_AlignRight");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Align Top.
        /// </summary>
        public static string WallEditor_ToolTip_AlignTop {
            get {
                return Manager.GetString("WallEditor_ToolTip_AlignTop");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Align Middle.
        /// </summary>
        public static string WallEditor_ToolTip_AlignMiddle {
            get {
                return Manager.GetString("WallEditor_ToolTip_AlignMiddle");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Align Bottom.
        /// </summary>
        public static string WallEditor_ToolTip_AlignBottom {
            get {
                return Manager.GetString("WallEditor_ToolTip_AlignBottom");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Backup to SD Card.
        /// </summary>
        public static string Settings_BackupToSDCard {
            get {
                return Manager.GetString("Settings_BackupToSDCard");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Model Name.
        /// </summary>
        public static string Settings_System_ModelName {
            get {
                return Manager.GetString("Settings_System_ModelName");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Model Number.
        /// </summary>
        public static string Settings_System_ModelNumber {
            get {
                return Manager.GetString("Settings_System_ModelNumber");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Backup.
        /// </summary>
        public static string Settings_BackupAndRestore_Backup {
            get {
                return Manager.GetString("Settings_BackupAndRestore_Backup");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Backing up may take several minutes. During this time avoid messing with the unit..
        /// </summary>
        public static string Settings_BackupAndRestore_BackupWarning {
            get {
                return Manager.GetString("Settings_BackupAndRestore_BackupWarning");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Serial Number.
        /// </summary>
        public static string Settings_System_SerialNumber {
            get {
                return Manager.GetString("Settings_System_SerialNumber");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Software Version.
        /// </summary>
        public static string Settings_System_ApplicationVersion {
            get {
                return Manager.GetString("Settings_System_ApplicationVersion");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to API Version.
        /// </summary>
        public static string Settings_System_APIVersion {
            get {
                return Manager.GetString("Settings_System_APIVersion");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Firmware Version.
        /// </summary>
        public static string Settings_System_FirmwareVersion {
            get {
                return Manager.GetString("Settings_System_FirmwareVersion");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Firmware Date of Manufacture.
        /// </summary>
        public static string Settings_System_FirmwareDate {
            get {
                return Manager.GetString("Settings_System_FirmwareDate");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Backup failed. Please see logs..
        /// </summary>
        public static string Message_BackupFailed {
            get {
                return Manager.GetString("Message_BackupFailed");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Backup succeeded..
        /// </summary>
        public static string Message_BackupSucceeded {
            get {
                return Manager.GetString("Message_BackupSucceeded");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to IP Address.
        /// </summary>
        public static string IPAddress {
            get {
                return Manager.GetString("IPAddress");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Restore from SD Card.
        /// </summary>
        public static string Settings_RestoreFromSDCard {
            get {
                return Manager.GetString("Settings_RestoreFromSDCard");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Settings.
        /// </summary>
        public static string SettingsContainer_Settings {
            get {
                return Manager.GetString("SettingsContainer_Settings");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Information.
        /// </summary>
        public static string SettingsContainer_Information {
            get {
                return Manager.GetString("SettingsContainer_Information");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Restore.
        /// </summary>
        public static string Settings_BackupAndRestore_Restore {
            get {
                return Manager.GetString("Settings_BackupAndRestore_Restore");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to This is an irreversible action. Continue?.
        /// </summary>
        public static string Settings_BackupAndRestore_RestoreWarning {
            get {
                return Manager.GetString("Settings_BackupAndRestore_RestoreWarning");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Restore failed. Please see logs..
        /// </summary>
        public static string Message_RestoreFailed {
            get {
                return Manager.GetString("Message_RestoreFailed");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Restore succeeded..
        /// </summary>
        public static string Message_RestoreSucceeded {
            get {
                return Manager.GetString("Message_RestoreSucceeded");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Setting the date and time can only be performed if the unit is equipped with a real time clock and there is a working battery present..
        /// </summary>
        public static string Settings_Time_NoRtcMessage {
            get {
                return Manager.GetString("Settings_Time_NoRtcMessage");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Current Time:.
        /// </summary>
        public static string Settings_Time_CurrentTime {
            get {
                return Manager.GetString("Settings_Time_CurrentTime");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Installing the user certificate while HTTPS is enabled will invalidate the current connection..
        /// </summary>
        public static string Settings_Certificates_User_InstallWarning {
            get {
                return Manager.GetString("Settings_Certificates_User_InstallWarning");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Not Set.
        /// </summary>
        public static string Settings_Time_NotSet {
            get {
                return Manager.GetString("Settings_Time_NotSet");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to New Time:.
        /// </summary>
        public static string Settings_Time_NewTime {
            get {
                return Manager.GetString("Settings_Time_NewTime");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to COMMON NAME.
        /// </summary>
        public static string Settings_Certificates_User_CommonName {
            get {
                return Manager.GetString("Settings_Certificates_User_CommonName");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to START DATE.
        /// </summary>
        public static string Settings_Certificates_User_StartDate {
            get {
                return Manager.GetString("Settings_Certificates_User_StartDate");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Network Time Protocol.
        /// </summary>
        public static string Settings_Time_Ntp {
            get {
                return Manager.GetString("Settings_Time_Ntp");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to EXPIRY DATE.
        /// </summary>
        public static string Settings_Certificates_User_ExpiryDate {
            get {
                return Manager.GetString("Settings_Certificates_User_ExpiryDate");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Address.
        /// </summary>
        public static string Settings_Time_Ntp_IPAddress {
            get {
                return Manager.GetString("Settings_Time_Ntp_IPAddress");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to USER CA CERTIFICATE.
        /// </summary>
        public static string Settings_Certificates_User_HasCaCert {
            get {
                return Manager.GetString("Settings_Certificates_User_HasCaCert");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Install certificate from a PKCS12 encoded file.
        /// </summary>
        public static string Settings_Certificates_User_InstallConfirm {
            get {
                return Manager.GetString("Settings_Certificates_User_InstallConfirm");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Current Certificate.
        /// </summary>
        public static string Settings_Certificates_CurrentCertificate {
            get {
                return Manager.GetString("Settings_Certificates_CurrentCertificate");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        public static string Settings_Certificates_Name {
            get {
                return Manager.GetString("Settings_Certificates_Name");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Start Date.
        /// </summary>
        public static string Settings_Certificates_StartDate {
            get {
                return Manager.GetString("Settings_Certificates_StartDate");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Expiry Date.
        /// </summary>
        public static string Settings_Certificates_ExpiryDate {
            get {
                return Manager.GetString("Settings_Certificates_ExpiryDate");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to User Certificate.
        /// </summary>
        public static string Settings_Certificates_UserCertificate {
            get {
                return Manager.GetString("Settings_Certificates_UserCertificate");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to This role has access to everything..
        /// </summary>
        public static string Settings_Users_Administrator {
            get {
                return Manager.GetString("Settings_Users_Administrator");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Enable user certificate authorization.
        /// </summary>
        public static string Settings_Certificates_UserCertificateEnabled {
            get {
                return Manager.GetString("Settings_Certificates_UserCertificateEnabled");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Role.
        /// </summary>
        public static string Settings_Users_UserRole {
            get {
                return Manager.GetString("Settings_Users_UserRole");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Enable auto logout after.
        /// </summary>
        public static string Settings_Users_EnableTimeout {
            get {
                return Manager.GetString("Settings_Users_EnableTimeout");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Username.
        /// </summary>
        public static string Username {
            get {
                return Manager.GetString("Username");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Password.
        /// </summary>
        public static string Password {
            get {
                return Manager.GetString("Password");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to minutes.
        /// </summary>
        public static string Settings_Users_Minutes {
            get {
                return Manager.GetString("Settings_Users_Minutes");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Upload User Certificate.
        /// </summary>
        public static string Settings_Certificates_UploadUserCertificate {
            get {
                return Manager.GetString("Settings_Certificates_UploadUserCertificate");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Open PKCS12 File.
        /// </summary>
        public static string Settings_Certificates_OpenPkcs12File {
            get {
                return Manager.GetString("Settings_Certificates_OpenPkcs12File");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Please choose a Public-Key Cryptography Standard (PKCS) #12 file for the user certificate..
        /// </summary>
        public static string Settings_Certificates_ChoosePkcs12File {
            get {
                return Manager.GetString("Settings_Certificates_ChoosePkcs12File");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to PKCS12 Password.
        /// </summary>
        public static string Settings_Certificates_Pkcs12Password {
            get {
                return Manager.GetString("Settings_Certificates_Pkcs12Password");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Optional.
        /// </summary>
        public static string Settings_Certificates_Optional {
            get {
                return Manager.GetString("Settings_Certificates_Optional");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Role #1.
        /// </summary>
        public static string Settings_Users_User1 {
            get {
                return Manager.GetString("Settings_Users_User1");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Private Key Password.
        /// </summary>
        public static string Settings_Certificates_PrivateKeyPassword {
            get {
                return Manager.GetString("Settings_Certificates_PrivateKeyPassword");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Start User Certificate Upload.
        /// </summary>
        public static string Settings_Certificates_StartUserCertificateUpload {
            get {
                return Manager.GetString("Settings_Certificates_StartUserCertificateUpload");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Role #2.
        /// </summary>
        public static string Settings_Users_User2 {
            get {
                return Manager.GetString("Settings_Users_User2");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Maximum Windows.
        /// </summary>
        public static string Settings_Constraints_MaximumWindows {
            get {
                return Manager.GetString("Settings_Constraints_MaximumWindows");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Maximum Video Walls.
        /// </summary>
        public static string Settings_Constraints_MaximumVideoWalls {
            get {
                return Manager.GetString("Settings_Constraints_MaximumVideoWalls");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Status.
        /// </summary>
        public static string Settings_Encoder100_Status {
            get {
                return Manager.GetString("Settings_Encoder100_Status");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Maximum Preset Playlists.
        /// </summary>
        public static string Settings_Constraints_MaximumPresets {
            get {
                return Manager.GetString("Settings_Constraints_MaximumPresets");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Start Encoding.
        /// </summary>
        public static string Settings_Encoder100_StartEncoding {
            get {
                return Manager.GetString("Settings_Encoder100_StartEncoding");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Stop Encoding.
        /// </summary>
        public static string Settings_Encoder100_StopEncoding {
            get {
                return Manager.GetString("Settings_Encoder100_StopEncoding");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Role #3.
        /// </summary>
        public static string Settings_Users_User3 {
            get {
                return Manager.GetString("Settings_Users_User3");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Stream.
        /// </summary>
        public static string Settings_Encoder100_Stream {
            get {
                return Manager.GetString("Settings_Encoder100_Stream");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Stream Address.
        /// </summary>
        public static string Settings_Encoder100_StreamAddress {
            get {
                return Manager.GetString("Settings_Encoder100_StreamAddress");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Default Unit of Measure.
        /// </summary>
        public static string Settings_General_DefaultUnit {
            get {
                return Manager.GetString("Settings_General_DefaultUnit");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Maximum Log Messages.
        /// </summary>
        public static string Settings_General_MaximumLogMessages {
            get {
                return Manager.GetString("Settings_General_MaximumLogMessages");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Sharing Analytics.
        /// </summary>
        public static string Settings_General_ShouldTrackUsage {
            get {
                return Manager.GetString("Settings_General_ShouldTrackUsage");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Statistics.
        /// </summary>
        public static string Settings_Encoder100_Statistics {
            get {
                return Manager.GetString("Settings_Encoder100_Statistics");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Clear Recent File List.
        /// </summary>
        public static string Settings_General_ClearRecentFiles {
            get {
                return Manager.GetString("Settings_General_ClearRecentFiles");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Clear.
        /// </summary>
        public static string Clear {
            get {
                return Manager.GetString("Clear");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Save.
        /// </summary>
        public static string Save {
            get {
                return Manager.GetString("Save");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Bitrate.
        /// </summary>
        public static string Settings_Encoder100_Bitrate {
            get {
                return Manager.GetString("Settings_Encoder100_Bitrate");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        public static string Cancel {
            get {
                return Manager.GetString("Cancel");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Average Bitrate.
        /// </summary>
        public static string Settings_Encoder100_AvgBitrate {
            get {
                return Manager.GetString("Settings_Encoder100_AvgBitrate");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Role #4.
        /// </summary>
        public static string Settings_Users_User4 {
            get {
                return Manager.GetString("Settings_Users_User4");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Framerate.
        /// </summary>
        public static string Settings_Encoder100_Framerate {
            get {
                return Manager.GetString("Settings_Encoder100_Framerate");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Average Framerate.
        /// </summary>
        public static string Settings_Encoder100_AvgFramerate {
            get {
                return Manager.GetString("Settings_Encoder100_AvgFramerate");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Capture.
        /// </summary>
        public static string Settings_Encoder100_Capture {
            get {
                return Manager.GetString("Settings_Encoder100_Capture");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Video.
        /// </summary>
        public static string Settings_Encoder100_Video {
            get {
                return Manager.GetString("Settings_Encoder100_Video");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Audio.
        /// </summary>
        public static string Settings_Encoder100_Audio {
            get {
                return Manager.GetString("Settings_Encoder100_Audio");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Sample Rate.
        /// </summary>
        public static string Settings_Encoder100_SampleRate {
            get {
                return Manager.GetString("Settings_Encoder100_SampleRate");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Module Health and Diagnostics.
        /// </summary>
        public static string SettingsContainer_ModuleHealth {
            get {
                return Manager.GetString("SettingsContainer_ModuleHealth");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Core Temp.
        /// </summary>
        public static string Settings_Networking_CoreTemperature {
            get {
                return Manager.GetString("Settings_Networking_CoreTemperature");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Encode.
        /// </summary>
        public static string Settings_Encoder100_Encode {
            get {
                return Manager.GetString("Settings_Encoder100_Encode");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Profile.
        /// </summary>
        public static string Settings_Encoder100_Profile {
            get {
                return Manager.GetString("Settings_Encoder100_Profile");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to High Quality.
        /// </summary>
        public static string Settings_Encoder100_Profile_HighQuality {
            get {
                return Manager.GetString("Settings_Encoder100_Profile_HighQuality");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Link Speed.
        /// </summary>
        public static string Settings_Networking_LinkSpeed {
            get {
                return Manager.GetString("Settings_Networking_LinkSpeed");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to (1000 Mbps, Up to 65% video quality, Up to 200ms video latency).
        /// </summary>
        public static string Settings_Encoder100_Profile_HighQuality_Tooltip {
            get {
                return Manager.GetString("Settings_Encoder100_Profile_HighQuality_Tooltip");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to DNS 1.
        /// </summary>
        public static string Settings_Networking_DNS1 {
            get {
                return Manager.GetString("Settings_Networking_DNS1");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Balanced.
        /// </summary>
        public static string Settings_Encoder100_Profile_Balanced {
            get {
                return Manager.GetString("Settings_Encoder100_Profile_Balanced");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to (200-1000 Mbps, 55-65% video quality, Up to 200ms video latency).
        /// </summary>
        public static string Settings_Encoder100_Profile_Balanced_Tooltip {
            get {
                return Manager.GetString("Settings_Encoder100_Profile_Balanced_Tooltip");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Low Bandwidth.
        /// </summary>
        public static string Settings_Encoder100_Profile_LowBandwidth {
            get {
                return Manager.GetString("Settings_Encoder100_Profile_LowBandwidth");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to DNS 2.
        /// </summary>
        public static string Settings_Networking_DNS2 {
            get {
                return Manager.GetString("Settings_Networking_DNS2");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to (low bandwidth links, very low bitrates, 1xx-200 Mbps, optimized for 40-70% video quality, Up to 300ms video latency).
        /// </summary>
        public static string Settings_Encoder100_Profile_LowBandwidth_Tooltip {
            get {
                return Manager.GetString("Settings_Encoder100_Profile_LowBandwidth_Tooltip");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Custom.
        /// </summary>
        public static string Settings_Encoder100_Profile_Custom {
            get {
                return Manager.GetString("Settings_Encoder100_Profile_Custom");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to (User defined).
        /// </summary>
        public static string Settings_Encoder100_Profile_Custom_Tooltip {
            get {
                return Manager.GetString("Settings_Encoder100_Profile_Custom_Tooltip");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Encoding.
        /// </summary>
        public static string Settings_Encoder100_Encoding {
            get {
                return Manager.GetString("Settings_Encoder100_Encoding");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Specific Video Size.
        /// </summary>
        public static string Settings_Encoder100_SpecificVideoSize {
            get {
                return Manager.GetString("Settings_Encoder100_SpecificVideoSize");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Target Bitrate.
        /// </summary>
        public static string Settings_Encoder100_TargetBitrate {
            get {
                return Manager.GetString("Settings_Encoder100_TargetBitrate");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Audio Bitrate.
        /// </summary>
        public static string Settings_Encoder100_AudioBitrate {
            get {
                return Manager.GetString("Settings_Encoder100_AudioBitrate");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Bitrate Encoding.
        /// </summary>
        public static string Settings_Encoder100_BitrateEncoding {
            get {
                return Manager.GetString("Settings_Encoder100_BitrateEncoding");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Streaming.
        /// </summary>
        public static string Settings_Encoder100_Streaming {
            get {
                return Manager.GetString("Settings_Encoder100_Streaming");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Stream Port.
        /// </summary>
        public static string Settings_Encoder100_StreamPort {
            get {
                return Manager.GetString("Settings_Encoder100_StreamPort");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Multicast.
        /// </summary>
        public static string Settings_Encoder100_Multicast {
            get {
                return Manager.GetString("Settings_Encoder100_Multicast");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Multicast Group Address.
        /// </summary>
        public static string Settings_Encoder100_MulticastGroupAddress {
            get {
                return Manager.GetString("Settings_Encoder100_MulticastGroupAddress");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Easing Function.
        /// </summary>
        public static string Settings_General_PresetEasing {
            get {
                return Manager.GetString("Settings_General_PresetEasing");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Multicast Time To Live.
        /// </summary>
        public static string Settings_Encoder100_MulticastTimeToLive {
            get {
                return Manager.GetString("Settings_Encoder100_MulticastTimeToLive");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Network.
        /// </summary>
        public static string Settings_Encoder100_Network {
            get {
                return Manager.GetString("Settings_Encoder100_Network");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Reset to Factory Defaults.
        /// </summary>
        public static string Settings_Firmware_ResetToFactoryDefaults {
            get {
                return Manager.GetString("Settings_Firmware_ResetToFactoryDefaults");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to This will delete all saved data on the device..
        /// </summary>
        public static string Settings_Firmware_ResetWarning {
            get {
                return Manager.GetString("Settings_Firmware_ResetWarning");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Reset Settings.
        /// </summary>
        public static string Settings_Firmware_ResetSettings {
            get {
                return Manager.GetString("Settings_Firmware_ResetSettings");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Firmware.
        /// </summary>
        public static string SettingsContainer_FirmwareAndDefaults {
            get {
                return Manager.GetString("SettingsContainer_FirmwareAndDefaults");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Factory reset failed. Please see logs..
        /// </summary>
        public static string SettingsContainer_FirmwareAndDefaults_Message_ResetFactoryFailed {
            get {
                return Manager.GetString("SettingsContainer_FirmwareAndDefaults_Message_ResetFactoryFailed");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Factory reset succeeded. Reboot to use new parameters..
        /// </summary>
        public static string SettingsContainer_FirmwareAndDefaults_Message_ResetFactorySucceed {
            get {
                return Manager.GetString("SettingsContainer_FirmwareAndDefaults_Message_ResetFactorySucceed");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to System.
        /// </summary>
        public static string Settings_Encoder100_System {
            get {
                return Manager.GetString("Settings_Encoder100_System");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Distribute Vertically.
        /// </summary>
        public static string WallEditor_ToolTip_DistributeVertically {
            get {
                return Manager.GetString("WallEditor_ToolTip_DistributeVertically");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Distribute Horizontally.
        /// </summary>
        public static string WallEditor_ToolTip_DistributeHorizontally {
            get {
                return Manager.GetString("WallEditor_ToolTip_DistributeHorizontally");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Resize to Same Size.
        /// </summary>
        public static string WallEditor_ToolTip_ResizeSame {
            get {
                return Manager.GetString("WallEditor_ToolTip_ResizeSame");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        public static string Settings_Encoder100_Name {
            get {
                return Manager.GetString("Settings_Encoder100_Name");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Serial Number.
        /// </summary>
        public static string Settings_Encoder100_SerialNumber {
            get {
                return Manager.GetString("Settings_Encoder100_SerialNumber");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Move Objects to Center.
        /// </summary>
        public static string WallEditor_ToolTip_MoveObjectsToCenter {
            get {
                return Manager.GetString("WallEditor_ToolTip_MoveObjectsToCenter");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Firmware Version.
        /// </summary>
        public static string Settings_Encoder100_Version {
            get {
                return Manager.GetString("Settings_Encoder100_Version");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Snap Items.
        /// </summary>
        public static string WallEditor_ToolTip_Snap {
            get {
                return Manager.GetString("WallEditor_ToolTip_Snap");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Test Pattern.
        /// </summary>
        public static string TestPattern {
            get {
                return Manager.GetString("TestPattern");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Edge blending.
        /// </summary>
        public static string WallEditor_ToolTip_EdgeBlend {
            get {
                return Manager.GetString("WallEditor_ToolTip_EdgeBlend");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Display Resolution.
        /// </summary>
        public static string WallEditor_PixelMode {
            get {
                return Manager.GetString("WallEditor_PixelMode");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Undo.
        /// </summary>
        public static string Undo {
            get {
                return Manager.GetString("Undo");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Red.
        /// </summary>
        public static string Red {
            get {
                return Manager.GetString("Red");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Redo.
        /// </summary>
        public static string Redo {
            get {
                return Manager.GetString("Redo");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Preview Mode.
        /// </summary>
        public static string PreviewMode {
            get {
                return Manager.GetString("PreviewMode");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Displays.
        /// </summary>
        public static string WallEditor_TextBlock_Displays {
            get {
                return Manager.GetString("WallEditor_TextBlock_Displays");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Windows.
        /// </summary>
        public static string WallEditor_TextBlock_Windows {
            get {
                return Manager.GetString("WallEditor_TextBlock_Windows");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Try restarting the device. If that doesn&apos;t work try restarting the application..
        /// </summary>
        public static string Module_Status_Failed_RestartMessage {
            get {
                return Manager.GetString("Module_Status_Failed_RestartMessage");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Previous.
        /// </summary>
        public static string Previous {
            get {
                return Manager.GetString("Previous");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Next.
        /// </summary>
        public static string Next {
            get {
                return Manager.GetString("Next");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Click here to go to the module configuration.
        /// </summary>
        public static string Module_Status_FailedModConfigLink {
            get {
                return Manager.GetString("Module_Status_FailedModConfigLink");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to X.
        /// </summary>
        public static string WallEditor_TextBlock_X {
            get {
                return Manager.GetString("WallEditor_TextBlock_X");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Y.
        /// </summary>
        public static string WallEditor_TextBlock_Y {
            get {
                return Manager.GetString("WallEditor_TextBlock_Y");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Width.
        /// </summary>
        public static string WallEditor_TextBlock_Width {
            get {
                return Manager.GetString("WallEditor_TextBlock_Width");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Height.
        /// </summary>
        public static string WallEditor_TextBlock_Height {
            get {
                return Manager.GetString("WallEditor_TextBlock_Height");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Rotation.
        /// </summary>
        public static string WallEditor_TextBlock_Rotation {
            get {
                return Manager.GetString("WallEditor_TextBlock_Rotation");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to This field cannot be altered..
        /// </summary>
        public static string Module_Health_Alert_Message {
            get {
                return Manager.GetString("Module_Health_Alert_Message");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Maintain Ratio.
        /// </summary>
        public static string WallEditor_CheckBox_MaintainRatio {
            get {
                return Manager.GetString("WallEditor_CheckBox_MaintainRatio");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Configuration.
        /// </summary>
        public static string SaveConfiguration_Save {
            get {
                return Manager.GetString("SaveConfiguration_Save");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Save to Connected Device.
        /// </summary>
        public static string SaveConfiguration_SaveToConnectedDevice {
            get {
                return Manager.GetString("SaveConfiguration_SaveToConnectedDevice");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Save to File.
        /// </summary>
        public static string SaveToFile {
            get {
                return Manager.GetString("SaveToFile");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Add Display.
        /// </summary>
        public static string WallEditor_AddDisplay {
            get {
                return Manager.GetString("WallEditor_AddDisplay");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Close.
        /// </summary>
        public static string Close {
            get {
                return Manager.GetString("Close");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Reset Edge Blending.
        /// </summary>
        public static string ResetEdgeBlending {
            get {
                return Manager.GetString("ResetEdgeBlending");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Add Source.
        /// </summary>
        public static string WallEditor_AddSource {
            get {
                return Manager.GetString("WallEditor_AddSource");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Save as New.
        /// </summary>
        public static string Playlist_SaveQueueAs_New {
            get {
                return Manager.GetString("Playlist_SaveQueueAs_New");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Replace Existing.
        /// </summary>
        public static string Playlist_SaveQueueAs_ReplaceExisting {
            get {
                return Manager.GetString("Playlist_SaveQueueAs_ReplaceExisting");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Add a Display to the Canvas or Edit an Equipment Display Output.
        /// </summary>
        public static string AddDisplay_LabelOutput {
            get {
                return Manager.GetString("AddDisplay_LabelOutput");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Create a New Source Equipment or Edit a Source Equipment Input.
        /// </summary>
        public static string AddSource_LabelInput {
            get {
                return Manager.GetString("AddSource_LabelInput");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        public static string Name {
            get {
                return Manager.GetString("Name");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Display Type.
        /// </summary>
        public static string DisplayConfiguration_DisplayType {
            get {
                return Manager.GetString("DisplayConfiguration_DisplayType");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Output Type.
        /// </summary>
        public static string DisplayConfiguration_OutputType {
            get {
                return Manager.GetString("DisplayConfiguration_OutputType");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Width.
        /// </summary>
        public static string Width {
            get {
                return Manager.GetString("Width");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Height.
        /// </summary>
        public static string Height {
            get {
                return Manager.GetString("Height");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Top Bezel Size.
        /// </summary>
        public static string DisplayConfiguration_BezelTop {
            get {
                return Manager.GetString("DisplayConfiguration_BezelTop");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to inches.
        /// </summary>
        public static string Inches {
            get {
                return Manager.GetString("Inches");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Right Bezel Size.
        /// </summary>
        public static string DisplayConfiguration_BezelRight {
            get {
                return Manager.GetString("DisplayConfiguration_BezelRight");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Bottom Bezel Size.
        /// </summary>
        public static string DisplayConfiguration_BezelBottom {
            get {
                return Manager.GetString("DisplayConfiguration_BezelBottom");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Left Bezel Size.
        /// </summary>
        public static string DisplayConfiguration_BezelLeft {
            get {
                return Manager.GetString("DisplayConfiguration_BezelLeft");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Export to File.
        /// </summary>
        public static string ExportToFile {
            get {
                return Manager.GetString("ExportToFile");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Send.
        /// </summary>
        public static string Send {
            get {
                return Manager.GetString("Send");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Create New Display.
        /// </summary>
        public static string CreateDisplayEquipment {
            get {
                return Manager.GetString("CreateDisplayEquipment");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Preview Video.
        /// </summary>
        public static string SourceConfiguration_PreviewVideo {
            get {
                return Manager.GetString("SourceConfiguration_PreviewVideo");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Resolution.
        /// </summary>
        public static string SourceConfiguration_Resolution {
            get {
                return Manager.GetString("SourceConfiguration_Resolution");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Create New Source.
        /// </summary>
        public static string CreateSourceEquipment {
            get {
                return Manager.GetString("CreateSourceEquipment");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Preset Name.
        /// </summary>
        public static string Preset_AddPreset {
            get {
                return Manager.GetString("Preset_AddPreset");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Duration(s).
        /// </summary>
        public static string Preset_DurationLabel {
            get {
                return Manager.GetString("Preset_DurationLabel");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Maximum Duration.
        /// </summary>
        public static string Preset_MaxDurationLabel {
            get {
                return Manager.GetString("Preset_MaxDurationLabel");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Used Presets.
        /// </summary>
        public static string Preset_UsedPresets {
            get {
                return Manager.GetString("Preset_UsedPresets");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Sources.
        /// </summary>
        public static string WallEditor_TextBlock_Sources {
            get {
                return Manager.GetString("WallEditor_TextBlock_Sources");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Device Command.
        /// </summary>
        public static string DeviceCommand {
            get {
                return Manager.GetString("DeviceCommand");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to VisionPro Video Wall.
        /// </summary>
        public static string DocumentsApplicationFolderName {
            get {
                return Manager.GetString("DocumentsApplicationFolderName");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Load.
        /// </summary>
        public static string Home_ConfigurationLoad {
            get {
                return Manager.GetString("Home_ConfigurationLoad");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to New.
        /// </summary>
        public static string Home_ConfigurationNew {
            get {
                return Manager.GetString("Home_ConfigurationNew");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Connect.
        /// </summary>
        public static string Home_Connect {
            get {
                return Manager.GetString("Home_Connect");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Disconnect.
        /// </summary>
        public static string Home_Disconnect {
            get {
                return Manager.GetString("Home_Disconnect");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Pull.
        /// </summary>
        public static string Home_Pull {
            get {
                return Manager.GetString("Home_Pull");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Dashboard.
        /// </summary>
        public static string Header_Dashboard {
            get {
                return Manager.GetString("Header_Dashboard");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Editor.
        /// </summary>
        public static string Header_Editor {
            get {
                return Manager.GetString("Header_Editor");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Configuration.
        /// </summary>
        public static string Header_Home {
            get {
                return Manager.GetString("Header_Home");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Media 4K .
        /// </summary>
        public static string Module_DVI_U_2_IN_DisplayName {
            get {
                return Manager.GetString("Module_DVI_U_2_IN_DisplayName");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to HDBaseT 2.
        /// </summary>
        public static string Module_HDBASET_2_IN_DisplayName {
            get {
                return Manager.GetString("Module_HDBASET_2_IN_DisplayName");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to HDMI 2K.
        /// </summary>
        public static string Module_HDMI_2K_4_IN_DisplayName {
            get {
                return Manager.GetString("Module_HDMI_2K_4_IN_DisplayName");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to HDMI 4K .
        /// </summary>
        public static string Module_HDMI_4K_2_IN_DisplayName {
            get {
                return Manager.GetString("Module_HDMI_4K_2_IN_DisplayName");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Media 4K .
        /// </summary>
        public static string Module_MEDIA_4K_IN_DisplayName {
            get {
                return Manager.GetString("Module_MEDIA_4K_IN_DisplayName");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No Card.
        /// </summary>
        public static string Module_NO_CARD_DisplayName {
            get {
                return Manager.GetString("Module_NO_CARD_DisplayName");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SDI 4.
        /// </summary>
        public static string Module_SDI_3G_4_IN_DisplayName {
            get {
                return Manager.GetString("Module_SDI_3G_4_IN_DisplayName");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to S/PDIF 1.
        /// </summary>
        public static string Module_SPDIF_1_OUT_DisplayName {
            get {
                return Manager.GetString("Module_SPDIF_1_OUT_DisplayName");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Administrator.
        /// </summary>
        public static string User_AdministratorName {
            get {
                return Manager.GetString("User_AdministratorName");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Digital Audio 2.
        /// </summary>
        public static string Module_AUDIO_2_IN_4_OUT_DisplayName {
            get {
                return Manager.GetString("Module_AUDIO_2_IN_4_OUT_DisplayName");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to VisionPro-Video-Wall.
        /// </summary>
        public static string Vendor_DeviceDiscoveryID {
            get {
                return Manager.GetString("Vendor_DeviceDiscoveryID");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Media 4KM, DVI-U, HDMI 4K, HDMI 2K, HDBaseT, HDBaseT MV, SDI 4, SDI 12G-4.
        /// </summary>
        public static string Vendor_SupportedCardTypes {
            get {
                return Manager.GetString("Vendor_SupportedCardTypes");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Advanced Media VisionPro with 4x SDI digital video. Works with VisionPro Video Wall..
        /// </summary>
        public static string Vendor_SupportedProducts {
            get {
                return Manager.GetString("Vendor_SupportedProducts");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to VisionPro Projects (*.VP)|*.VP.
        /// </summary>
        public static string Vendor_Supported_FileExtensions {
            get {
                return Manager.GetString("Vendor_Supported_FileExtensions");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Matrox Graphics Inc..
        /// </summary>
        public static string Vendor_ManufacturerName {
            get {
                return Manager.GetString("Vendor_ManufacturerName");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Readonly property.
        /// </summary>
        public static string ReadOnly_Property {
            get {
                return Manager.GetString("ReadOnly_Property");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to This will overwrite the current selected default EDID, are you sure?.
        /// </summary>
        public static string Edid_Overwrite_Default_Warning {
            get {
                return Manager.GetString("Edid_Overwrite_Default_Warning");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to overwrite this EDID?.
        /// </summary>
        public static string Edid_Overwrite_Warning {
            get {
                return Manager.GetString("Edid_Overwrite_Warning");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Overwrite EDID.
        /// </summary>
        public static string Edid_Overwrite_Warning_Header {
            get {
                return Manager.GetString("Edid_Overwrite_Warning_Header");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to remove this EDID?.
        /// </summary>
        public static string Edid_Remove_Warning {
            get {
                return Manager.GetString("Edid_Remove_Warning");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Delete EDID.
        /// </summary>
        public static string Edid_Remove_Warning_Header {
            get {
                return Manager.GetString("Edid_Remove_Warning_Header");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Edid Manager.
        /// </summary>
        public static string SettingsContainer_EdidManager {
            get {
                return Manager.GetString("SettingsContainer_EdidManager");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Choose EDID File.
        /// </summary>
        public static string Settings_Edids_ChooseEdidFile {
            get {
                return Manager.GetString("Settings_Edids_ChooseEdidFile");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to EDID File Name.
        /// </summary>
        public static string Settings_Edids_EdidFileName {
            get {
                return Manager.GetString("Settings_Edids_EdidFileName");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Install EDID.
        /// </summary>
        public static string Settings_Edids_InstallEdid {
            get {
                return Manager.GetString("Settings_Edids_InstallEdid");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Installing....
        /// </summary>
        public static string Settings_Edids_InstallingMessage {
            get {
                return Manager.GetString("Settings_Edids_InstallingMessage");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Installation failed or timeout. After waiting, navigate back to this page for status..
        /// </summary>
        public static string Settings_Edids_InstallingMessage_Failed {
            get {
                return Manager.GetString("Settings_Edids_InstallingMessage_Failed");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Choose a user-provided EDID in binary format (*.bin) to install on the VisionPro Video Wall. The maximum number of stored user-provided EDIDs is dependent on the model of the VisionPro Video Wall..
        /// </summary>
        public static string Settings_Edids_InstallMessage {
            get {
                return Manager.GetString("Settings_Edids_InstallMessage");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Total Installed.
        /// </summary>
        public static string Settings_Edids_TotalInstalledEdids {
            get {
                return Manager.GetString("Settings_Edids_TotalInstalledEdids");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Label Settings.
        /// </summary>
        public static string Playlist_ActiveQueue_LabelSettings {
            get {
                return Manager.GetString("Playlist_ActiveQueue_LabelSettings");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Show playlist detail label.
        /// </summary>
        public static string Playlist_ActiveQueue_ShowLabel {
            get {
                return Manager.GetString("Playlist_ActiveQueue_ShowLabel");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Avip Labels.
        /// </summary>
        public static string SettingsContainer_AvipLabels {
            get {
                return Manager.GetString("SettingsContainer_AvipLabels");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to EZTVServer IP Address.
        /// </summary>
        public static string Settings_General_EztvServerIpAddress {
            get {
                return Manager.GetString("Settings_General_EztvServerIpAddress");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to EZTVServer API Password.
        /// </summary>
        public static string Settings_General_EztvServerApiPassword {
            get {
                return Manager.GetString("Settings_General_EztvServerApiPassword");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Syncing.
        /// </summary>
        public static string Module_Status_Syncing {
            get {
                return Manager.GetString("Module_Status_Syncing");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to FTP Address.
        /// </summary>
        public static string Settings_NetworkClients_FtpAddress {
            get {
                return Manager.GetString("Settings_NetworkClients_FtpAddress");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to FTP Password.
        /// </summary>
        public static string Settings_NetworkClients_FtpPassword {
            get {
                return Manager.GetString("Settings_NetworkClients_FtpPassword");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to FTP Port.
        /// </summary>
        public static string Settings_NetworkClients_FtpPort {
            get {
                return Manager.GetString("Settings_NetworkClients_FtpPort");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to FTP Username.
        /// </summary>
        public static string Settings_NetworkClients_FtpUsername {
            get {
                return Manager.GetString("Settings_NetworkClients_FtpUsername");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Use TLS.
        /// </summary>
        public static string Settings_NetworkClients_FtpUseTls {
            get {
                return Manager.GetString("Settings_NetworkClients_FtpUseTls");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Network Clients.
        /// </summary>
        public static string SettingsContainer_NetworkClients {
            get {
                return Manager.GetString("SettingsContainer_NetworkClients");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to FTP.
        /// </summary>
        public static string Settings_NetworkClients_Ftp {
            get {
                return Manager.GetString("Settings_NetworkClients_Ftp");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to HDMI 2K OUT.
        /// </summary>
        public static string Module_HDMI_2K_8_OUT_DisplayName {
            get {
                return Manager.GetString("Module_HDMI_2K_8_OUT_DisplayName");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to HDMI 4K OUT.
        /// </summary>
        public static string Module_HDMI_4K_4_OUT_DisplayName {
            get {
                return Manager.GetString("Module_HDMI_4K_4_OUT_DisplayName");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No Card.
        /// </summary>
        public static string Module_BONDING_0_OUT_DisplayName {
            get {
                return Manager.GetString("Module_BONDING_0_OUT_DisplayName");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Double click to add to the canvas.
        /// </summary>
        public static string Display_ToolTip_AddToCanvas {
            get {
                return Manager.GetString("Display_ToolTip_AddToCanvas");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Edit display.
        /// </summary>
        public static string Display_Tooltip_EquipmentEdit {
            get {
                return Manager.GetString("Display_Tooltip_EquipmentEdit");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to New preset.
        /// </summary>
        public static string Preset_Tooltip_AddNew {
            get {
                return Manager.GetString("Preset_Tooltip_AddNew");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Clone preset.
        /// </summary>
        public static string Preset_Tooltip_Clone {
            get {
                return Manager.GetString("Preset_Tooltip_Clone");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Edit.
        /// </summary>
        public static string Preset_Tooltip_Edit {
            get {
                return Manager.GetString("Preset_Tooltip_Edit");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Remove.
        /// </summary>
        public static string Preset_Tooltip_Remove {
            get {
                return Manager.GetString("Preset_Tooltip_Remove");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Save to disk.
        /// </summary>
        public static string Preset_Tooltip_Save {
            get {
                return Manager.GetString("Preset_Tooltip_Save");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to All the equipment on canvas is connected and useable. Save the configuration and load..
        /// </summary>
        public static string VWP2_OCE_UseableCanvas_Part1 {
            get {
                return Manager.GetString("VWP2_OCE_UseableCanvas_Part1");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to config on your VisionPro Video Wall..
        /// </summary>
        public static string VWP2_OCE_UseableCanvas_Part2 {
            get {
                return Manager.GetString("VWP2_OCE_UseableCanvas_Part2");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Digital Audio.
        /// </summary>
        public static string Module_AUDIO_2_IN_3_OUT_DisplayName {
            get {
                return Manager.GetString("Module_AUDIO_2_IN_3_OUT_DisplayName");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Preset name.
        /// </summary>
        public static string Preset_PresetNameLabel {
            get {
                return Manager.GetString("Preset_PresetNameLabel");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Load the preset on the device.
        /// </summary>
        public static string Preset_Tooltip_Load {
            get {
                return Manager.GetString("Preset_Tooltip_Load");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Load the preset on this disk.
        /// </summary>
        public static string Preset_Tooltip_LoadLocal {
            get {
                return Manager.GetString("Preset_Tooltip_LoadLocal");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Device and Canvases.
        /// </summary>
        public static string WallEditor_DeviceAndCanvasesSettings {
            get {
                return Manager.GetString("WallEditor_DeviceAndCanvasesSettings");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Frame Rate Mismatch!.
        /// </summary>
        public static string Output_FrameRateMismatch {
            get {
                return Manager.GetString("Output_FrameRateMismatch");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mismatch between Canvases and Locksource frame rate!.
        /// </summary>
        public static string Layout_CanvasAndLocksourceFrameRateMismatch {
            get {
                return Manager.GetString("Layout_CanvasAndLocksourceFrameRateMismatch");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Frame lock is available when using frame locking mode..
        /// </summary>
        public static string Layout_FramelockLockInfoMessage {
            get {
                return Manager.GetString("Layout_FramelockLockInfoMessage");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Frame lock is available when using synchronized mode..
        /// </summary>
        public static string Layout_SynclockLockInfoMessage {
            get {
                return Manager.GetString("Layout_SynclockLockInfoMessage");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Synchronized mode requires that a lock source is selected..
        /// </summary>
        public static string System_LockSourceNeedsToBeSelected {
            get {
                return Manager.GetString("System_LockSourceNeedsToBeSelected");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Output coordinates are out of range or overlapping. Are you sure you wish to continue?.
        /// </summary>
        public static string Canvas_InvalidOutputCoordinates {
            get {
                return Manager.GetString("Canvas_InvalidOutputCoordinates");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Window/Output coordinates are invalid. Are you sure you wish to continue?.
        /// </summary>
        public static string Canvas_InvalidWindowCoordinates {
            get {
                return Manager.GetString("Canvas_InvalidWindowCoordinates");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No displays are available..
        /// </summary>
        public static string Displays_NoneAvailable {
            get {
                return Manager.GetString("Displays_NoneAvailable");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Name must not contain spaces..
        /// </summary>
        public static string Preset_Error_CannotContainSpace {
            get {
                return Manager.GetString("Preset_Error_CannotContainSpace");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Name cannot be empty..
        /// </summary>
        public static string Preset_Error_CantBeEmpty {
            get {
                return Manager.GetString("Preset_Error_CantBeEmpty");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Invalid value - maximum preset length is 255 characters..
        /// </summary>
        public static string Preset_Error_ExceedsMaxLength {
            get {
                return Manager.GetString("Preset_Error_ExceedsMaxLength");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Selected equipment already assigned to the displays.
        ///
        ///Are you sure you wish to continue?.
        /// </summary>
        public static string Equipment_AssignToDisplay {
            get {
                return Manager.GetString("Equipment_AssignToDisplay");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Accept.
        /// </summary>
        public static string Accept {
            get {
                return Manager.GetString("Accept");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Add to Equipment Library.
        /// </summary>
        public static string Equipment_Tooltip_AddNew {
            get {
                return Manager.GetString("Equipment_Tooltip_AddNew");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Assign.
        /// </summary>
        public static string Assign {
            get {
                return Manager.GetString("Assign");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to System Health.
        /// </summary>
        public static string SettingsContainer_SystemHealth {
            get {
                return Manager.GetString("SettingsContainer_SystemHealth");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to FPGA Deg C.
        /// </summary>
        public static string Settings_System_AboveFPGA {
            get {
                return Manager.GetString("Settings_System_AboveFPGA");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Fan Speed.
        /// </summary>
        public static string Settings_System_FanSpeed {
            get {
                return Manager.GetString("Settings_System_FanSpeed");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to FPGA Core Deg C.
        /// </summary>
        public static string Settings_System_FPGACoreDegC {
            get {
                return Manager.GetString("Settings_System_FPGACoreDegC");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Fan Speeds.
        /// </summary>
        public static string Settings_System_FanSpeeds_Header {
            get {
                return Manager.GetString("Settings_System_FanSpeeds_Header");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Temperatures.
        /// </summary>
        public static string Settings_System_Temperatures_Header {
            get {
                return Manager.GetString("Settings_System_Temperatures_Header");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Fans.
        /// </summary>
        public static string Settings_SystemHealth_FansOverview {
            get {
                return Manager.GetString("Settings_SystemHealth_FansOverview");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Speed.
        /// </summary>
        public static string Settings_SystemHealth_FansOverview_Speed {
            get {
                return Manager.GetString("Settings_SystemHealth_FansOverview_Speed");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Overview.
        /// </summary>
        public static string Settings_SystemHealth_Overview {
            get {
                return Manager.GetString("Settings_SystemHealth_Overview");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Power Supply Units (PSU).
        /// </summary>
        public static string Settings_SystemHealth_PSUOverview {
            get {
                return Manager.GetString("Settings_SystemHealth_PSUOverview");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to PSU 1 Temperature.
        /// </summary>
        public static string Settings_SystemHealth_PSUOverview_PSU1Temp {
            get {
                return Manager.GetString("Settings_SystemHealth_PSUOverview_PSU1Temp");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to PSU 2 Temperature.
        /// </summary>
        public static string Settings_SystemHealth_PSUOverview_PSU2Temp {
            get {
                return Manager.GetString("Settings_SystemHealth_PSUOverview_PSU2Temp");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Sensor Information.
        /// </summary>
        public static string Settings_SystemHealth_SensorInformation {
            get {
                return Manager.GetString("Settings_SystemHealth_SensorInformation");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to System Overview.
        /// </summary>
        public static string Settings_SystemHealth_SystemOverview {
            get {
                return Manager.GetString("Settings_SystemHealth_SystemOverview");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to System PCB Temperature Alert.
        /// </summary>
        public static string Settings_SystemHealth_SystemOverview_Temp {
            get {
                return Manager.GetString("Settings_SystemHealth_SystemOverview_Temp");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Exhaust Fan 1.
        /// </summary>
        public static string Settings_System_FanExhaust1 {
            get {
                return Manager.GetString("Settings_System_FanExhaust1");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Exhaust Fan 2.
        /// </summary>
        public static string Settings_System_FanExhaust2 {
            get {
                return Manager.GetString("Settings_System_FanExhaust2");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Exhaust Fan 3.
        /// </summary>
        public static string Settings_System_FanExhaust3 {
            get {
                return Manager.GetString("Settings_System_FanExhaust3");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Exhaust Fan 4.
        /// </summary>
        public static string Settings_System_FanExhaust4 {
            get {
                return Manager.GetString("Settings_System_FanExhaust4");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to FPGA Fan.
        /// </summary>
        public static string Settings_System_FanFPGA {
            get {
                return Manager.GetString("Settings_System_FanFPGA");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Inlet Fan 1.
        /// </summary>
        public static string Settings_System_FanInlet1 {
            get {
                return Manager.GetString("Settings_System_FanInlet1");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Inlet Fan 2.
        /// </summary>
        public static string Settings_System_FanInlet2 {
            get {
                return Manager.GetString("Settings_System_FanInlet2");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Inlet Fan 3.
        /// </summary>
        public static string Settings_System_FanInlet3 {
            get {
                return Manager.GetString("Settings_System_FanInlet3");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Inlet Fan 4.
        /// </summary>
        public static string Settings_System_FanInlet4 {
            get {
                return Manager.GetString("Settings_System_FanInlet4");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to PSU 1 Cooling Fan.
        /// </summary>
        public static string Settings_System_FanPSU1 {
            get {
                return Manager.GetString("Settings_System_FanPSU1");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to PSU 2 Cooling Fan.
        /// </summary>
        public static string Settings_System_FanPSU2 {
            get {
                return Manager.GetString("Settings_System_FanPSU2");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to FC Inlet Temperature.
        /// </summary>
        public static string Settings_System_FCInletTemp {
            get {
                return Manager.GetString("Settings_System_FCInletTemp");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to FC Outlet Temperature.
        /// </summary>
        public static string Settings_System_FCOutletTemp {
            get {
                return Manager.GetString("Settings_System_FCOutletTemp");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Inlet Temperature (Middle).
        /// </summary>
        public static string Settings_System_InletMidTemp {
            get {
                return Manager.GetString("Settings_System_InletMidTemp");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Outlet Temperature (Middle).
        /// </summary>
        public static string Settings_System_OutletMidTemp {
            get {
                return Manager.GetString("Settings_System_OutletMidTemp");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Outlet Temperature (Top).
        /// </summary>
        public static string Settings_System_OutletTopTemp {
            get {
                return Manager.GetString("Settings_System_OutletTopTemp");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to PSU 1 Temperature.
        /// </summary>
        public static string Settings_System_PSU1Temp {
            get {
                return Manager.GetString("Settings_System_PSU1Temp");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to PSU 2 Temperature.
        /// </summary>
        public static string Settings_System_PSU2Temp {
            get {
                return Manager.GetString("Settings_System_PSU2Temp");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Voltages.
        /// </summary>
        public static string Settings_System_Voltages_Header {
            get {
                return Manager.GetString("Settings_System_Voltages_Header");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Default MPEG-TS IV.
        /// </summary>
        public static string Settings_General_DefaultMpegtsIV {
            get {
                return Manager.GetString("Settings_General_DefaultMpegtsIV");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Must be 32 hex characters.
        /// </summary>
        public static string Error_InvalidKeyFormat {
            get {
                return Manager.GetString("Error_InvalidKeyFormat");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Operating Mode.
        /// </summary>
        public static string Settings_AVIP_OperatingMode {
            get {
                return Manager.GetString("Settings_AVIP_OperatingMode");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No Encoders Found.
        /// </summary>
        public static string Playlist_NoEncodersFound_P1 {
            get {
                return Manager.GetString("Playlist_NoEncodersFound_P1");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to You can select the search button to look for an encoder or enter the device IP and.
        /// </summary>
        public static string Playlist_NoEncodersFound_P2 {
            get {
                return Manager.GetString("Playlist_NoEncodersFound_P2");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to username in the device settings and then scan for the encoder..
        /// </summary>
        public static string Playlist_NoEncodersFound_P3 {
            get {
                return Manager.GetString("Playlist_NoEncodersFound_P3");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Only Matrox Extio and SimplIO encoders are supported.
        /// </summary>
        public static string Playlist_NoEncodersFound_P4 {
            get {
                return Manager.GetString("Playlist_NoEncodersFound_P4");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No streams.
        /// </summary>
        public static string Playlist_NoEncodersFound_P5 {
            get {
                return Manager.GetString("Playlist_NoEncodersFound_P5");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Scan for Encoders.
        /// </summary>
        public static string Playlist_ScanForEncoders {
            get {
                return Manager.GetString("Playlist_ScanForEncoders");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to This sync group has multiple displays. If this sync group is removed then the displays will cease receiving streams on all windows!.
        /// </summary>
        public static string SyncGroup_Remove_Warning {
            get {
                return Manager.GetString("SyncGroup_Remove_Warning");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Delete SyncGroup.
        /// </summary>
        public static string SyncGroup_Remove_Warning_Header {
            get {
                return Manager.GetString("SyncGroup_Remove_Warning_Header");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to HDMI 4K.
        /// </summary>
        public static string Module_HDMI_4K_4_IN_DisplayName {
            get {
                return Manager.GetString("Module_HDMI_4K_4_IN_DisplayName");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Avip Alias.
        /// </summary>
        public static string Avip_Alias {
            get {
                return Manager.GetString("Avip_Alias");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Matrox.
        /// </summary>
        public static string CompanyName {
            get {
                return Manager.GetString("CompanyName");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to HDCP Status.
        /// </summary>
        public static string Settings_SlotStatus_HDCPStatus {
            get {
                return Manager.GetString("Settings_SlotStatus_HDCPStatus");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to HDCP Version.
        /// </summary>
        public static string Settings_SlotStatus_HDCPVersion {
            get {
                return Manager.GetString("Settings_SlotStatus_HDCPVersion");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Pixel Clock Mismatch!.
        /// </summary>
        public static string Output_PixelClockMismatch {
            get {
                return Manager.GetString("Output_PixelClockMismatch");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to HDCP Status:.
        /// </summary>
        public static string Settings_SlotStatus_HDCPEnabled_Message {
            get {
                return Manager.GetString("Settings_SlotStatus_HDCPEnabled_Message");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to HDCP Version:.
        /// </summary>
        public static string Settings_SlotStatus_HDCPVersion_Message {
            get {
                return Manager.GetString("Settings_SlotStatus_HDCPVersion_Message");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Preset missing from device. Please load the canvas from disk..
        /// </summary>
        public static string WindowPreset_MissingFromPresetsMessage {
            get {
                return Manager.GetString("WindowPreset_MissingFromPresetsMessage");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Preset on device has windows missing from the canvas. Please load the canvas from disk..
        /// </summary>
        public static string WindowPreset_PresetHasMissingCanvasWindowsMessage {
            get {
                return Manager.GetString("WindowPreset_PresetHasMissingCanvasWindowsMessage");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Board failure. Please contact Matrox Video technical support..
        /// </summary>
        public static string SystemAlert_Critical_BF {
            get {
                return Manager.GetString("SystemAlert_Critical_BF");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Critical firmware failure: Interface loss. Please contact Matrox Video technical support..
        /// </summary>
        public static string SystemAlert_Critical_FF {
            get {
                return Manager.GetString("SystemAlert_Critical_FF");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Critical firmware failure: Pixel clock synchronization fail. Please contact Matrox Video technical support..
        /// </summary>
        public static string SystemAlert_Critical_PF {
            get {
                return Manager.GetString("SystemAlert_Critical_PF");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Non-critical Firmware error: Slot boot failure. Please contact Matrox Video technical support..
        /// </summary>
        public static string SystemAlert_Error_FF {
            get {
                return Manager.GetString("SystemAlert_Error_FF");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Critical firmware failure: MicroBlaze CRC failure. Please contact Matrox Video technical support..
        /// </summary>
        public static string SystemAlert_Critical_MCF {
            get {
                return Manager.GetString("SystemAlert_Critical_MCF");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Try rebooting the device. If the problem persists, please contact Matrox Video technical support and provide the issue details and log..
        /// </summary>
        public static string SystemAlert_Critical_FF_Fix {
            get {
                return Manager.GetString("SystemAlert_Critical_FF_Fix");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Try rebooting the device. If the problem persists, please contact Matrox Video technical support and provide the issue details and following information:.
        ///
        ///- MicroBlaze CRC value
        ///- MicroBlaze FPGA firmware version.
        /// </summary>
        public static string SystemAlert_Critical_MCF_Fix {
            get {
                return Manager.GetString("SystemAlert_Critical_MCF_Fix");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Check for updated firmware that may fix this timeout issue. For system update instructions, please refer to the VisionPro Video Wall system user guide. If the problem persists, contact Matrox Video technical support and provide the firmware update file and log. To retrieve the board firmware update, log back into the web UI and select Settings &gt; Module configuration &gt; Checks to catch any poorly seated modules or cables. FPGA type may be required: Media VisionPro .1.2v1 | VisionPro BASE 1.2.4.lx6 | HDMI 4K 1.2.2.lx6.
        /// </summary>
        public static string SystemAlert_Error_FF_Fix {
            get {
                return Manager.GetString("SystemAlert_Error_FF_Fix");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Board failure: DMA operation is taking too long..
        /// </summary>
        public static string SystemAlert_Critical_DMA {
            get {
                return Manager.GetString("SystemAlert_Critical_DMA");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Try rebooting the device. If the problem persists, please contact Matrox Video technical support and provide the issue details and log..
        /// </summary>
        public static string SystemAlert_Critical_DMA_Fix {
            get {
                return Manager.GetString("SystemAlert_Critical_DMA_Fix");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Board failure: Timeout during file system read..
        /// </summary>
        public static string SystemAlert_Critical_FSRead {
            get {
                return Manager.GetString("SystemAlert_Critical_FSRead");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Check for poorly seated modules or cables. Board failure, file system read timeout. Please contact Matrox Video technical support..
        /// </summary>
        public static string SystemAlert_Critical_FSRead_Fix {
            get {
                return Manager.GetString("SystemAlert_Critical_FSRead_Fix");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unknown alert: ALERT_SIG[ {0} ].
        /// </summary>
        public static string SystemAlert_Unknown {
            get {
                return Manager.GetString("SystemAlert_Unknown");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Please contact Matrox Video technical support and provide the issue details and log..
        /// </summary>
        public static string SystemAlert_Unknown_Fix {
            get {
                return Manager.GetString("SystemAlert_Unknown_Fix");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Invalid overlap values detected. Out of range values were fixed.
        ///
        ///{0}.
        /// </summary>
        public static string EdgeBlend_InvalidOverlapValues {
            get {
                return Manager.GetString("EdgeBlend_InvalidOverlapValues");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0}
        ///
        ///Source ({1}), slot ({2}).
        /// </summary>
        public static string SystemAlert_Message_Critical {
            get {
                return Manager.GetString("SystemAlert_Message_Critical");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0}
        ///
        ///Source ({1}), slot ({2}), stream ({3}).
        /// </summary>
        public static string SystemAlert_Message_Error {
            get {
                return Manager.GetString("SystemAlert_Message_Error");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Save device.
        /// </summary>
        public static string SaveDevice {
            get {
                return Manager.GetString("SaveDevice");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Save device configuration(s).
        /// </summary>
        public static string SaveDevice_ToolTip {
            get {
                return Manager.GetString("SaveDevice_ToolTip");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Preset number.
        /// </summary>
        public static string Preset_PresetNumberLabel {
            get {
                return Manager.GetString("Preset_PresetNumberLabel");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Drift.
        /// </summary>
        public static string SourceLinkDebug_Drift {
            get {
                return Manager.GetString("SourceLinkDebug_Drift");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Frames.
        /// </summary>
        public static string SourceLinkDebug_Frames {
            get {
                return Manager.GetString("SourceLinkDebug_Frames");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Offset.
        /// </summary>
        public static string SourceLinkDebug_Offset {
            get {
                return Manager.GetString("SourceLinkDebug_Offset");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Resolution.
        /// </summary>
        public static string SourceLinkDebug_Resolution {
            get {
                return Manager.GetString("SourceLinkDebug_Resolution");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Status.
        /// </summary>
        public static string SourceLinkDebug_Status {
            get {
                return Manager.GetString("SourceLinkDebug_Status");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Total.
        /// </summary>
        public static string SourceLinkDebug_Total {
            get {
                return Manager.GetString("SourceLinkDebug_Total");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Sync.
        /// </summary>
        public static string SourceLinkDebug_Header {
            get {
                return Manager.GetString("SourceLinkDebug_Header");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Failed.
        /// </summary>
        public static string SourceLinkDebug_Sync_Fail {
            get {
                return Manager.GetString("SourceLinkDebug_Sync_Fail");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to OK.
        /// </summary>
        public static string SourceLinkDebug_Sync_OK {
            get {
                return Manager.GetString("SourceLinkDebug_Sync_OK");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to View Debug.
        /// </summary>
        public static string SourceLinkDebug_ViewDebug {
            get {
                return Manager.GetString("SourceLinkDebug_ViewDebug");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SDI 12G 4 IN.
        /// </summary>
        public static string Module_SDI_12G_4_IN_DisplayName {
            get {
                return Manager.GetString("Module_SDI_12G_4_IN_DisplayName");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SDI 12G 4 OUT.
        /// </summary>
        public static string Module_SDI_12G_4_OUT_DisplayName {
            get {
                return Manager.GetString("Module_SDI_12G_4_OUT_DisplayName");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to VPS10.
        /// </summary>
        public static string VPS10_ModelID {
            get {
                return Manager.GetString("VPS10_ModelID");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to VPS10.
        /// </summary>
        public static string VPS10_Name {
            get {
                return Manager.GetString("VPS10_Name");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to 10.
        /// </summary>
        public static string VPS10_Software_Version {
            get {
                return Manager.GetString("VPS10_Software_Version");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to HDMI 4K .
        /// </summary>
        public static string Module_HDMI_4K_2_OUT_DisplayName {
            get {
                return Manager.GetString("Module_HDMI_4K_2_OUT_DisplayName");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Configurations.
        /// </summary>
        public static string VP_ConfigurationRoot {
            get {
                return Manager.GetString("VP_ConfigurationRoot");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to VP.
        /// </summary>
        public static string Vendor_VP_FileExtension {
            get {
                return Manager.GetString("Vendor_VP_FileExtension");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Visit Help for specific guidance concerning Encoder-series matrix codecs external to the VisionPro Video Wall base module..
        /// </summary>
        public static string VP_VisitHelp_Encoder100 {
            get {
                return Manager.GetString("VP_VisitHelp_Encoder100");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Visit Help for specific guidance concerning the use of the VisionPro Video Web UI application and for specific guidance concerning Video Wall management..
        /// </summary>
        public static string VP_VisitHelp_Home {
            get {
                return Manager.GetString("VP_VisitHelp_Home");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Visit Help for very specific guidance concerning o the Media 4K input module. Supports o single input media stream decoding to video output via HDMI or SDI interface, for example..
        /// </summary>
        public static string VP_VisitHelp_Media4KInputModule {
            get {
                return Manager.GetString("VP_VisitHelp_Media4KInputModule");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to VisionPro Video Wall alert messages show special indications using the following color code. FATAL - (Fiery Red) The condition causes a system shutdown. CRITICAL - (Inferno Orange) This condition must be corrected. ATTENTION - (Sunset Orange) Important information..
        /// </summary>
        public static string VP_VisitHelp_SystemAlertsErrors {
            get {
                return Manager.GetString("VP_VisitHelp_SystemAlertsErrors");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Invalid window, source crop region values. Are you sure you wish to continue?.
        /// </summary>
        public static string Window_InvalidSourceCrop {
            get {
                return Manager.GetString("Window_InvalidSourceCrop");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Invalid value - maximum label length is 255 characters..
        /// </summary>
        public static string Label_Error_ExceedsMaxLength {
            get {
                return Manager.GetString("Label_Error_ExceedsMaxLength");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to BP Temp.
        /// </summary>
        public static string Settings_System_BPTemp {
            get {
                return Manager.GetString("Settings_System_BPTemp");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to HDMI 4K OUT.
        /// </summary>
        public static string Module_OB_HDMI_4K_2_IN_DisplayName {
            get {
                return Manager.GetString("Module_OB_HDMI_4K_2_IN_DisplayName");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to HDMI 4K OUT.
        /// </summary>
        public static string Module_OB_HDMI_4K_2_OUT_DisplayName {
            get {
                return Manager.GetString("Module_OB_HDMI_4K_2_OUT_DisplayName");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0}visit the Help feature button for comprehensive information about the VisionPro Video Wall user interface..
        /// </summary>
        public static string Home_VisitHelp_StartLearning {
            get {
                return Manager.GetString("Home_VisitHelp_StartLearning");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Source Colour Space.
        /// </summary>
        public static string Settings_SlotStatusColourSampling {
            get {
                return Manager.GetString("Settings_SlotStatusColourSampling");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Reference Lock 1.
        /// </summary>
        public static string Module_REFLOCK_1_IN_DisplayName {
            get {
                return Manager.GetString("Module_REFLOCK_1_IN_DisplayName");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to VPS7.
        /// </summary>
        public static string VPS7_ModelID {
            get {
                return Manager.GetString("VPS7_ModelID");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to VPS7.
        /// </summary>
        public static string VPS7_Name {
            get {
                return Manager.GetString("VPS7_Name");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to 7.
        /// </summary>
        public static string VPS7_Software_Version {
            get {
                return Manager.GetString("VPS7_Software_Version");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Include in Preview.
        /// </summary>
        public static string WallEditor_CheckBox_IncludeInPreview {
            get {
                return Manager.GetString("WallEditor_CheckBox_IncludeInPreview");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Color Space / Range.
        /// </summary>
        public static string Settings_SlotStatus_ColourSpace {
            get {
                return Manager.GetString("Settings_SlotStatus_ColourSpace");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Color Space / Range:.
        /// </summary>
        public static string Settings_SlotStatus_ColourSpace_Message {
            get {
                return Manager.GetString("Settings_SlotStatus_ColourSpace_Message");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Maximum Undo Steps.
        /// </summary>
        public static string Settings_General_MaxUndoSteps {
            get {
                return Manager.GetString("Settings_General_MaxUndoSteps");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to (For memory optimization, set a limit.).
        /// </summary>
        public static string Settings_General_MaxUndoSteps_Unlimited_ToolTip {
            get {
                return Manager.GetString("Settings_General_MaxUndoSteps_Unlimited_ToolTip");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to 0 = Unlimited.
        /// </summary>
        public static string Settings_General_MaxUndoSteps_Unlimited {
            get {
                return Manager.GetString("Settings_General_MaxUndoSteps_Unlimited");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to System Services.
        /// </summary>
        public static string SettingsContainer_SystemServices {
            get {
                return Manager.GetString("SettingsContainer_SystemServices");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SNMP.
        /// </summary>
        public static string Settings_SystemServices_SNMP {
            get {
                return Manager.GetString("Settings_SystemServices_SNMP");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Enabled.
        /// </summary>
        public static string Settings_SystemServices_Enabled {
            get {
                return Manager.GetString("Settings_SystemServices_Enabled");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Community.
        /// </summary>
        public static string Settings_SystemServices_Community {
            get {
                return Manager.GetString("Settings_SystemServices_Community");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Subnet.
        /// </summary>
        public static string Settings_SystemServices_Subnet {
            get {
                return Manager.GetString("Settings_SystemServices_Subnet");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Manager IP Address.
        /// </summary>
        public static string Settings_SystemServices_ManagerIPAddress {
            get {
                return Manager.GetString("Settings_SystemServices_ManagerIPAddress");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Manager Port.
        /// </summary>
        public static string Settings_SystemServices_ManagerPort {
            get {
                return Manager.GetString("Settings_SystemServices_ManagerPort");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Agent Port.
        /// </summary>
        public static string Settings_SystemServices_AgentPort {
            get {
                return Manager.GetString("Settings_SystemServices_AgentPort");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SysContact.
        /// </summary>
        public static string Settings_SystemServices_SysContact {
            get {
                return Manager.GetString("Settings_SystemServices_SysContact");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SysLocation.
        /// </summary>
        public static string Settings_SystemServices_SysLocation {
            get {
                return Manager.GetString("Settings_SystemServices_SysLocation");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The NTP service is {0}running.
        /// </summary>
        public static string Settings_Time_Ntp_Status {
            get {
                return Manager.GetString("Settings_Time_Ntp_Status");
            }
        }

        /// <devdoc>
        ///This is a class that will switch multiple embedded resources
        ///based on a predefined implementation.
        ///</devdoc>
        public class MultiResourceManager
        {
            private string _baseName;
            private System.Reflection.Assembly _assembly;
            private IList<System.Resources.ResourceManager> Resources { get; set; } = new List<global::System.Resources.ResourceManager>();

            public MultiResourceManager(string baseName, System.Reflection.Assembly assembly)
            {
                _baseName = baseName;
                _assembly = assembly;
                Load(_baseName, _assembly);
            }

            public void Load(string uri, System.Reflection.Assembly assembly)
            {
                this.Resources.Insert(0, new System.Resources.ResourceManager(uri, assembly));
            }
            
            /// <summary>
            /// Returns the value of the specified localized string resource.
            /// </summary>
            public string GetString(string key)
            {
                foreach (var resourceManager in Resources)
                {
                    var result = resourceManager.GetString(key);
                    if(result != null)
                    {
                        return result;
                    }
                }
                return null;
            }
        }
    }
}
