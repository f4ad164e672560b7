/*
 * Pushes the device's Ethernet settings, saves the system settings, then tells the user to
 * reconnect using the new network settings. All of this runs when the state is entered. Any
 * failure moves the context to a disconnected-with-reason state, with the reason chosen by
 * exception type, and the exception is then rethrown to whoever entered the state.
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

namespace Panther.Core.Contexts.DeviceStates
{
    /// <summary>
    /// Derives from the logged-in state and hands the current state to its constructor, so the
    /// logged-in behaviour stays available while the settings are applied.
    /// </summary>
    public class DeviceApplyNetworkSettingsState : DeviceLoggedInState
    {
        #region Properties

        public override DeviceState DeviceState { get; } = DeviceState.ApplyNetworkSettings;

        #endregion

        #region Construction

        public DeviceApplyNetworkSettingsState(DeviceStateBase state)
            : base(state)
        {
            CanSaveSystemSettingsAsync = true;
        }

        #endregion

        #region Functions

        protected override async Task OnEnterAsync()
        {
            try
            {
                // The settings are pushed before the save, so the save on the next line stores the
                // values just pushed.
                await DeviceContext.Device.PushEthernetSettingsAsync();
                await DeviceContext.Device.Controllers.Get<ISystemController>().SaveSystemSettings();
                // The dialog is not awaited (Forget), so state entry finishes without waiting for
                // the user to dismiss it.
                Mvx.IoCProvider.Resolve<IInteractionService>().ShowContentDialogAsync("Change Network Settings", "The network settings on your device have been changed.\n\nYou will need to re-connect to the device using the newly assigned network settings.", MessageDialogOptions.Affirmative,
                    new DialogSettings { AffirmativeButtonText = "Dismiss" }).Forget();
            }
            catch (TimeoutException ex)
            {
                // Timeout and general failures pass true as the notify flag, so the disconnected
                // state shows its dialog.
                DeviceContext.ChangeState(new DeviceDisconnectedWithReasonState(this, new TimeoutReason(ex), true), nameof(OnEnterAsync));

                throw;
            }
            catch (OperationNotPossibleInStandbyException ex)
            {
                // A standby failure passes false, so the disconnect happens without a notification
                // dialog.
                DeviceContext.ChangeState(new DeviceDisconnectedWithReasonState(this, new StandbyReason(ex), false), nameof(OnEnterAsync));

                throw;
            }
            catch (Exception ex)
            {
                DeviceContext.ChangeState(new DeviceDisconnectedWithReasonState(this, new GeneralReason(ex), true), nameof(OnEnterAsync));

                throw;
            }
        }

        #endregion
    }
}
