/*
 * Checks the device's system alerts as the first step of a pull, at pull order 150. It reads
 * "System.Alerts", and any value other than "OK" builds an alerts dialog view model from the raw
 * text. A critical error aborts the pull by throwing DeviceCriticalErrorsException, which carries
 * the view model. Otherwise the dialog is shown. The other pull phases do nothing.
 */
using System;
using System.Threading.Tasks;
using Panther.Core.Extensions;
using Panther.Core.Helpers;
using Panther.Core.Messaging;
using Panther.Core.Messaging.Messages;
using Panther.Core.Providers;
using Panther.Core.Services;
using Panther.Core.ViewModels.Dialogs;

namespace Panther.Core.Devices.Controllers
{
    public class SystemAlertsController : ControllerBase, ISystemAlertsController
    {
        public int PullOrder => 150;

        public async Task BeforePullAsync()
        {
            await HandleSystemAlertsAsync();
        }

        private async Task HandleSystemAlertsAsync()
        {
            try
            {
                // Every failure here, whether in sending or parsing, is caught below and ignored,
                // except for the critical-errors exception.
                var response = await MessageProcessor.SendAsync(new ReadMessage()
                {
                    CommandText = "System.Alerts"
                });
                var alertsRaw = response.GetValue("Alerts");
                // The comparison uses IsNot, so any value other than "OK", including an empty one,
                // opens the alerts dialog.
                if (alertsRaw.IsNot("OK"))
                {
                    using var alert = ObjectCreator.CreateAndStart<SystemAlertsDialogViewModel>(new { alertsText = alertsRaw });
                    // Don't process critical errors
                    if (alert.HasCriticalError)
                    {
                        throw new DeviceCriticalErrorsException("Critical errors found, unable to continue.", alert);
                    }
                    var interaction = MvvmCross.Mvx.IoCProvider.Resolve<IInteractionService>();
                    // The returned task is not awaited, so this method does not wait for the
                    // dialog to close.
                    interaction.ShowContentDialogAsync(alert);
                }
            }
            catch (DeviceCriticalErrorsException)
            {
                // Rethrown here so the general catch below cannot swallow it and let the pull go
                // on.
                throw;
            }
            catch (Exception e)
            { 
            }
        }

        /// <summary>
        /// No-op; this controller only works in BeforePullAsync.
        /// </summary>
        public Task PullAsync()
        {
            return Task.CompletedTask;
        }

        public Task AfterPullAcceptAsync()
        {
            return Task.CompletedTask;
        }
        public Task AfterPullAsync()
        {
            return Task.CompletedTask;
        }
    }
}
