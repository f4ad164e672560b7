namespace Panther.Core.Model.Security
{
    /// <summary>
    /// A part of the program a product variant guards: the lowest user role that may use it, and
    /// whether a lower role loses it entirely (Visibilty) or sees it disabled (Enabled). A token
    /// is looked up by its class name.
    /// </summary>
    public abstract class BaseSecurityAccessToken
    {
        public SecurityAccessOperation SecurityAccessOperation { get; set; }

        public UserRole MinRequiredUserRole { get; set; }
    }

    public class ConnectAccessToken : BaseSecurityAccessToken
    {
    }

    public class ConsoleAccessToken : BaseSecurityAccessToken
    {
    }

    public class CreateOfflineConfigAccessToken : BaseSecurityAccessToken
    {
    }

    public class DashboardAccessToken : BaseSecurityAccessToken
    {
    }

    public class LoadOfflineConfigAccessToken : BaseSecurityAccessToken
    {
    }

    public class ManageEquipmentAccessToken : BaseSecurityAccessToken
    {
    }

    public class ManageInputMapsAccessToken : BaseSecurityAccessToken
    {
    }

    public class ManagePackagedOutputAccessToken : BaseSecurityAccessToken
    {
    }

    public class ManageResolutionsAccessToken : BaseSecurityAccessToken
    {
    }

    public class RecentConfigAccessToken : BaseSecurityAccessToken
    {
    }

    public class SendConfigAccessToken : BaseSecurityAccessToken
    {
    }

    public class SettingsAccessToken : BaseSecurityAccessToken
    {
    }

    public class WallEditorAccessToken : BaseSecurityAccessToken
    {
    }
}
