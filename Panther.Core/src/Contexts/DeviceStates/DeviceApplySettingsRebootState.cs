/*
 * Restarts the device so applied system settings take effect. It then moves the context to a
 * disconnected state whose reason records that system settings changed. Entering the state is the
 * only work done. Failures map to timeout, standby or general disconnect reasons and are rethrown.
 */
using System;
using System.Threading.Tasks;
using Panther.Core.Contexts.DeviceStates.Reasons;
using Panther.Core.Devices.Controllers;
using Panther.Core.Messaging;

namespace Panther.Core.Contexts.DeviceStates
{
    /// <summary>
    /// Unlike the network-settings state, this one builds its base from the previous state's device
    /// context only, not from the state itself.
    /// </summary>
    public class DeviceApplySettingsRebootState : DeviceStateBase
    {
        #region Properties

        public override DeviceState DeviceState { get; } = DeviceState.ApplySettingsReboot;

        #endregion

        #region Construction

        public DeviceApplySettingsRebootState(DeviceStateBase state)
            : base(state.DeviceContext)
        {
            CanSaveSystemSettingsAsync = true;
        }

        #endregion

        #region Functions

        protected override async Task OnEnterAsync()
        {
            try
            {
                await DeviceContext.Device.Controllers.Get<ISystemController>()?.RestartUnit();

                // No notify flag is passed, so the constructor's default of true applies and the
                // user sees the disconnect dialog after the restart.
                DeviceContext.ChangeState(new DeviceDisconnectedWithReasonState(this, new ChangedSystemSettingsReason()), nameof(OnEnterAsync));
            }
            catch (TimeoutException ex)
            {
                DeviceContext.ChangeState(new DeviceDisconnectedWithReasonState(this, new TimeoutReason(ex), true), nameof(OnEnterAsync));

                throw;
            }
            catch (OperationNotPossibleInStandbyException ex)
            {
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
