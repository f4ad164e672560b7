/*
 * Dialog shown after a configuration loads. It lets the user read the device's state into the app
 * or, when allowed, send it to the device. Both paths call the device context's state, navigate to
 * the landing page for the current user role, and then finish through the base handler. A failure
 * puts the exception text into ErrorMessage.
 */
using Panther.Core.Devices;
using Panther.Core.Extensions;
using Panther.Core.Services;
using System;
using System.Threading.Tasks;

namespace Panther.Core.ViewModels.Dialogs
{
    public class ConnectToDeviceDialogViewModel : MessageDialogViewModel
    {
        public string _errorMessage;
        public string ErrorMessage
        {
            get => _errorMessage;
            set
            {
                _errorMessage = value;
                RaisePropertyChanged(nameof(ErrorMessage));
            }
        }

        /// <summary>
        /// Send is offered as an auxiliary button only when security grants the send-config access
        /// token; otherwise Read is the sole button. CloseOnDisconnect lets the base class cancel
        /// the pending result when the device disconnects.
        /// </summary>
        public void Create()
        {
            Title = "Loaded configuration";
            Settings.CloseOnDisconnect = true;
            var userIsAllowedToSendToDevice = ConfigurationService.Configuration.Security.ValidateUserAccess(nameof(Model.Security.SendConfigAccessToken));
            ButtonOptions = userIsAllowedToSendToDevice ? MessageDialogOptions.AffirmativeAndSingleAuxiliary : MessageDialogOptions.Affirmative;
        }


        /// <summary>
        /// False when the service or configuration is null; true only for a non-blank
        /// configuration.
        /// </summary>
        public bool CanSendAsync => !ConfigurationService?.Configuration?.IsBlank ?? false;

        public async Task ReadAsync()
        {
            await AffirmativeAsync();
        }

        public override string AffirmativeButtonText => "_Read";
        public override string FirstAuxiliaryButtonText => "_Send";

        protected override async Task OnAffirmativeAsync()
        {
            UsageReporting.ReportUsage(UsageReportingStrings.ConnectToDeviceDialogButtons_Read, "");
            try
            {
                await DeviceManagerService.DeviceContext.State.PullAsync();
                await NavigationService.Navigate(ProductService.GetLandingPageForUserRole(ConfigurationService.Configuration.Security.CurrentUserRole));
                await base.OnAffirmativeAsync();
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
                // Rethrown after recording, so callers of AffirmativeAsync or ReadAsync also see
                // the failure, and the base handler is skipped.
                throw;
            }

        }

        protected override async Task OnFirstAuxiliaryAsync()
        {
            UsageReporting.ReportUsage(UsageReportingStrings.ConnectToDeviceDialogButtons_Send, "");
            try
            {
                await DeviceManagerService.DeviceContext.State.PushAsync();
                await NavigationService.Navigate(ProductService.GetLandingPageForUserRole(ConfigurationService.Configuration.Security.CurrentUserRole));
                await base.OnFirstAuxiliaryAsync();
            }
            catch (Exception ex)
            {
                // Not rethrown: the error stays in ErrorMessage and base.OnFirstAuxiliaryAsync is
                // not reached.
                ErrorMessage = ex.Message;
            }
        }

    }
}
