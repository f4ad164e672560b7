/*
 * Keeps five fixed accounts and the logged-in name in the base value store, owns a child defaults
 * model, and answers whether the current user may use a guarded part. CurrentUserRole resolves the
 * logged-in name against the accounts in the fixed order administrator, then users 1 to 4.
 * ValidateUserAccess compares that role with the minimum of the variant's matching access token.
 * DeepCopy, AcceptChanges and HasChanges each pass through to DefaultSettings, so the child must
 * exist: it is made in the constructor and dropped only in OnClosed.
 */
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Panther.Core.Providers;

namespace Panther.Core.Model
{
    /// <summary>
    /// The unit's user accounts ("System.Security"): the administrator and four users, each with a
    /// name, password, role and an idle timeout in seconds (0: none), plus the user now logged in.
    /// The security defaults are a child model.
    /// </summary>
    public class SecuritySettings : DeviceModel
    {
        public SecuritySettings()
        {
            FullName = "System.Security";

            // Every property gets a typed default before any getter runs, because the getters cast
            // the stored value straight to string, UserRole or uint.
            SetValue(string.Empty, nameof(AdminUsername), Operation.DefaultValue, false, true);
            SetValue(string.Empty, nameof(AdminPassword), Operation.DefaultValue, false, true);
            // The administrator slot starts with the Administrator role and the four user slots
            // with User; these are only defaults, and the setters accept any role.
            SetValue(UserRole.Administrator, nameof(AdminRole), Operation.DefaultValue, false, true);
            SetValue(0u, nameof(AdminTimeout), Operation.DefaultValue, false, true);
            SetValue(string.Empty, nameof(User1Username), Operation.DefaultValue, false, true);
            SetValue(string.Empty, nameof(User1Password), Operation.DefaultValue, false, true);
            SetValue(UserRole.User, nameof(User1Role), Operation.DefaultValue, false, true);
            SetValue(0u, nameof(User1Timeout), Operation.DefaultValue, false, true);
            SetValue(string.Empty, nameof(User2Username), Operation.DefaultValue, false, true);
            SetValue(string.Empty, nameof(User2Password), Operation.DefaultValue, false, true);
            SetValue(UserRole.User, nameof(User2Role), Operation.DefaultValue, false, true);
            SetValue(0u, nameof(User2Timeout), Operation.DefaultValue, false, true);
            SetValue(string.Empty, nameof(User3Username), Operation.DefaultValue, false, true);
            SetValue(string.Empty, nameof(User3Password), Operation.DefaultValue, false, true);
            SetValue(UserRole.User, nameof(User3Role), Operation.DefaultValue, false, true);
            SetValue(0u, nameof(User3Timeout), Operation.DefaultValue, false, true);
            SetValue(string.Empty, nameof(User4Username), Operation.DefaultValue, false, true);
            SetValue(string.Empty, nameof(User4Password), Operation.DefaultValue, false, true);
            SetValue(UserRole.User, nameof(User4Role), Operation.DefaultValue, false, true);
            SetValue(0u, nameof(User4Timeout), Operation.DefaultValue, false, true);
            SetValue(string.Empty, nameof(CurrentUser), Operation.DefaultValue, false, true);

            // The child is created through ObjectCreator rather than new; on a copy, DeepCopy
            // later replaces this instance with a clone of the source's defaults.
            DefaultSettings = ObjectCreator.Create<SecurityDefaultsSettings>();
        }

        protected override void OnClosed()
        {
            // Drops the child before the base close runs; after this, DeepCopy, AcceptChanges and
            // HasChanges dereference DefaultSettings, so none of them may be called on a closed
            // model.
            DefaultSettings = null;
            base.OnClosed();
        }

        /// <summary>
        /// DefaultSettings is XmlIgnore, so it is copied on its own.
        /// </summary>
        public SecuritySettings DeepCopy()
        {
            var serializer = new XmlSerializer(typeof(SecuritySettings));
            SecuritySettings copy;
            using (var ms = new MemoryStream())
            {
                // Only the public read/write properties not marked XmlIgnore travel, so the copy
                // carries the account fields and CurrentUser, while its name comes from its own
                // constructor.
                serializer.Serialize(ms, this);
                ms.Position = 0;
                copy = (SecuritySettings)serializer.Deserialize(ms);
            }
            // The copy's constructor already built a fresh DefaultSettings; it is replaced here by
            // a clone of this instance's, so the two models hold separate children.
            copy.DefaultSettings = DefaultSettings.DeepCopy();
            return copy;
        }

        [XmlIgnore]
        public override string Alias { get => base.Alias; set => base.Alias = value; }

        [XmlIgnore]
        public override string FullName { get => base.FullName; set => base.FullName = value; }

        /// <summary>
        /// The private setter plus XmlIgnore keeps the child out of serialisation; only the
        /// constructor, DeepCopy and OnClosed change it.
        /// </summary>
        [XmlIgnore]
        public SecurityDefaultsSettings DefaultSettings { get; private set; }

        public string AdminUsername
        {
            get => (string)GetValue(nameof(AdminUsername));
            set => SetValueNoTrackUndo(value, nameof(AdminUsername));
        }

        public string AdminPassword
        {
            get => (string)GetValue(nameof(AdminPassword));
            set => SetValueNoTrackUndo(value, nameof(AdminPassword));
        }

        public UserRole AdminRole
        {
            get => (UserRole)GetValue(nameof(AdminRole));
            set => SetValueNoTrackUndo(value, nameof(AdminRole));
        }

        public uint AdminTimeout
        {
            get => (uint)GetValue(nameof(AdminTimeout));
            set => SetValueNoTrackUndo(value, nameof(AdminTimeout));
        }

        public string User1Username
        {
            get => (string)GetValue(nameof(User1Username));
            set => SetValueNoTrackUndo(value, nameof(User1Username));
        }

        public string User1Password
        {
            get => (string)GetValue(nameof(User1Password));
            set => SetValueNoTrackUndo(value, nameof(User1Password));
        }

        public UserRole User1Role
        {
            get => (UserRole)GetValue(nameof(User1Role));
            set => SetValueNoTrackUndo(value, nameof(User1Role));
        }

        public uint User1Timeout
        {
            get => (uint)GetValue(nameof(User1Timeout));
            set => SetValueNoTrackUndo(value, nameof(User1Timeout));
        }

        public string User2Username
        {
            get => (string)GetValue(nameof(User2Username));
            set => SetValueNoTrackUndo(value, nameof(User2Username));
        }

        public string User2Password
        {
            get => (string)GetValue(nameof(User2Password));
            set => SetValueNoTrackUndo(value, nameof(User2Password));
        }

        public UserRole User2Role
        {
            get => (UserRole)GetValue(nameof(User2Role));
            set => SetValueNoTrackUndo(value, nameof(User2Role));
        }

        public uint User2Timeout
        {
            get => (uint)GetValue(nameof(User2Timeout));
            set => SetValueNoTrackUndo(value, nameof(User2Timeout));
        }

        public string User3Username
        {
            get => (string)GetValue(nameof(User3Username));
            set => SetValueNoTrackUndo(value, nameof(User3Username));
        }

        public string User3Password
        {
            get => (string)GetValue(nameof(User3Password));
            set => SetValueNoTrackUndo(value, nameof(User3Password));
        }

        public UserRole User3Role
        {
            get => (UserRole)GetValue(nameof(User3Role));
            set => SetValueNoTrackUndo(value, nameof(User3Role));
        }

        public uint User3Timeout
        {
            get => (uint)GetValue(nameof(User3Timeout));
            set => SetValueNoTrackUndo(value, nameof(User3Timeout));
        }

        public string User4Username
        {
            get => (string)GetValue(nameof(User4Username));
            set => SetValueNoTrackUndo(value, nameof(User4Username));
        }

        public string User4Password
        {
            get => (string)GetValue(nameof(User4Password));
            set => SetValueNoTrackUndo(value, nameof(User4Password));
        }

        public UserRole User4Role
        {
            get => (UserRole)GetValue(nameof(User4Role));
            set => SetValueNoTrackUndo(value, nameof(User4Role));
        }

        public uint User4Timeout
        {
            get => (uint)GetValue(nameof(User4Timeout));
            set => SetValueNoTrackUndo(value, nameof(User4Timeout));
        }

        /// <summary>
        /// The name the unit reports for the user logged in; empty when offline.
        /// </summary>
        public string CurrentUser
        {
            get => (string)GetValue(nameof(CurrentUser));
            set
            {
                // Null is stored as empty, so CurrentUser never reads null; the role notification
                // fires only when SetValueNoTrackUndo returns true, so setting the same name twice
                // raises nothing for CurrentUserRole.
                if (SetValueNoTrackUndo(value ?? string.Empty, nameof(CurrentUser)))
                {
                    RaisePropertyChanged(nameof(CurrentUserRole));
                }
            }
        }

        /// <summary>
        /// The role of the account named CurrentUser. Offline (no user) the configuration is the
        /// editor's own, so every part is open: Administrator.
        /// </summary>
        [XmlIgnore]
        public UserRole CurrentUserRole
        {
            get
            {
                // Because the no-user case returns here, an account with an empty username can
                // never match below.
                if (string.IsNullOrEmpty(CurrentUser))
                {
                    return UserRole.Administrator;
                }

                // The array order sets precedence: if two accounts share a name, the earlier one
                // wins. For example, CurrentUser "op" with User2Username and User4Username both
                // "op" yields User2Role.
                var accounts = new[]
                {
                    (AdminUsername, AdminRole), (User1Username, User1Role), (User2Username, User2Role),
                    (User3Username, User3Role), (User4Username, User4Role)
                };
                // An unknown name finds no tuple, so FirstOrDefault yields the default tuple and
                // the result is default(UserRole), the enum's zero value, not necessarily
                // Administrator.
                return accounts.FirstOrDefault(a => a.Item1 == CurrentUser).Item2;
            }
        }

        /// <summary>
        /// Whether the current user may use the part guarded by the product variant's access token
        /// of that class name; parts the variant does not guard are open.
        /// </summary>
        public bool ValidateUserAccess(string accessTokenName)
        {
            // Tokens are matched by their runtime class name alone, without namespace; with no
            // configuration or no variant the conditional access yields null, which counts as an
            // unguarded part.
            var token = Configuration?.Variant?.AllowedAccessTokens.FirstOrDefault(t => t.GetType().Name == accessTokenName);
            // Roles compare by their enum values, so the order in which UserRole declares them is
            // the rank; a token demanding Administrator passes only roles whose value is at least
            // Administrator's.
            return token is null || CurrentUserRole >= token.MinRequiredUserRole;
        }

        public override void AcceptChanges()
        {
            base.AcceptChanges();
            // The child's changes are accepted after the base's; HasChanges below likewise reports
            // true if either model has changes.
            DefaultSettings.AcceptChanges();
        }

        public override bool HasChanges() => base.HasChanges() || DefaultSettings.HasChanges();
    }
}
