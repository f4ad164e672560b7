/*
 * Logged-in state used when the device reports critical errors. On entry it shows the alerts
 * dialog it was given, and restarts the unit if the user answers affirmatively. In every outcome
 * it then moves to a disconnected-with-reason state.
 */
using Panther.Core.Contexts.DeviceStates.Reasons;
using Panther.Core.Extensions;
using Panther.Core.Messaging;
using Panther.Core.Services;
using Panther.Core.ViewModels.Dialogs;
using System;
using System.Threading.Tasks;
using static MvvmCross.Mvx;

namespace Panther.Core.Contexts.DeviceStates
{
    public class DeviceLoggedInStateWithCriticalErrors : DeviceLoggedInState
    {
        public IReason Reason { get; protected set; }
        public SystemAlertsDialogViewModel SystemAlertsDialogViewModel { get; private set; }
        public DeviceLoggedInStateWithCriticalErrors(DeviceStateBase state
            , SystemAlertsDialogViewModel systemAlertsDialogViewModel
            , IReason reason) 
            : base(state)
        {
            this.Reason = reason;
            SystemAlertsDialogViewModel = systemAlertsDialogViewModel;
        }

        protected override async Task OnEnterAsync()
        {
            try
            {
                await IoCProvider.Resolve<IInteractionService>().ShowContentDialogAsync(SystemAlertsDialogViewModel);
                // Result is read after the dialog closes. Only an affirmative answer restarts the
                // unit; any other answer just disconnects with a user-action reason.
                if (SystemAlertsDialogViewModel.Result == MessageDialogButtons.Affirmative)
                {
                    await DeviceContext.State.RestartUnitAsync();
                }
                DeviceContext.ChangeState(new DeviceDisconnectedWithReasonState(this, new UserActionReason()));
            }
            catch (Exception exc)
            {
                // A failure while showing the dialog or restarting becomes a general disconnect
                // reason, and the exception is rethrown to the caller.
                DeviceContext.ChangeState(new DeviceDisconnectedWithReasonState(this, new GeneralReason(exc), true));
                throw;
            }
        }
        public override string ToString()
        {
            // Reason may be null. The interpolated nulls are then empty, giving "base [ ]".
            return $"{base.ToString()} [{Reason} {Reason?.Exception?.Message}]";
        }
    }
}
