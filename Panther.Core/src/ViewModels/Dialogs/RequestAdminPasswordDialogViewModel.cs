/*
 * Start sets the title and reads RememberSession from the current device. It adds a button-bar
 * checkbox whose changes write back to RememberSession. Password is cleared on dispose, so the
 * caller must read it before the dialog is disposed. Both buttons report usage before the base
 * behaviour runs.
 */
using System.Threading.Tasks;

using Panther.Core.Model;
using System.Security;

namespace Panther.Core.ViewModels.Dialogs
{
    /// <summary>
    /// This view model provides the ability to request the admin password for a device.
    /// Use the <see cref="Password">Password</see> property to gain access to the password upon completion.
    /// </summary>
    public class RequestAdminPasswordDialogViewModel : MessageDialogViewModel
    {
        /// <summary>
        /// Filled from the dialog and set to null in OnDisposeManaged.
        /// </summary>
        public string Password { get; set; }

        private bool _rememberSession;
        public bool RememberSession
        {
            get => _rememberSession;
            // SetProperty stores the value and raises the change notification only when the value
            // differs.
            set => SetProperty(ref _rememberSession, value);
        }

        public override void Start()
        {
            base.Start();

            Title = "Password required";

            // Falls back to false when there is no device context or device.
            RememberSession = DeviceManagerService.DeviceContext?.Device?.RememberSession ?? false;

            ButtonOptions = MessageDialogOptions.DestructiveAffirmativeAndNegative;
            // The checkbox hands its checked state to OnIsChecked, which keeps RememberSession in
            // step with it.
            ButtonBarContent = new DontShowAgainButtonBarContent("Remember for this session", OnIsChecked);
        }

        private void OnIsChecked(bool value)
        {
            RememberSession = value;
        }

        protected override void OnDisposeManaged()
        {
            base.OnDisposeManaged();
            Password = null;
        }

        #region Buttons
        protected override Task OnAffirmativeAsync()
        {
            UsageReporting.ReportUsage(
               "RequestAdminPasswordDialogViewModel_Close",
               ""
            );
            return base.OnAffirmativeAsync();
        }

        protected override Task OnNegativeAsync()
        {
            UsageReporting.ReportUsage(
               "RequestAdminPasswordDialogViewModel_Cancel",
               ""
            );
            return base.OnNegativeAsync();
        }

        #endregion Buttons
    }
}
