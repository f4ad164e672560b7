/*
 * Runs a device firmware update in two stages: it uploads the file over FTP through the injected
 * FTP service, then tells the device state to apply it. Progress text goes to the optional
 * reporter. The outcome is shown in a dialog and published as a FirmwareUpdateCompletedMesssage.
 * IsInProgress and the device context's NotifyOfRestarts flag are changed for the duration and
 * reset in the finally block, whether the update succeeds or fails. The injected services must be
 * set before UpdateDevice is called.
 */
using FluentFTP;
using MvvmCross;
using MvvmCross.Plugin.Messenger;
using Panther.Core.MVVM;
using Panther.Core.ViewModels.Dialogs;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Panther.Core.Services
{
    public class FirmwareUpdateManagerService : ObservableObject, IFirmwareUpdateManagerService
    {
        [MvvmCross.IoC.MvxInject]
        public IDeviceDiscoveryService DeviceDiscoveryService { get; set; }
        [MvvmCross.IoC.MvxInject]
        public IDeviceManagerService DeviceManagerService { get; set; }
        [MvvmCross.IoC.MvxInject]
        public IFtpClientService FtpClientService { get; set; }
        [MvvmCross.IoC.MvxInject]
        public Helpers.ICrashLogger CrashLogger { get; set; }

        public async Task UpdateDevice(string host, string username, string password, string filePath, bool shouldBackup, bool shouldRestore, Progress<FtpProgress> ftpProgress, IProgress<Model.FirmwareUpdateProgress> updateProgress, CancellationToken ct)
        {
            try
            {
                IsInProgress = true;
                updateProgress?.Report(new Model.FirmwareUpdateProgress("Transferring update file..."));

                var sendTask = FtpClientService.SendFileToDeviceAsync(host.Replace(":10001", ""), username, password, filePath, "/UPDATE", ftpProgress, ct);
                // The upload races a ten-minute delay, and both share the cancellation token.
                var timeoutTask = Task.Delay(TimeSpan.FromMinutes(10), ct);

                var completedTask = await Task.WhenAny(sendTask, timeoutTask);
                // This pause comes before the timeout check, so it also delays the timeout error.
                await Task.Delay(500); // give the device some time to finish processing the file
                if (completedTask == timeoutTask)
                {
                    throw new TimeoutException("Timeout while transferring file to device");
                }

                // Reached only when the upload task finished first, so reading Result does not
                // block here.
                if (sendTask.Result == FtpStatus.Success)
                {
                    updateProgress?.Report(new Model.FirmwareUpdateProgress("Applying update..."));

                    // Signal to the device to apply the update
                    DeviceManagerService.DeviceContext.NotifyOfRestarts = false;
                    // NotifyOfRestarts is switched off just before this command and restored only
                    // in finally, so it stays off for the whole apply step and for any failure
                    // path.
                    var res = await DeviceManagerService.DeviceContext.State.FirmwareUpdateAsync(shouldBackup, shouldRestore);
                    await Task.Delay(500, ct); // give the device some time to finish processing the command
                    if (!res)
                    {
                        throw new Exception("Update command failed. You may have been disconnected from the device");
                    }

                    updateProgress?.Report(new Model.FirmwareUpdateProgress("Update applied. Device will automatically reboot."));
                    Mvx.IoCProvider.Resolve<IInteractionService>().ShowContentDialogAsync($"Firmware update complete", $"Firmware update for device {host} has completed\n\nThe device will automatically reboot.", MessageDialogOptions.Affirmative, new DialogSettings
                    {
                        AffirmativeButtonText = "Dismiss"
                    });
                    Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new FirmwareUpdateCompletedMesssage(this, FirmwareUpdateResult.CompleteSuccess, null));
                }
                else
                {
                    throw new Exception("Failed to copy update file to device");
                }
            }
            catch (Exception ex)
            {
                // Every failure ends here, including a timeout, a non-success FTP status or a
                // false apply result. It is logged, published as CompleteFailure with the
                // exception, then shown with its message.
                CrashLogger?.LogError(ex);
                Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new FirmwareUpdateCompletedMesssage(this, FirmwareUpdateResult.CompleteFailure, ex));
                Mvx.IoCProvider.Resolve<IInteractionService>().ShowContentDialogAsync($"Firmware Update Failed", $"Firmware update for device {host} has failed\n\nError: {ex.Message}", MessageDialogOptions.Affirmative, new DialogSettings
                {
                    AffirmativeButtonText = "Dismiss"
                });
            }
            finally
            {
                IsInProgress = false;
                DeviceManagerService.DeviceContext.NotifyOfRestarts = true;
            }
        }

        public bool IsInProgress { get; private set; }
    }
}
