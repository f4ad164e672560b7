/*
 * Opens the connection that was stored on the device before this state was entered, and moves to
 * the connected state on success. A ConnectionException is translated by its error code into a
 * specific disconnect reason. Standby and other failures get their own reasons. None of these
 * failures shows a disconnect dialog, and each exception is rethrown.
 */
using System;
using System.Threading.Tasks;
using Panther.Core.Contexts.DeviceStates.Reasons;
using Panther.Core.Messaging;
using Panther.Core.Networking;

namespace Panther.Core.Contexts.DeviceStates
{
    public class DeviceConnectingState : DeviceStateBase
    {
        #region Properties

        public override DeviceState DeviceState { get; } = DeviceState.Connecting;

        #endregion

        #region Construction

        public DeviceConnectingState(DeviceStateBase state)
            : base(state.DeviceContext)
        {
        }

        #endregion

        #region Functions

        protected override async Task OnEnterAsync()
        {
            try
            {
                // The connection object is chosen and assigned by the disconnected state's
                // ConnectAsync before this state is entered.
                await DeviceContext.Device.ConnectAsync();

                DeviceContext.ChangeState(new DeviceConnectedState(this), nameof(OnEnterAsync));
            }
            catch (ConnectionException ex)
            {
                DeviceContext.ChangeState(new DeviceDisconnectedWithReasonState(this, MapExceptionToReason(ex), false), nameof(OnEnterAsync));

                throw;
            }
            catch (OperationNotPossibleInStandbyException ex)
            {
                DeviceContext.ChangeStateAsync(new DeviceDisconnectedWithReasonState(this, new StandbyReason(ex), false), nameof(OnEnterAsync));

                throw;
            }
            catch (Exception ex)
            {
                DeviceContext.ChangeState(new DeviceDisconnectedWithReasonState(this, new GeneralReason(ex), false), nameof(OnEnterAsync));

                throw;
            }
        }

        #endregion

        #region Static Functions

        /// <summary>
        /// Maps each listed connection error to its own reason type, keeping the exception on the
        /// reason; any other error falls back to a general reason. Example: ConnectionError.Timeout
        /// yields a TimeoutReason that wraps the same exception.
        /// </summary>
        static IReason MapExceptionToReason(ConnectionException ce)
        {
            return ce.ConnectionError switch
            {
                ConnectionError.HostNotFound => new UnknownHostReason(ce),
                ConnectionError.AccessDenined => new AccessDeninedReason(ce),
                ConnectionError.HostUnreachable => new HostUnreachableReason(ce),
                ConnectionError.Timeout => new TimeoutReason(ce),
                ConnectionError.ConnectionRefused => new ConnectionRefusedReason(ce),
                ConnectionError.ConnectionLimitReached => new ConnectionLimitReachedReason(ce),
                _ => new GeneralReason(ce),
            };
        }

        #endregion
    }
}
