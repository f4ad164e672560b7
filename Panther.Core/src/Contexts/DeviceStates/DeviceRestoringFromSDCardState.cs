/*
 * Device state that restores the device's settings from its internal storage and then restarts the
 * unit. On success it moves to a disconnected state with a restored-settings reason and tells the
 * user how to continue. A failed restore returns to the logged-in state, while timeouts, standby
 * and other errors disconnect. Each failure is rethrown after its state change.
 */
using Panther.Core.Contexts.DeviceStates.Reasons;
using Panther.Core.Devices.Controllers;
using Panther.Core.Extensions;
using Panther.Core.Messaging;
using Panther.Core.Services;
using Panther.Core.ViewModels.Dialogs;
using System;
using System.Threading.Tasks;
using static MvvmCross.Mvx;

namespace Panther.Core.Contexts.DeviceStates
{
    public class DeviceRestoringFromSDCardState : DeviceStateBase
    {
        public override DeviceState DeviceState { get; } = DeviceState.RestoringFromSDCard;

        public DeviceRestoringFromSDCardState(DeviceStateBase state) : base(state.DeviceContext)
        {
        }

        protected override async Task OnEnterAsync()
        {
           
            try
            {
                await DeviceContext.Device.Controllers.Get<ISystemController>().RestoreFromSDCardAsync();

                // Runs only if the restore completed without throwing.
                await this.DeviceContext.Device.Controllers.Get<ISystemController>().RestartUnit();

                var dialogSettings = new ViewModels.Dialogs.DialogSettings();
                // Relabels the single affirmative button of the notice shown below.
                dialogSettings.AffirmativeButtonText = "Dismiss";

                // The state changes before the notice appears, so the disconnected state is
                // already in place while the user reads it.
                this.DeviceContext.ChangeState(new DeviceDisconnectedWithReasonState(this, new RestoredSettingsReason()));

                // The dialog task is not awaited, so OnEnterAsync finishes without waiting for the
                // user to dismiss the notice.
                IoCProvider.Resolve<IInteractionService>().ShowContentDialogAsync("Restore From Internal Storage", "Your device has been restored and you will need to do one of following:\n\n    • Login and read from your Device\n    • Load a configuration from a file\n    • Create an offline configuration", MessageDialogOptions.Affirmative, dialogSettings).Forget();

            }
            catch (TimeoutException exc)
            {
                DeviceContext.ChangeState(new DeviceDisconnectedWithReasonState(this, new TimeoutReason(exc), true));
                throw;
            }
            catch (OperationNotPossibleInStandbyException ex)
            {
                DeviceContext.ChangeStateAsync(new DeviceDisconnectedWithReasonState(this, new StandbyReason(ex)));
                throw;
            }
            catch (RestoreFromSDCardFailedException exc)
            {
                // Unlike the other failures, a failed restore keeps the session logged in instead
                // of disconnecting.
                this.DeviceContext.ChangeState(new DeviceLoggedInState(this));
                throw;
            }
            catch (Exception exc)
            {
                DeviceContext.ChangeState(new DeviceDisconnectedWithReasonState(this, new GeneralReason(exc), true));
                throw;
            }
        }
    }
}
