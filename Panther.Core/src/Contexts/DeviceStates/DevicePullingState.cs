/*
 * Device state that reads the whole configuration from a connected device into the app. On entry
 * it shows a progress dialog and resets the loaded configuration to a blank one. It then creates a
 * fresh configuration object from the current product, pulls into it with progress and
 * cancellation, loads it into the configuration service, and reports device details for usage
 * statistics. Success or cancellation ends in the plain logged-in state, and critical device
 * errors end in the critical-errors state. Other failures lead to a disconnected state, and every
 * failure is rethrown after the state change.
 */
using Panther.Core.Contexts.DeviceStates.Reasons;
using Panther.Core.Messaging;
using Panther.Core.Services;
using Panther.Core.ViewModels.Dialogs;
using System;
using System.Threading;
using System.Threading.Tasks;
using static MvvmCross.Mvx;

namespace Panther.Core.Contexts.DeviceStates
{
    public class DevicePullingState : DeviceStateBase
    {
        /// <summary>
        /// Created at the start of OnEnterAsync and cleared in its finally block, so CancelAsync
        /// can only reach a pull that is running.
        /// </summary>
        private CancellationTokenSource _pullCT;
        public override DeviceState DeviceState { get; } = DeviceState.Pulling;

        public DevicePullingState(DeviceStateBase state) : base(state.DeviceContext)
        {
            CanCancelAsync = true;
        }

        protected override async Task OnEnterAsync()
        {
            try
            {
                var interactionService = IoCProvider.Resolve<IInteractionService>();
                var usageReporting = IoCProvider.Resolve<IUsageReportingService>();
                var configurationService = IoCProvider.Resolve<IConfigurationService>();
                var productService = IoCProvider.Resolve<IProductService>();

                _pullCT = new CancellationTokenSource();

                // The using declaration disposes the progress view model when the try block exits,
                // whether it succeeds or fails.
                using var progress = Providers.ObjectCreator.CreateAndStart<ProgressDialogViewModel>();
                progress.Title = $"Reading configuration";
                progress.Message = $"Please wait while we read the configuration\nfrom your device.\n\nThe application may temporarily appear\nunresponsive to enhance processing speed.\n\nHost: {DeviceContext.Device.Connection.Name}\nUsername: {DeviceContext.Device.LoggedInUser}";
                interactionService.ShowProgressDialog(progress);

                progress.Status = $"Teardown...";
                await Task.Delay(1000);
                await configurationService.LoadBlankAsync();

                GC.Collect();

                progress.Status = $"Creating...";
                // Replaces the device's configuration with a new object from the product, so the
                // pull fills a fresh one rather than the previous session's.
                DeviceContext.Device.Configuration = productService.Product.CreateConfiguration() as Devices.DeviceConfiguration;

                progress.Status = $"Reading...";
                // Each string the pull reports is appended to the status text. For example, a
                // report "X" shows "Reading...X".
                var progressReader = new Progress<string>(s =>
                {
                    progress.Status = $"Reading..." + s;
                });
                await DeviceContext.Device.PullAsync(progressReader, _pullCT.Token);

                progress.Status = $"Loading...";
                await configurationService.LoadAsync(DeviceContext.Device.Configuration);

                // The serial-number usage key is reported from SystemSettings.ModelNumber.
                usageReporting.ReportUsage("DeviceAPIVersion", DeviceContext.Device.Configuration.SystemSettings.APIVersion.ToString());
                usageReporting.ReportUsage("DeviceModelName", DeviceContext.Device.Configuration.SystemSettings.ModelName);
                usageReporting.ReportUsage("DeviceSerialNumber", DeviceContext.Device.Configuration.SystemSettings.ModelNumber);
                usageReporting.ReportUsage("DeviceFirmwareVersion", DeviceContext.Device.Configuration.SystemSettings.SoftwareVersion);

                DeviceContext.ChangeState(new DeviceLoggedInState(this));
            }
            catch (OperationCanceledException)
            {
                // Cancellation keeps the session. The state returns to logged-in before the
                // exception propagates.
                DeviceContext.ChangeState(new DeviceLoggedInState(this));
                throw;
            }
            catch (DeviceCriticalErrorsException ex)
            {
                // The alerts dialog view model carried by the exception is handed to the next
                // state, which shows it on entry.
                DeviceContext.ChangeState(new DeviceLoggedInStateWithCriticalErrors(this, ex.SystemAlertsDialogViewModel, new GeneralReason(ex)));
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
                // With the source cleared, a later CancelAsync does nothing through its null
                // check.
                _pullCT = null;
            }
        }

        public override async Task CancelAsync()
        {
            _pullCT?.Cancel();
        }
    }
}
