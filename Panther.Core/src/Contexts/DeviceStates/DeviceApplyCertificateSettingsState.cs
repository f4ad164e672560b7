/*
 * Pushes certificate settings to a logged-in device, saves the system settings and tells the user
 * to reconnect. On failure it requests a disconnected state that carries the reason, then lets the
 * exception continue.
 */
using MvvmCross;
using Panther.Core.Contexts.DeviceStates.Reasons;
using Panther.Core.Devices;
using Panther.Core.Devices.Controllers;
using Panther.Core.Extensions;
using Panther.Core.Messaging;
using Panther.Core.Services;
using Panther.Core.ViewModels.Dialogs;
using System;
using System.Threading.Tasks;

namespace Panther.Core.Contexts.DeviceStates
{
	public class DeviceApplyCertificateSettingsState : DeviceLoggedInState
    {
        public override DeviceState DeviceState => DeviceState.ApplyNetworkSettings;
        public DeviceApplyCertificateSettingsState(DeviceStateBase state) : base(state)
		{
            CanSaveSystemSettingsAsync = true;
        }

		protected override async Task OnEnterAsync()
		{
			try
			{
				await DeviceContext.Device.PushCertificateSettingsAsync();
				await DeviceContext.Device.Controllers.Get<ISystemController>()?.SaveSystemSettings();
				// Not awaited, so entering the state completes while the dialog is still open.
				Mvx.IoCProvider.Resolve<IInteractionService>().ShowContentDialogAsync("Change Certificate Settings", "The certificate settings on your device have been changed.\n\nYou will need to re-connect to the device to see the changes.",
                    MessageDialogOptions.Affirmative, new DialogSettings { AffirmativeButtonText = "Dismiss" }).Forget();
            }
			catch (TimeoutException ex)
			{
				// The disconnect is requested without waiting. The rethrow makes the exception
				// also leave EnterAsync toward the code that started this transition.
				DeviceContext.ChangeState(new DeviceDisconnectedWithReasonState(this, new TimeoutReason(ex), true));
				throw;
			}
            catch (OperationNotPossibleInStandbyException ex)
            {
                DeviceContext.ChangeState(new DeviceDisconnectedWithReasonState(this, new StandbyReason(ex), false));
                throw;
            }
            catch (Exception ex)
			{
				// Catch clauses are tried in order, so this clause only takes exceptions other
				// than the two types above.
				DeviceContext.ChangeState(new DeviceDisconnectedWithReasonState(this, new GeneralReason(ex), true));
				throw;
			}
		}
	}
}
