/*
 * A connected, logged-in state used during a firmware update. It blocks logging in, connecting,
 * disconnecting and loading or creating configurations, and it allows viewing update progress. The
 * update runs through the system controller fetched at construction. A detected restart or an auto
 * logout moves to a disconnected-with-reason state without the standard dialog, and auto logout
 * shows its own message instead. A user disconnect can log out before closing the connection.
 */
using System;
using System.Threading.Tasks;
using Panther.Core.Contexts.DeviceStates.Reasons;
using Panther.Core.Devices.Controllers;
using Panther.Core.Extensions;
using Panther.Core.Messaging;
using Panther.Core.Services;
using Panther.Core.ViewModels.Dialogs;
using MvvmCross;
using MvvmCross.Plugin.Messenger;

namespace Panther.Core.Contexts.DeviceStates
{
    public class DeviceLoggedInFirmwareUpdateState : DeviceConnectedState
    {
        #region Properties

        private ISystemController SystemController { get; set; }

        #endregion

        #region Construction

        public DeviceLoggedInFirmwareUpdateState(DeviceStateBase state)
            : base(state)
        {
            CanLoginAsync = false;
            CanConnectAsync = false;
            CanDisconnectAsync = false;
            CanConfigurationLoadAsync = false;
            CanConfigurationNewAsync = false;
            CanViewUpdateProgressAsync = true;

            // The controller is looked up once here, and FirmwareUpdateAsync reuses it on every
            // call.
            SystemController = DeviceContext.Device.Controllers.Get<ISystemController>();
        }

        #endregion

        #region Functions

        public override async Task<bool> FirmwareUpdateAsync(bool shouldBackup, bool shouldRestore)
        {
            // Returns true whenever the update call completes; a failure surfaces as an exception,
            // not as a false result.
            await SystemController.SoftwareUpdateAsync(shouldBackup, shouldRestore);

            return true;
        }

        public override async Task RestartDetectedAsync()
        {
            // The disconnect reason is a firmware update, and the notify flag is false, so the
            // standard disconnect dialog is not shown.
            await DeviceContext.ChangeStateAsync(new DeviceDisconnectedWithReasonState(this, new FirmwareUpdateReason(), false), nameof(RestartDetectedAsync));

            // Write to console?
            if (!DeviceContext.NotifyOfRestarts)
            {
                Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new MessageProcessorConsoleMessage(this, $"{DateTime.Now} == DEBUG: Restart detected", 0u));
            }
        }

        public override async Task AutoLogoutAsync()
        {
            await DeviceContext.ChangeStateAsync(new DeviceDisconnectedWithReasonState(this, new AutoLogoutReason(), false), nameof(AutoLogoutAsync));

            Mvx.IoCProvider.Resolve<IInteractionService>().ShowContentDialogAsync("Auto Logout Detected",
                    "You have been Auto Logged Out due to your current settings.\n\nThe firwmware update may be in process\nand you may need to wait a few minutes before reconnecting.",
                    MessageDialogOptions.Affirmative, new DialogSettings { AffirmativeButtonText = "Dismiss" })
                .Forget();
        }

        /// <summary>
        /// Unlike the connected state, shouldNotify defaults to false here, and a logout is sent
        /// first when shouldLogout is true.
        /// </summary>
        public override async Task DisconnectAsync(bool shouldNotify = false, bool shouldLogout = true)
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                // Should we logout from the device?
                if (shouldLogout)
                {
                    await DeviceContext.Device.LogoutAsync();
                }

                await DeviceContext.Device.DisconnectAsync();

                await DeviceContext.ChangeStateAsync(new DeviceDisconnectedWithReasonState(this, new UserActionReason(), shouldNotify), nameof(DisconnectAsync));
            }, true, false);
        }

        #endregion
    }
}
