/*
 * Backs the device up to its SD card when the state is entered, then returns to the logged-in
 * state once the backup finishes. A failed backup also returns to the logged-in state and keeps
 * the connection. Timeouts, standby and other errors disconnect with a matching reason. Every
 * handled exception is rethrown after the state change.
 */
using System;
using System.Threading.Tasks;
using Panther.Core.Contexts.DeviceStates.Reasons;
using Panther.Core.Devices.Controllers;
using Panther.Core.Messaging;

namespace Panther.Core.Contexts.DeviceStates
{
    public class DeviceBackingUpToSDCardState : DeviceStateBase
    {
        #region Properties

        public override DeviceState DeviceState { get; } = DeviceState.BackingUpToSDCard;

        #endregion

        #region Construction

        public DeviceBackingUpToSDCardState(DeviceStateBase state)
            : base(state.DeviceContext)
        {
        }
        #endregion

        #region Functions

        protected override async Task OnEnterAsync()
        {
            try
            {
                // Control stays in this state until the backup call completes or throws.
                await DeviceContext.Device.Controllers.Get<ISystemController>().BackupToSDCardAsync();

                DeviceContext.ChangeState(new DeviceLoggedInState(this), nameof(OnEnterAsync));
            }
            catch (TimeoutException ex)
            {
                DeviceContext.ChangeState(new DeviceDisconnectedWithReasonState(this, new TimeoutReason(ex), true), nameof(OnEnterAsync));

                throw;
            }
            catch (OperationNotPossibleInStandbyException ex)
            {
                DeviceContext.ChangeStateAsync(new DeviceDisconnectedWithReasonState(this, new StandbyReason(ex), false), nameof(OnEnterAsync));

                throw;
            }
            catch (BackupToSDCardFailedException)
            {
                // The exception is still rethrown after returning to the logged-in state, so the
                // caller can report the failed backup.
                DeviceContext.ChangeState(new DeviceLoggedInState(this), nameof(OnEnterAsync));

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
