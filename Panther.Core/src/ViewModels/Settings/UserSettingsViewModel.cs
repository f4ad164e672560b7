/*
 * Edits a working copy of the security settings for an admin account and four user accounts, and
 * validates usernames and password pairs as they are typed so that only accepted values reach the
 * copy. Create must run first, because every property reads or writes through
 * CopySecuritySettings. Save passes the copy and the configuration's security settings to
 * UpdateSettingsValues, pushes and saves on the device, then accepts changes. Cancel makes the
 * same call with the two arguments reversed and clears the typed text. Timeouts are stored in
 * seconds and shown in minutes, and each enable switch remembers the last minute value so it can
 * restore it.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

using MvvmCross;
using MvvmCross.Commands;
using Panther.Core.Model;
using Panther.Core.Resources;

namespace Panther.Core.ViewModels.Settings
{
    public class UserSettingsViewModel : BaseSettingsPageViewModel
    {
        /// <summary>
        /// Exposed only through MaxTimeoutInMinutes, which uses integer division: 32767 / 60 gives
        /// 546.
        /// </summary>
        private readonly uint MaxTimeoutInSeconds = 32767;

        /// <summary>
        /// Typed admin password text is kept here apart from the copy. The copy only receives what
        /// the validators return.
        /// </summary>
        private string _adminPassword;
        private string _adminConfirmPassword;
        private Boolean _isAdminTimeoutEnabled;
        /// <summary>
        /// Minutes value saved when the admin timeout is switched off, so that switching it on
        /// again can restore it.
        /// </summary>
        private UInt32 _lastAdminTimeout;

        /// <summary>
        /// Starts as String.Empty so the username getter falls back to the copy's stored name until
        /// something is typed.
        /// </summary>
        private string _user1Username = String.Empty;
        private string _user1Password;
        private string _user1ConfirmPassword;
        private Boolean _isUser1TimeoutEnabled;
        private UInt32 _lastUser1Timeout;

        private string _user2Username = String.Empty;
        private string _user2Password;
        private string _user2ConfirmPassword;
        private Boolean _isUser2TimeoutEnabled;
        private UInt32 _lastUser2Timeout;

        private string _user3Username = String.Empty;
        private string _user3Password;
        private string _user3ConfirmPassword;
        private Boolean _isUser3TimeoutEnabled;
        private UInt32 _lastUser3Timeout;

        private string _user4Username = String.Empty;
        private string _user4Password;
        private string _user4ConfirmPassword;
        private Boolean _isUser4TimeoutEnabled;
        private UInt32 _lastUser4Timeout;

        /// <summary>
        /// AcceptChanges sets the baseline that HasChanges compares against, so a freshly supplied
        /// item reports no changes.
        /// </summary>
        public void Create( SecuritySettings item )
        {
            CopySecuritySettings = item;
            CopySecuritySettings.AcceptChanges();
        }

        public SecuritySettings CopySecuritySettings { get; private set; }

        public override bool ShowSaveButton => true;

        /// <summary>
        /// True when the copy differs from the state at its last AcceptChanges, which Create and
        /// OnSaveSettings both call.
        /// </summary>
        public override bool HasChanges => CopySecuritySettings.HasChanges();

        /// <summary>
        /// The copy is accepted only after both awaits finish. If either throws, HasChanges stays
        /// true and the user can save again.
        /// </summary>
        public async override Task OnSaveSettings()
        {
            if (HasChanges)
            {
                this.UpdateSettingsValues( CopySecuritySettings, ConfigurationService.Configuration.Security );
                await DeviceManagerService.DeviceContext.State.PushSettingsAsync();
                await DeviceManagerService.DeviceContext.State.SaveSystemSettingsAsync();
                CopySecuritySettings.AcceptChanges();
            }
        }

        /// <summary>
        /// The setters below still run validation. The admin pair ends with an empty password in
        /// the copy: the password setter adds an error for "", and the confirm setter then finds
        /// both sides equal and clears both errors. Each username setter rejects "", so the copy
        /// keeps its name, and the getter shows that name because the typed field is empty.
        /// </summary>
        public override void OnCancelSettings()
        {
            if( HasChanges )
            {
                this.UpdateSettingsValues( ConfigurationService.Configuration.Security, CopySecuritySettings );
                this.RaiseAllPropertiesChanged();
            }

            AdminPassword = "";
            AdminConfirmPassword= ""; 

            User1Username = "";
            User1Password = "";
            User1ConfirmPassword = "";

            User2Username = "";
            User2Password = "";
            User2ConfirmPassword = "";

            User3Username = "";
            User3Password = "";
            User3ConfirmPassword = "";

            User4Username = "";
            User4Password = "";
            User4ConfirmPassword = "";
        }

        #region Admin Settings

        /// <summary>
        /// Whole minutes only, because unsigned integer division drops the remainder.
        /// </summary>
        public uint MaxTimeoutInMinutes
        {
            get { return MaxTimeoutInSeconds / 60; }
        }

        /// <summary>
        /// Unlike the user usernames, this is written to the copy with no format check.
        /// </summary>
        public string AdminUsername
        {
            get { return CopySecuritySettings.AdminUsername; }
            set
            {
                CopySecuritySettings.AdminUsername = value;
                this.RaisePropertyChanged();
            }
        }

        public string AdminPassword
        {
            get { return _adminPassword; }
            set
            {
                _adminPassword = value;
                // The copy gets an empty string unless the text passes the length and space rules
                // and equals the confirm field. For example, "abc12" typed before any confirmation
                // yields "".
                CopySecuritySettings.AdminPassword = ValidatePassword( value, _adminConfirmPassword, "AdminPassword", "AdminConfirmPassword" );
                this.RaisePropertyChanged();
            }
        }

        public string AdminConfirmPassword
        {
            get { return _adminConfirmPassword; }
            set
            {
                _adminConfirmPassword = value;
                // Whichever field of the pair was edited last decides what the copy holds. A
                // matching confirmation also reruns the password rules.
                CopySecuritySettings.AdminPassword = ValidateConfirmPassword( value, _adminPassword, "AdminConfirmPassword", "AdminPassword" );
                RaisePropertyChanged();
            }
        }

        public uint AdminTimeoutInMinutes
        {
            // Stored seconds are floored to minutes. For example, 150 seconds reads as 2.
            get { return CopySecuritySettings.AdminTimeout / 60; }
            set
            {
                // A value is written only while the timeout counts as enabled. A rejected value
                // still raises the change, so a bound control reads back the stored minutes.
                if( IsAdminTimeoutEnabled )
                {
                    CopySecuritySettings.AdminTimeout = value * 60;
                }

                RaisePropertyChanged();
            }
        }

        public bool IsAdminTimeoutEnabled
        {
            // A nonzero stored timeout also counts as enabled, so loaded settings with a timeout
            // show as on even before the flag is set.
            get { return _isAdminTimeoutEnabled || CopySecuritySettings.AdminTimeout != 0; }
            set
            {
                // The flag is set before the minutes are assigned, so turning the switch on lets
                // the minutes setter write through.
                _isAdminTimeoutEnabled = value;

                if( value )
                {
                    // Restores the remembered minutes, or 1 minute (60 seconds) if none was saved.
                    AdminTimeoutInMinutes = _lastAdminTimeout == 0 ? 1 : _lastAdminTimeout;
                }
                else
                {
                    // When switching off, the getter still returns true while the stored timeout
                    // is nonzero, so writing 0 goes through. For example, 600 seconds is saved as
                    // 10 minutes and then cleared to 0. Switching on later gives 600 seconds
                    // again.
                    _lastAdminTimeout = AdminTimeoutInMinutes;
                    AdminTimeoutInMinutes = 0;
                }

                // Reports the username with the resulting minutes, so disabling reports 0.
                UsageReporting.ReportUsage( "Settings_User_TimeoutEnabled", $"{AdminUsername} {AdminTimeoutInMinutes}" );
                // The minutes were changed here only indirectly, so the minutes binding is
                // refreshed explicitly through the expression overload.
                RaisePropertyChanged( () => AdminTimeoutInMinutes );
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Read-only, so the admin role cannot be changed from this page.
        /// </summary>
        public UserRole AdminRole => CopySecuritySettings.AdminRole;
        #endregion

        #region User 1 Settings
        public string User1Username
        {
            // An empty typed field means nothing has been typed, so the stored name is shown.
            get { return _user1Username == String.Empty ? CopySecuritySettings.User1Username : _user1Username; }
            set
            {
                // Only a name that passes the pattern reaches the copy. The typed text is kept
                // either way, so an invalid entry stays visible next to its error.
                if( ValidateUserName( value, "User1Username" ) )
                {
                    CopySecuritySettings.User1Username = value;
                }

                _user1Username = value;
                RaisePropertyChanged();
            }
        }

        public string User1Password
        {
            get { return _user1Password; }
            set
            {
                _user1Password = value;
                // Same pairing as the admin password. The copy holds "" until both fields agree
                // and the rules pass.
                CopySecuritySettings.User1Password = ValidatePassword( value, _user1ConfirmPassword, "User1Password", "User1ConfirmPassword" );
                RaisePropertyChanged();
            }
        }

        public string User1ConfirmPassword
        {
            get { return _user1ConfirmPassword; }
            set
            {
                _user1ConfirmPassword = value;
                // A matching non-empty confirmation sends the pair through ValidatePassword, so
                // length or space errors appear on User1Password.
                CopySecuritySettings.User1Password = ValidateConfirmPassword( value, _user1Password, "User1ConfirmPassword", "User1Password" );
                RaisePropertyChanged();
            }
        }

        public uint User1TimeoutInMinutes
        {
            // Seconds floored to minutes, for example 90 seconds reads as 1.
            get { return CopySecuritySettings.User1Timeout / 60; }
            set
            {
                // Ignored while disabled, but the change is still raised so the control reverts to
                // the stored value.
                if( IsUser1TimeoutEnabled )
                {
                    CopySecuritySettings.User1Timeout = value * 60;
                }

                RaisePropertyChanged();
            }
        }

        public bool IsUser1TimeoutEnabled
        {
            // Enabled if the flag is set or a nonzero timeout is stored.
            get { return _isUser1TimeoutEnabled || CopySecuritySettings.User1Timeout != 0; }
            set
            {
                // The same ordering rules as the admin switch apply. The flag is set first, and
                // disabling relies on the stored timeout still being nonzero.
                _isUser1TimeoutEnabled = value;

                if( value )
                {
                    // Falls back to 1 minute when no earlier value was remembered.
                    User1TimeoutInMinutes = _lastUser1Timeout == 0 ? 1 : _lastUser1Timeout;
                }
                else
                {
                    // Remembers the current minutes before clearing the stored seconds to 0.
                    _lastUser1Timeout = User1TimeoutInMinutes;
                    User1TimeoutInMinutes = 0;
                }

                UsageReporting.ReportUsage( "Settings_User_TimeoutEnabled", $"{User1Username} {User1TimeoutInMinutes}" );
                RaisePropertyChanged( () => User1TimeoutInMinutes );
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Written directly to the copy with no validation.
        /// </summary>
        public UserRole User1Role
        {
            get { return CopySecuritySettings.User1Role; }
            set
            {
                CopySecuritySettings.User1Role = value;
                RaisePropertyChanged();
            }
        }
        #endregion

        #region User 2 Settings
        public string User2Username
        {
            // Falls back to the copy's name while the typed field is empty.
            get { return _user2Username == String.Empty ? CopySecuritySettings.User2Username : _user2Username; }
            set
            {
                // Invalid names are kept for display and error reporting but never reach the copy.
                if( ValidateUserName( value, "User2Username" ) )
                {
                    CopySecuritySettings.User2Username = value;
                }

                _user2Username = value;
                RaisePropertyChanged();
            }
        }

        public string User2Password
        {
            get { return _user2Password; }
            set
            {
                _user2Password = value;
                // The copy is "" unless the password is valid and equals the confirmation.
                CopySecuritySettings.User2Password = ValidatePassword( value, _user2ConfirmPassword, "User2Password", "User2ConfirmPassword" );
                RaisePropertyChanged();
            }
        }

        public string User2ConfirmPassword
        {
            get { return _user2ConfirmPassword; }
            set
            {
                _user2ConfirmPassword = value;
                // A match reruns the password rules with the arguments swapped.
                CopySecuritySettings.User2Password = ValidateConfirmPassword( value, _user2Password, "User2ConfirmPassword", "User2Password" );
                RaisePropertyChanged();
            }
        }

        public uint User2TimeoutInMinutes
        {
            // Stored seconds divided by 60.
            get { return CopySecuritySettings.User2Timeout / 60; }
            set
            {
                // Only writes while enabled. A value of 3 stores 180 seconds.
                if( IsUser2TimeoutEnabled )
                {
                    CopySecuritySettings.User2Timeout = value * 60;
                }

                RaisePropertyChanged();
            }
        }

        public bool IsUser2TimeoutEnabled
        {
            // A stored nonzero timeout alone makes the switch read as on.
            get { return _isUser2TimeoutEnabled || CopySecuritySettings.User2Timeout != 0; }
            set
            {
                _isUser2TimeoutEnabled = value;

                if( value )
                {
                    // Restores the remembered minutes or defaults to 1.
                    User2TimeoutInMinutes = _lastUser2Timeout == 0 ? 1 : _lastUser2Timeout;
                }
                else
                {
                    // Saves the minutes before clearing. The getter still returns true because the
                    // seconds are nonzero, so the 0 is written.
                    _lastUser2Timeout = User2TimeoutInMinutes;
                    User2TimeoutInMinutes = 0;
                }

                UsageReporting.ReportUsage( "Settings_User_TimeoutEnabled", $"{User2Username} {User2TimeoutInMinutes}" );
                RaisePropertyChanged( () => User2TimeoutInMinutes );
                RaisePropertyChanged();
            }
        }

        public UserRole User2Role
        {
            get { return CopySecuritySettings.User2Role; }
            set
            {
                // Written straight to the copy.
                CopySecuritySettings.User2Role = value;
                RaisePropertyChanged();
            }
        }
        #endregion

        #region User 3 Settings

        public string User3Username
        {
            // Shows the stored name until the user types something.
            get { return _user3Username == String.Empty ? CopySecuritySettings.User3Username : _user3Username; }
            set
            {
                // The same pattern check as the other users, reporting errors under
                // "User3Username".
                if( ValidateUserName( value, "User3Username" ) )
                {
                    CopySecuritySettings.User3Username = value;
                }

                _user3Username = value;
                RaisePropertyChanged();
            }
        }

        public string User3Password
        {
            get { return _user3Password; }
            set
            {
                _user3Password = value;
                // Follows the same rules as the other password fields, with errors reported under
                // the User3 property names.
                CopySecuritySettings.User3Password = ValidatePassword( value, _user3ConfirmPassword, "User3Password", "User3ConfirmPassword" );
                RaisePropertyChanged();
            }
        }

        public string User3ConfirmPassword
        {
            get { return _user3ConfirmPassword; }
            set
            {
                _user3ConfirmPassword = value;
                // The last edited field of the pair decides the copy's value.
                CopySecuritySettings.User3Password = ValidateConfirmPassword( value, _user3Password, "User3ConfirmPassword", "User3Password" );
                RaisePropertyChanged();
            }
        }

        public uint User3TimeoutInMinutes
        {
            // Minutes are whole, floored from seconds.
            get { return CopySecuritySettings.User3Timeout / 60; }
            set
            {
                if( IsUser3TimeoutEnabled )
                {
                    // A disabled timeout ignores writes, leaving the stored seconds at 0.
                    CopySecuritySettings.User3Timeout = value * 60;
                }

                RaisePropertyChanged();
            }
        }

        public bool IsUser3TimeoutEnabled
        {
            // Reads as on when the flag is set or the seconds are nonzero.
            get { return _isUser3TimeoutEnabled || CopySecuritySettings.User3Timeout != 0; }
            set
            {
                _isUser3TimeoutEnabled = value;

                if( value )
                {
                    // Uses the remembered minutes, or 1 if none was remembered.
                    User3TimeoutInMinutes = _lastUser3Timeout == 0 ? 1 : _lastUser3Timeout;
                }
                else
                {
                    // Saves the minutes and then clears them, while the nonzero seconds still
                    // count as enabled.
                    _lastUser3Timeout = User3TimeoutInMinutes;
                    User3TimeoutInMinutes = 0;
                }

                UsageReporting.ReportUsage( "Settings_User_TimeoutEnabled",$"{User3Username} {User3TimeoutInMinutes}"  );
                RaisePropertyChanged( () => User3TimeoutInMinutes );
                RaisePropertyChanged();
            }
        }

        public UserRole User3Role
        {
            get { return CopySecuritySettings.User3Role; }
            set
            {
                // No validation, just a direct write.
                CopySecuritySettings.User3Role = value;
                RaisePropertyChanged();
            }
        }
        #endregion

        #region User 4 Settings

        public string User4Username
        {
            // The copy's name is shown while the typed field is empty.
            get { return _user4Username == String.Empty ? CopySecuritySettings.User4Username : _user4Username; }
            set
            {
                // Invalid names stay in the typed field only.
                if( ValidateUserName( value, "User4Username" ) )
                {
                    CopySecuritySettings.User4Username = value;
                }

                _user4Username = value;
                RaisePropertyChanged();
            }
        }

        public string User4Password
        {
            get { return _user4Password; }
            set
            {
                _user4Password = value;
                // The copy keeps "" until the pair matches and passes the rules.
                CopySecuritySettings.User4Password = ValidatePassword( value, _user4ConfirmPassword, "User4Password", "User4ConfirmPassword" );
                RaisePropertyChanged();
            }
        }

        public string User4ConfirmPassword
        {
            get { return _user4ConfirmPassword; }
            set
            {
                _user4ConfirmPassword = value;
                // A non-empty match is passed on to ValidatePassword.
                CopySecuritySettings.User4Password = ValidateConfirmPassword( value, _user4Password, "User4ConfirmPassword", "User4Password" );
                RaisePropertyChanged();
            }
        }

        public uint User4TimeoutInMinutes
        {
            // For example, 300 seconds reads as 5.
            get { return CopySecuritySettings.User4Timeout / 60; }
            set
            {
                // Writes happen only while enabled.
                if( IsUser4TimeoutEnabled )
                {
                    CopySecuritySettings.User4Timeout = value * 60;
                }

                RaisePropertyChanged();
            }
        }

        public bool IsUser4TimeoutEnabled
        {
            // The flag or nonzero seconds make it read as enabled.
            get { return _isUser4TimeoutEnabled || CopySecuritySettings.User4Timeout != 0; }
            set
            {
                _isUser4TimeoutEnabled = value;

                if( value )
                {
                    // Restores the remembered value or 1 minute.
                    User4TimeoutInMinutes = _lastUser4Timeout == 0 ? 1 : _lastUser4Timeout;
                }
                else
                {
                    // Remembers the minutes so that re-enabling restores them.
                    _lastUser4Timeout = User4TimeoutInMinutes;
                    User4TimeoutInMinutes = 0;
                }

                UsageReporting.ReportUsage( "Settings_User_TimeoutEnabled", $"{User4Username} {User4TimeoutInMinutes}" );
                RaisePropertyChanged( () => User4TimeoutInMinutes );
                RaisePropertyChanged();
            }
        }

        public UserRole User4Role
        {
            get { return CopySecuritySettings.User4Role; }
            set
            {
                // Direct write to the copy.
                CopySecuritySettings.User4Role = value;
                RaisePropertyChanged();
            }
        }
        #endregion

        private bool ValidateUserName( String newUserName, string propertyName )
        {
            // Username must be alpha, followed by \w. [a-zA-Z]\w*$

            if( Regex.IsMatch( newUserName, @"^[a-zA-Z]\w*$" ) )
            {
                // Passing input such as "a_1" clears any earlier error for this property.
                // "CanExecuteSave" is raised on both paths so save availability is re-evaluated.
                RemoveError( propertyName );
                RaisePropertyChanged("CanExecuteSave");
            }
            else
            {
                // Rejects input such as "1a" or "", since the pattern needs a leading ASCII
                // letter. .NET's \w also accepts Unicode letters, digits and underscore after the
                // first character. Regex.IsMatch throws on a null input.
                AddError( LocalStrings.Settings_Users_UsernameHint, propertyName );
                RaisePropertyChanged("CanExecuteSave");
                return false;
            }

            return true;
        }

        private String ValidatePassword( string newPassword, string comparePassword, string propertyName, string comparePropertyName )
        {
            // Password Error cases
            // - Empty Password field
            // - Password Field contains a space
            // - Password less than 5 characters

            string validatedPassword = String.Empty;
            // Length counts characters. For example, "abcd" fails, "ab cd1" fails for its space,
            // and "abcde" passes on to the comparison.
            if( string.IsNullOrEmpty( newPassword ) || newPassword.Contains( " " ) || newPassword.Length < 5 )
            {
                validatedPassword = String.Empty;
                // The error is attached only to the property being edited. Any error on the
                // compare property is left as it was.
                AddError( String.Format( LocalStrings.Error_InvalidValue,LocalStrings.Settings_Users_Password ) + ". " + LocalStrings.Settings_Users_PasswordHint, propertyName );
            }
            else if( newPassword == comparePassword ) // matches ConfirmPassword
            {
                // Both errors are cleared, because a valid password equal to its counterpart
                // satisfies both fields.
                validatedPassword = newPassword;
                RemoveError( propertyName );
                RemoveError( comparePropertyName );
            }
            else // Mismatched Password and Confirm Password
            {
                validatedPassword = String.Empty;
                // Reports a confirmation mismatch under the password's own property name.
                AddError( String.Format( LocalStrings.Error_InvalidValue, LocalStrings.Settings_Users_ConfirmPassword ), propertyName );
            }

            RaisePropertyChanged( "CanExecuteSave" );
            return validatedPassword;
        }

        private String ValidateConfirmPassword( string newPassword, string comparePassword, string propertyName, string comparePropertyName )
        {
            string validatedPassword = String.Empty;

            // Equality is checked here; a matching password then goes through ValidatePassword
            // for the length and space rules.
            if( newPassword != comparePassword )
            {
                validatedPassword = String.Empty;
                // Only this field gets the mismatch error. An existing error on the other field
                // stays.
                AddError( String.Format( LocalStrings.Error_InvalidValue, LocalStrings.Settings_Users_ConfirmPasswordDoNotMatch ), propertyName );
            }
            else if( newPassword == comparePassword )
            {
                // Equal values, including two nulls or two empty strings, pass without errors and
                // are returned as they are.
                validatedPassword = newPassword;
                RemoveError( propertyName );
                RemoveError( comparePropertyName );
                if( !string.IsNullOrEmpty( newPassword ) )
                {
                    // The arguments are swapped so that length or space errors land on the
                    // password property rather than the confirmation. Because both values are
                    // equal, the comparison inside ValidatePassword succeeds.
                    validatedPassword = ValidatePassword( comparePassword, newPassword, comparePropertyName, propertyName );
                }
            }
            else
            {
                validatedPassword = String.Empty;
            }

            // Raised after every check so a bound save control picks up the new error state.
            RaisePropertyChanged( "CanExecuteSave" );
            return validatedPassword;
        }
    }
}
