/*
 * Represents an open connection that is not yet logged in. On entry it starts the device's
 * change-sending processor in the background and allows disconnecting and logging in. LoginAsync
 * authenticates, reads the model number, and may discard an incompatible configuration after
 * asking the user. It then sets up the product service and the device and moves to the logged-in
 * or firmware-update state. Every login failure moves to a disconnected-with-reason state without
 * a notification dialog and is rethrown. LoadConfigurationAsync and UpdateSystemColourRangeAsync
 * extend the base behaviour by reading settings from the device or pushing them to it.
 */
using System;
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.ViewModels;
using Panther.Core.Contexts.DeviceStates.Reasons;
using Panther.Core.Devices;
using Panther.Core.Devices.Controllers;
using Panther.Core.Extensions;
using Panther.Core.Helpers;
using Panther.Core.Messaging;
using Panther.Core.Networking;
using Panther.Core.Providers;
using Panther.Core.Services;
using Panther.Core.ViewModels.Dialogs;

namespace Panther.Core.Contexts.DeviceStates
{
    public class DeviceConnectedState : DeviceStateBase
    {
        #region Properties

        public override DeviceState DeviceState { get; } = DeviceState.Connected;

        #endregion

        #region Construction

        public DeviceConnectedState(DeviceStateBase state)
            : base(state.DeviceContext)
        {
            CanDisconnectAsync = true;
            CanLoginAsync = true;
        }

        #endregion

        #region Functions

        protected override async Task OnEnterAsync()
        {
            // The processor is started without being awaited, so entry returns at once and its
            // errors go through the wrapper in StartSendChangesProcessorAsync.
            StartSendChangesProcessorAsync().Forget();
        }

        public async Task StartSendChangesProcessorAsync()
        {
            await DisconnectionOnExeceptionsAsync(async () => { await DeviceContext.Device.StartSendChangesProcessorAsync(); }, true, false);
        }

        #endregion

        #region DeviceStateBase Overrides

        public override async Task DisconnectAsync(bool shouldNotify = true, bool shouldLogout = true)
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                // The transport is closed first, then a user-action reason is recorded. No logout
                // is sent from this state, unlike the firmware-update override.
                await DeviceContext.Device.DisconnectAsync();

                await DeviceContext.ChangeStateAsync(new DeviceDisconnectedWithReasonState(this, new UserActionReason(), shouldNotify), nameof(DisconnectAsync));
            }, true, true);
        }
        public override async Task LoginAsync(string username, string password, bool checkCompatibility = true, bool isFirmwareUpdate = false)
        {
            try
            {
                // Store the product service
                var productService = Mvx.IoCProvider.Resolve<IProductService>();

                // Login must succeed before the model number can be read through the device's
                // controllers.
                await DeviceContext.Device.LoginAsync(username, password);

                // Get the model number
                var modelNumber = await DeviceContext.Device.Controllers.Get<IIdentifyProductController>().GetModelNumber();

                // Check to see if the configuration is compatible with the product on the device
                if (await CheckConfigurationCompatibilityWithAsync(modelNumber))
                {
                    // Create a blank configuration
                    var configurationService = Mvx.IoCProvider.Resolve<IConfigurationService>();
                    // Reached only when the user agreed to discard the configuration. The blank
                    // configuration is loaded through base, which skips this class's override and
                    // its pull of settings from the device.
                    await configurationService.LoadBlankAsync();

                    // Load the blank configuration
                    await base.LoadConfigurationAsync(configurationService.Configuration);
                }

                // Setup to use and maintain the product
                productService.SetupFor(modelNumber);

                // Check compatibility?
                if (checkCompatibility)
                {
                    // Callers can skip the compatibility check, but SetupForProduct below still
                    // runs.
                    await DeviceContext.Device.CheckCompatibilityAsync();
                }

                // Runs after the product service has been set up for the model number.
                await DeviceContext.Device.SetupForProduct();

                // Notify the product we've just connected
                await productService.Product.PreConnectedAsync();
                // PreConnectedAsync is awaited first, so the product receives the two
                // notifications in that order.
                await productService.Product.ConnectedAsync();

                // A firmware-update login lands in a state that blocks connecting, disconnecting
                // and configuration changes.
                if (isFirmwareUpdate)
                {
                    await DeviceContext.ChangeStateAsync(new DeviceLoggedInFirmwareUpdateState(this), nameof(LoginAsync));
                }
                else
                {
                    await DeviceContext.ChangeStateAsync(new DeviceLoggedInState(this), nameof(LoginAsync));
                }
            }
            catch (OperationCanceledException)
            {
                // This also covers the user choosing to keep an incompatible configuration, which
                // is recorded as a user action rather than an error.
                await DeviceContext.ChangeStateAsync(new DeviceDisconnectedWithReasonState(this, new UserActionReason(), false), nameof(LoginAsync));

                throw;
            }
            catch (InvalidUsernameOrPasswordException ex)
            {
                await DeviceContext.ChangeStateAsync(new DeviceDisconnectedWithReasonState(this, new InvalidUsernameOrPasswordReason(ex), false), nameof(LoginAsync));

                throw;
            }
            catch (TooManyUsersLoggedInException ex)
            {
                await DeviceContext.ChangeStateAsync(new DeviceDisconnectedWithReasonState(this, new TooManyUsersLoggedInReason(ex), false), nameof(LoginAsync));

                throw;
            }
            catch (OperationNotPossibleInStandbyException ex)
            {
                await DeviceContext.ChangeStateAsync(new DeviceDisconnectedWithReasonState(this, new StandbyReason(ex), false), nameof(LoginAsync));

                throw;
            }
            catch (TimeoutException ex)
            {
                await DeviceContext.ChangeStateAsync(new DeviceDisconnectedWithReasonState(this, new TimeoutReason(ex), false), nameof(LoginAsync));

                throw;
            }
            catch (Exception ex)
            {
                // Every login failure passes false as the notify flag, so no disconnect dialog
                // appears; the rethrown exception leaves reporting to the caller.
                await DeviceContext.ChangeStateAsync(new DeviceDisconnectedWithReasonState(this, new GeneralReason(ex), false), nameof(LoginAsync));

                throw;
            }
        }

        /// <summary>
        /// Returns true only when the current configuration must be discarded: it is neither
        /// compatible with the model nor blank, and the user confirmed. Declining throws
        /// OperationCanceledException, which aborts LoginAsync. Example: a non-blank configuration
        /// for another variant triggers the prompt; choosing Yes returns true, and LoginAsync then
        /// loads a blank configuration.
        /// </summary>
        async Task<bool> CheckConfigurationCompatibilityWithAsync(string modelNumber)
        {
            // Configurtion needs to be discarded?
            if (DeviceContext.Device.Configuration.Variant.IsCompatibileWith(modelNumber) ||
                DeviceContext.Device.Configuration.IsBlank)
            {
                // A compatible or blank configuration is kept without asking, so false means there
                // is nothing to discard.
                return false;
            }

            // Prompt the user
            var result = await Mvx.IoCProvider.Resolve<IInteractionService>().ShowContentDialogAsync("Configuration Compatibility", "Your configuration is not compatible with the connected device.\n\nDo you want to discard the configuration and continue?",
                MessageDialogOptions.AffirmativeAndNegative,
                new DialogSettings { AffirmativeButtonText = "Yes, discard and continue", NegativeButtonText = "No, keep configuration" });

            if (result == MessageDialogButtons.Negative)
            {
                throw new OperationCanceledException();
            }

            return true;
        }

        /// <summary>
        /// Loads the configuration through the base class, then reads the device's settings into it
        /// while a progress dialog is shown.
        /// </summary>
        public override async Task LoadConfigurationAsync(DeviceConfiguration configuration)
        {
            await base.LoadConfigurationAsync(configuration);

            // The using declaration disposes the progress view model when the method exits,
            // including when the pull throws.
            using var progress = ObjectCreator.CreateAndStart<ProgressDialogViewModel>();

            progress.Title = "Reading System Information...";
            progress.Message = "Please wait while we read the\nSystem Information from your device.";
            progress.Status = "Reading...";

            Mvx.IoCProvider.Resolve<IInteractionService>().ShowProgressDialog(progress);

            await DisconnectionOnExeceptionsAsync(async () => { await DeviceContext.Device.PullConfigurationSettingsAsync(true); }, true, true);
        }

        /// <summary>
        /// Returns false only when the base colour-range update throws ColourRangeFailedException;
        /// other exceptions propagate. On success, the canvas options are pushed to the device
        /// after the base update.
        /// </summary>
        public override async Task<bool> UpdateSystemColourRangeAsync()
        {
            try
            {
                await base.UpdateSystemColourRangeAsync();
                await DeviceContext.Device.Controllers.Get<ICanvasesOptionsController>().PushAsync();
            }
            catch (ColourRangeFailedException)
            {
                return false;
            }

            return true;
        }

        #endregion
    }
}
