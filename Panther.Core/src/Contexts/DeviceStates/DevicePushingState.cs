/*
 * Connected-device state that sends the in-app configuration to the device. On entry it can show a
 * progress dialog. When the device synchronises everything, it first updates the system colour
 * range and rereads configuration settings, then pushes with a cancellable token. A completed or
 * cancelled push returns to the logged-in state, while timeouts, standby and other failures lead
 * to disconnected states and are rethrown. While the push runs, login, disconnect and
 * property-tracking requests do nothing, and cancellation is the only action offered.
 */
using Panther.Core.Contexts.DeviceStates.Reasons;
using Panther.Core.Extensions;
using Panther.Core.Messaging;
using Panther.Core.Model;
using Panther.Core.Services;
using Panther.Core.ViewModels.Dialogs;
using System;
using System.Threading;
using System.Threading.Tasks;
using static MvvmCross.Mvx;

namespace Panther.Core.Contexts.DeviceStates
{
    public class DevicePushingState : DeviceConnectedState
    {
        private CancellationTokenSource _pushCT;
        public override DeviceState DeviceState { get; } = DeviceState.Pushing;
        /// <summary>
        /// When false, the progress view model is still created and updated but never shown.
        /// </summary>
        private bool ShouldShowProgress { get; set; }

        public DevicePushingState(DeviceStateBase state, bool shouldShowProgress = true)
            : base(state)
        {
            this.CanCancelAsync = true;
            this.CanDisconnectAsync = false;
            CanLoginAsync = false;
            this.ShouldShowProgress = shouldShowProgress;
        }

        protected override async Task OnEnterAsync()
        {
            try
            {
                var interactionService = IoCProvider.Resolve<IInteractionService>();
                _pushCT = new CancellationTokenSource();

                using var progress = Providers.ObjectCreator.CreateAndStart<ProgressDialogViewModel>();
                string defaultMessage = $"Please wait while we send\nthe configuration to your device\n\nThe application may temporarily appear\nunresponsive to enhance processing speed.";
                progress.Title = $"Sending Configuration";
                progress.Message = defaultMessage;

                if (ShouldShowProgress) interactionService.ShowProgressDialog(progress);

                // Only SyncAll mode runs the colour-range and settings steps; other modes go
                // straight to sending.
                if (this.DeviceContext.Device.SynchronizationMode == Devices.SynchronizationMode.SyncAll)
                {
                    // The longer-wait message is shown only during these extra steps and is put
                    // back to the default before reading settings.
                    progress.Message = $"Please wait while we send\nthe configuration to your device\n\nThis can take several minutes.";

                    progress.Status = $"Updating color range...";
                    // This call goes through DeviceContext.State rather than this object, so its
                    // behaviour comes from whichever state the context holds at this point.
                    await DeviceContext.State.UpdateSystemColourRangeAsync();

                    progress.Message = defaultMessage;
                    progress.Status = $"Reading system settings...";
                    await this.DeviceContext.Device.PullConfigurationSettingsAsync();
                }

                progress.Status = $"Sending...";
                await DeviceContext.Device.PushAsync(_pushCT.Token);

                // The logged-in state is entered only after PushAsync completes without throwing.
                this.DeviceContext.ChangeState(new DeviceLoggedInState(this));

            }
            catch (OperationCanceledException)
            {
                DeviceContext.ChangeState(new DeviceLoggedInState(this));
                throw;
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
            catch (Exception exc)
            {
                DeviceContext.ChangeState(new DeviceDisconnectedWithReasonState(this, new GeneralReason(exc), true));
                throw;
            }
            finally
            {
                _pushCT = null;
            }
        }

        public override async Task CancelAsync()
        {
            _pushCT?.Cancel();
        }
        /// <summary>
        /// Ignored while pushing, in line with CanLoginAsync being false. The returned task
        /// completes at once.
        /// </summary>
        public override async Task LoginAsync(string username, string password, bool checkCompatibility = true, bool isFirmwareUpdate = false)
        {
            return;
        }

        /// <summary>
        /// Ignored while pushing, in line with CanDisconnectAsync being false, so a push cannot be
        /// interrupted by a disconnect request.
        /// </summary>
        public override async Task DisconnectAsync(bool shouldNotify = true, bool shouldLogout = true)
        {
            return;
        }
        /// <summary>
        /// Property edits are not tracked during a push. A completed task is returned, so callers
        /// can await it with no effect.
        /// </summary>
        public override Task TrackPropertyAsync(DeviceModel item, string propertyName, object newValue)
        {
            return Task.FromResult(true);
        }
    }
}
