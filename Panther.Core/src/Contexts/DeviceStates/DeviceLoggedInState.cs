/*
 * Implements the logged-in state of a device state machine. Most operations either call one device
 * controller obtained through DeviceContext.Device.Controllers.Get<T>(), or hand control to a new
 * state object through DeviceContext.ChangeStateAsync, passing this as the state being left. Most
 * controller calls run inside the inherited DisconnectionOnExeceptionsAsync wrapper. Several
 * methods spell out their own catch chain instead: a TimeoutException maps to TimeoutReason, an
 * OperationNotPossibleInStandbyException to StandbyReason without notification, and other errors
 * to GeneralReason, each ending in DeviceDisconnectedWithReasonState. Results produced inside
 * wrapped lambdas are passed out through captured locals that hold a default value first; prompts
 * go through IInteractionService and change notices through IMvxMessenger.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Contexts.DeviceStates.Reasons;
using Panther.Core.Devices.Controllers;
using Panther.Core.Devices.Scoping;
using Panther.Core.Extensions;
using Panther.Core.Messaging;
using Panther.Core.Model;
using Panther.Core.Model.Playlists;
using Panther.Core.Networking;
using Panther.Core.Providers;
using Panther.Core.Resources;
using Panther.Core.Services;
using Panther.Core.ViewModels.Dialogs;
using Panther.Core.ViewModels.Dialogs.Mediabrowser.MediaProviderViewModels;
using Panther.Core.ViewModels.Settings.CardConfiguration;

namespace Panther.Core.Contexts.DeviceStates
{
    /// <summary>
    /// Derives from DeviceConnectedState, so any member not overridden here keeps the behaviour
    /// DeviceConnectedState defines. The constructor receives the state being left and passes it to
    /// the base.
    /// </summary>
    public class DeviceLoggedInState : DeviceConnectedState
    {
        public override DeviceState DeviceState { get; } = DeviceState.LoggedIn;

        /// <summary>
        /// Sets the capability flags for this state. CanLoginAsync is the only flag set to false
        /// here, which matches LoginAsync below doing nothing.
        /// </summary>
        public DeviceLoggedInState(DeviceStateBase state) : base(state)
        {
            //We are connected so can disconnect or push or pull
            CanDisconnectAsync = true;
            CanPullAsync = true;
            CanPushAsync = true;
            CanLoginAsync = false;
            CanLogoutAsync = true;
            CanAutoLogoutAsync = true;
            CanPushSettingsAsync = true;
            CanPushCertificateSettingsAsync = true;
            CanBackupToSDCardAsync = true;
            CanRestoreFromSDCardAsync = true;


            CanTakePresetAsync = true;
            CanApplyLabelAsync = true;
            CanSaveAllSettingsAsync = true;
            CanSaveSystemSettingsAsync = true;
            CanSaveLiveConfigAsync = true;
            CanRestoreAllAsync = true;
            CanFactoryResetAsync = true;
            CanApplyNetworkSettings = true;
            CanApplyCertificateSettings = true;
            CanPushAvipCardSettingsAsync = true;

            CanManagePlaylists = true;

            CanManageEdids = true;
            CanSaveFrontPanelSettingsAsync = true;

            // Metadata use depends on the transport: it is enabled only when the device's
            // connection object implements ISignalRConnection, and stays false for any other
            // connection type.
            CanUseMetadata = DeviceContext.Device.Connection is ISignalRConnection;
        }

        /// <summary>
        /// Returns at once when the loaded configuration's variant accepts the given model number,
        /// and the user is asked nothing. Otherwise the user chooses between staying connected and
        /// disconnecting.
        /// </summary>
        public override async Task CheckDeviceCompatibilityWithAsync(string modelNumber)
        {
            if (DeviceContext.Device.Configuration.Variant.IsCompatibileWith(modelNumber))
                return;
            
            var result = await Mvx.IoCProvider.Resolve<IInteractionService>().ShowContentDialogAsync(
                "Device Disconnection",
                "Your configuration file is not compatible with the connected device.\n\n" +
                "Do you want to disconnect and load the configuration?",
                MessageDialogOptions.AffirmativeAndNegative,
                new DialogSettings { AffirmativeButtonText = "Yes, disconnect and load", NegativeButtonText = "No, stay connected" });

            // Any answer other than Negative, including Affirmative, falls through to the
            // disconnect below. Negative throws OperationCanceledException, so the caller's
            // loading is abandoned with the session left as it was.
            if (result == MessageDialogButtons.Negative)
                throw new OperationCanceledException();
            
            // Goes through DeviceContext.State rather than this, so whichever state is current at
            // that moment handles the disconnect. No notification is requested, but logout is.
            await DeviceContext.State.DisconnectAsync(false, true);
        }

        /// <summary>
        /// Forwards a single property change to the device. alwaysSend is passed through unchanged.
        /// </summary>
        public override async Task PushPropertyAsync(DeviceModel item, string propertyName, object newValue, bool alwaysSend = false)
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                await DeviceContext.Device.PushPropertyAsync(item, propertyName, newValue, alwaysSend);
            });

        }
        
        /// <summary>
        /// Logout is optional and runs before the transport is closed, and the state change comes
        /// last. If logout or disconnect throws, the exception therefore reaches the wrapper before
        /// any transition. The reason recorded here is UserActionReason, and shouldNotify is handed
        /// on to the new state.
        /// </summary>
        public override async Task DisconnectAsync(bool shouldNotify = true, bool shouldLogout = true)
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                if (shouldLogout)
                    await DeviceContext.Device.LogoutAsync();
                
                await DeviceContext.Device.DisconnectAsync();

                await DeviceContext.ChangeStateAsync(new DeviceDisconnectedWithReasonState(this, new UserActionReason(), shouldNotify));

            });
        }

        /// <summary>
        /// Pull, push, SD card backup and restore, preset take and the apply-settings methods do no
        /// device I/O here. Each builds a dedicated state from this one and makes it current
        /// through ChangeStateAsync.
        /// </summary>
        public override async Task PullAsync()
        {
            await DeviceContext.ChangeStateAsync(new DevicePullingState(this));
        }

        public override async Task PushAsync()
        {
            await DeviceContext.ChangeStateAsync(new DevicePushingState(this));
        }
        /// <summary>
        /// Identical to PushAsync, except that DevicePushingState receives false as its second
        /// argument.
        /// </summary>
        public override async Task PushNoProgressAsync()
        {
            await DeviceContext.ChangeStateAsync(new DevicePushingState(this, false));
        }

        /// <summary>
        /// Completes immediately without contacting the device. All parameters are ignored.
        /// </summary>
        public override async Task LoginAsync(string username, string password, bool skipCheck = false, bool isFirmwareUpdate = false)
        {
            //We are already logged in, no need to redo login procedure
        }

        /// <summary>
        /// After the device logout the connection stays open, and the context moves back to
        /// DeviceConnectedState, the class this one extends. The new state is built from this one.
        /// </summary>
        public override async Task LogoutAsync()
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                await DeviceContext.Device.LogoutAsync();

                await DeviceContext.ChangeStateAsync(new DeviceConnectedState(this));
            });
        }

        /// <summary>
        /// The state change happens first and is awaited, with notification turned off. The dialog
        /// is then started and detached with Forget, so this method returns without waiting for the
        /// user to dismiss it.
        /// </summary>
        public override async Task AutoLogoutAsync()
        {
            await DeviceContext.ChangeStateAsync(new DeviceDisconnectedWithReasonState(this, new AutoLogoutReason(), false));
            Mvx.IoCProvider.Resolve<IInteractionService>().ShowContentDialogAsync("Auto Logout Detected",
                "You have been Auto Logged Out due to your current settings.\n\n" +
                "Your current Configuration is still loaded and you can\n"+
                "reconnect from the Home page or continue working offline.",
                MessageDialogOptions.Affirmative,
                new DialogSettings { AffirmativeButtonText = "Dismiss" }).Forget();
        }

        /// <summary>
        /// Uses its own catch chain instead of the shared wrapper, so that
        /// SNMPSettingsFailedException is rethrown to the caller with no state change. Every other
        /// exception listed ends in a disconnected state and is swallowed. Cancellation counts as a
        /// user action with notification, a timeout and a general error carry their exception with
        /// notification, and standby carries its exception without one.
        /// </summary>
        public override async Task PushSettingsAsync()
        {
            try
            {
                await DeviceContext.Device.PushSettingsAsync();
            }
            catch (SNMPSettingsFailedException)
            {
                throw;
            }
            catch (OperationCanceledException)
            {
                await DeviceContext.ChangeStateAsync(new DeviceDisconnectedWithReasonState(this, new UserActionReason(), true));
            }
            catch (TimeoutException e)
            {
                await DeviceContext.ChangeStateAsync(new DeviceDisconnectedWithReasonState(this, new TimeoutReason(e), true));
            }
            catch (OperationNotPossibleInStandbyException e)
            {
                await DeviceContext.ChangeStateAsync(new DeviceDisconnectedWithReasonState(this, new StandbyReason(e), false));
            }
            catch (Exception e)
            {
                await DeviceContext.ChangeStateAsync(new DeviceDisconnectedWithReasonState(this, new GeneralReason(e), true));
            }
        }

        public override async Task PushCertificateSettingsAsync()
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                await DeviceContext.Device.PushCertificateSettingsAsync();
            });
        }
        public override async Task BackupToSDCardAsync()
        {
            await DeviceContext.ChangeStateAsync(new DeviceBackingUpToSDCardState(this));
        }

        public override async Task RestoreFromSDCardAsync()
        {
            await DeviceContext.ChangeStateAsync(new DeviceRestoringFromSDCardState(this));
        }

        /// <summary>
        /// Unlike RestoreFromSDCardAsync, which switches to DeviceRestoringFromSDCardState, this
        /// calls the system controller's restore directly and stays in the logged-in state.
        /// </summary>
        public override async Task RestoreFromSDCardDirectAsync()
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                await DeviceContext.Device.Controllers.Get<ISystemController>().RestoreFromSDCardAsync();
            });
        }

        public override async Task TakePresetAsync(Storyboard storyboard)
        {
            await DeviceContext.ChangeStateAsync(new DeviceTakingPresetState(this, storyboard));
        }

        /// <summary>
        /// The result leaves the nested lambdas through the captured local completed. It starts
        /// false and is returned as false unless the label controller call completes and assigns
        /// it. The put runs inside a DeviceBatchChanges batch, and forceApply is passed straight to
        /// the controller.
        /// </summary>
        public override async Task<bool> PutLabelAsync(Label label, bool forceApply = false)
        {
            var completed = false;
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                await new DeviceBatchChanges(DeviceContext.Device).Batch(async () =>
                {
                    completed = await DeviceContext.Device.Controllers.Get<ILabelsController>().PutAsync(label, true, forceApply);
                });
            });

            return completed;
        }

        /// <summary>
        /// When showProgressDialog is true, a progress view model is created and shown for the
        /// duration of the reset. The 600 ms delay sits inside the using block, so the dialog stays
        /// up at least 600 ms after the controller returns and before the view model is disposed.
        /// When it is false, the same reset runs with no dialog and no delay.
        /// </summary>
        public override async Task<bool> ResetLabelAsync(Label label, bool showProgressDialog = true)
        {
            bool completed = false;
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                if (showProgressDialog == true)
                {
                    using (var progress = Core.Providers.ObjectCreator.CreateAndStart<ProgressDialogViewModel>())
                    {
                        progress.Title = "Deleting Label";
                        progress.Message = $"Please wait while we delete the label {label.Name}";
                        Mvx.IoCProvider.Resolve<IInteractionService>().ShowProgressDialog(progress);

                        completed = await this.DeviceContext.Device.Controllers.Get<ILabelsController>().ResetLabelAsync(label);

                        await Task.Delay(600);
                    }
                }
                else
                {
                    completed = await this.DeviceContext.Device.Controllers.Get<ILabelsController>().ResetLabelAsync(label);
                }


            });

            return completed;
        }

        /// <summary>
        /// Sends every storyboard in the list in order, then performs one snapshot upload after the
        /// last one, rather than one per storyboard as the single-storyboard overload does. An
        /// empty list sends no storyboards but still triggers the snapshot upload.
        /// </summary>
        public override async Task PutStoryboardAsync(IList<Storyboard> storyboardsToUpdate)
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
               
                // The progress view model is disposed when this using block ends. That happens
                // only after the whole batch, including the snapshot upload, has been awaited.
                using (var progress = Core.Providers.ObjectCreator.CreateAndStart<ProgressDialogViewModel>())
                {
                    progress.Title = "Sending Presets";
                    progress.Message = "Please wait while we send\nthe preset updates to your device";
                    Mvx.IoCProvider.Resolve<IInteractionService>().ShowProgressDialog(progress);

                    await new DeviceBatchChanges(DeviceContext.Device).Batch(async () =>
                    {
                        // Scope nesting matters here. AllowSnapshot is entered before
                        // ForceFullSyncRequired, and the using declaration below disposes
                        // ForceFullSyncRequired at the end of this block, before AllowSnapshot.
                        // Both are active while the Task.Run body is awaited.
                        using (var _ = new AllowSnapshot(DeviceContext.Device))
                        {
                            using var forceFullSync = new ForceFullSyncRequired(DeviceContext.Device);

                            // The puts and the snapshot upload run on a thread-pool thread through
                            // Task.Run. The surrounding scopes stay open throughout because the
                            // task is awaited inside them.
                            await Task.Run(async () =>
                            {
                                foreach (var storyboard in storyboardsToUpdate)
                                    await DeviceContext.Device.Controllers.Get<IStoryboardController>().PutAsync(storyboard, true);

                                await DeviceContext.Device.Controllers.Get<ISystemController>().SnapshotUploadAsync();
                            });
                        }
                    });
                }
            });
        }



        /// <summary>
        /// Single-storyboard version, with the same progress dialog, batch and AllowSnapshot scope
        /// but no ForceFullSyncRequired and no Task.Run. The snapshot upload follows the put while
        /// the AllowSnapshot scope is still open.
        /// </summary>
        public override async Task PutStoryboardAsync(Storyboard storyboard)
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                using (var progress = Core.Providers.ObjectCreator.CreateAndStart<ProgressDialogViewModel>())
                {
                    progress.Title = "Sending Preset";
                    progress.Message = "Please wait while we send\nthe preset to your device";
                    Mvx.IoCProvider.Resolve<IInteractionService>().ShowProgressDialog(progress);

                    await new DeviceBatchChanges(DeviceContext.Device).Batch(async () =>
                    {
                        using (var _ = new AllowSnapshot(DeviceContext.Device))
                        {
                            await DeviceContext.Device.Controllers.Get<IStoryboardController>().PutAsync(storyboard, true);
                            await DeviceContext.Device.Controllers.Get<ISystemController>().SnapshotUploadAsync();
                        }
                    });
                }


            });

        }

        /// <summary>
        /// Not wrapped in DisconnectionOnExeceptionsAsync or any catch. An exception from
        /// PushConnectorAsync therefore reaches the caller directly, and this method makes no state
        /// change.
        /// </summary>
        public override async Task TakeConnectorAsync(Connector connector)
        {
            await DeviceContext.Device.Controllers.Get<ISlotController>().PushConnectorAsync(connector);
        }

        /// <summary>
        /// The save methods from here to SaveFrontPanelAsync each make one system, resources or
        /// front panel controller call inside the shared wrapper, with no arguments.
        /// </summary>
        public override async Task SaveAllSettingsAsync()
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                await DeviceContext.Device.Controllers.Get<ISystemController>().SaveAllSettings();
            });
        }

        public override async Task SaveSystemSettingsAsync()
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                await DeviceContext.Device.Controllers.Get<ISystemController>().SaveSystemSettings();
            });
        }

        public override async Task SaveLiveConfigAsync()
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                await DeviceContext.Device.Controllers.Get<ISystemController>().SaveLiveConfig();
            });
        }

        public override async Task SaveResourcesAsync()
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                await DeviceContext.Device.Controllers.Get<IResourcesController>().Save();
            });
        }

        public override async Task SaveFrontPanelAsync()
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                // If Get yields null for IFrontPanelController, the ?. gives null and ??
                // substitutes an already completed Task<bool>. The save is then skipped without an
                // exception.
                await (DeviceContext.Device.Controllers.Get<IFrontPanelController>()?.Save() ?? Task.FromResult(true) );
            });

        }

        public override async Task RestoreAllAsync()
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                await DeviceContext.Device.Controllers.Get<ISystemController>()?.RestoreAllAsync();
            });
        }

        /// <summary>
        /// Each flag clears one category independently, in the fixed order settings, presets,
        /// playlists, IP streams, images, EDIDs. Clearing EDIDs also calls UpdateEdidsAsync on this
        /// state, which runs its own wrapped controller call nested inside this one.
        /// </summary>
        public override async Task FactoryResetAsync(bool shouldClearSettings, bool shouldClearPresets,
            bool shouldClearPlaylists, bool shouldClearIPStreams, bool shouldClearImages, bool shouldClearEDIDs)
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                if (shouldClearSettings)
                    await DeviceContext.Device.Controllers.Get<ISystemController>().ClearSettingsAsync();

                if (shouldClearPresets)
                    await DeviceContext.Device.Controllers.Get<IStoryboardController>().RemovePresetFiles();

                if (shouldClearPlaylists)
                    await DeviceContext.Device.Controllers.Get<IPlaylistController>().ClearSavedAsync();

                if (shouldClearIPStreams)
                    await DeviceContext.Device.Controllers.Get<IIPStreamsController>().ClearSavedAsync();

                if (shouldClearImages)
                    await DeviceContext.Device.Controllers.Get<IResourcesController>().RemoveAllUserImages();

                if (shouldClearEDIDs)
                {
                    await DeviceContext.Device.Controllers.Get<IEdidController>().RemoveAllUserEdids();
                    await UpdateEdidsAsync();
                }

                // Only the first four flags decide whether the unit restarts; images and EDIDs can
                // be cleared without a restart. The | operator on bools gives the same result as
                // || but without short-circuiting. For example, shouldClearImages alone gives
                // false: no restart, no state change, and the first message. shouldClearPlaylists
                // alone gives true.
                var settingsOrPresetsCleared = shouldClearSettings | shouldClearPresets | shouldClearPlaylists | shouldClearIPStreams;
                var message = "The selected user data on your device has been cleared.\n" +
                              "The device does not need to restart to apply these changes.";

                if (settingsOrPresetsCleared)
                {
                    message = "Your device has been Factory Reset and you will need to do one of following:\n\n" +
                              "    • Connect to your device\n" +
                              "    • Load a configuration from a file\n" +
                              "    • Create an offline configuration";

                  // The restart is requested before the state change, while this state is still
                  // current. The disconnect is recorded with FactoryResetReason, and the new state
                  // is asked not to notify; the dialog below carries the message instead.
                  await DeviceContext.Device.Controllers.Get<ISystemController>().RestartUnit();
                  await DeviceContext.ChangeStateAsync(new DeviceDisconnectedWithReasonState(this, new FactoryResetReason(), false));
                }

                // Shown in both branches, after any state change, and detached with Forget. The
                // method therefore returns without waiting for the user to dismiss it.
                Mvx.IoCProvider.Resolve<IInteractionService>().ShowContentDialogAsync("Factory Reset", message,
                    MessageDialogOptions.Affirmative,
                    new DialogSettings { AffirmativeButtonText = "Dismiss" }).Forget();


            });
        }

        /// <summary>
        /// Computed on every read from the configuration's system settings, and false when
        /// SystemSettings is null. The setter is empty, so any assignment to this property has no
        /// effect on what it returns.
        /// </summary>
        public override bool CanToggleStandbyAsync
        {
            get => DeviceContext.Device.Configuration.SystemSettings?.SupportsStandby ?? false;
            protected set {}
        }

        /// <summary>
        /// Does not consult CanToggleStandbyAsync itself; it calls the system controller whenever
        /// it is invoked.
        /// </summary>
        public override async Task EnterStandbyAsync()
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                await DeviceContext.Device.Controllers.Get<ISystemController>().EnterStandbyAsync();
            });
        }

        public override async Task RestartUnitAsync()
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                await DeviceContext.Device.Controllers.Get<ISystemController>().RestartUnit();
            });
        }

        public override async Task RebootModuleAsync(Card card)
        {

            await DisconnectionOnExeceptionsAsync(async () =>
            {
                await DeviceContext.Device.Controllers.Get<ISlotController>().RebootModule(card);
            });

        }

        public override async Task ApplyNetworkSettingsAsync()
        {
            await DeviceContext.ChangeStateAsync(new DeviceApplyNetworkSettingsState(this));
        }

        public override async Task ApplyCertificateSettingsAsync()
        {
            await DeviceContext.ChangeStateAsync(new DeviceApplyCertificateSettingsState(this));
        }

        public override async Task ApplySystemSettingsAsync()
        {
            await DeviceContext.ChangeStateAsync(new DeviceApplySettingsRebootState(this));
        }

        /// <summary>
        /// A command whose trimmed text starts with * is poked as an event rather than sent to the
        /// console. TrimStart removes every leading asterisk: **refresh goes to PokeEvent as
        /// refresh, while status goes unchanged to IConsoleController.SendCommand.
        /// </summary>
        public override async Task SendConsoleCommandAsync(string command)
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                if (command.Trim().StartsWith("*"))
                    await DeviceContext.Device.PokeEvent(command.TrimStart('*'));
                else
                    await DeviceContext.Device.Controllers.Get<IConsoleController>().SendCommand(command);

            });
        }

        /// <summary>
        /// The transition happens first, so the context is already disconnected with
        /// RestartDetectedReason before the notification choice is made. With NotifyOfRestarts
        /// false, only a debug line is published on the messenger and no dialog appears. Otherwise
        /// a dialog is started and detached with Forget.
        /// </summary>
        public override async Task RestartDetectedAsync()
        {
            await DeviceContext.ChangeStateAsync(new DeviceDisconnectedWithReasonState(this, new RestartDetectedReason(), false));
            if (DeviceContext.NotifyOfRestarts == false)
            {
                Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(
                    new MessageProcessorConsoleMessage(this, $"== DEBUG: Restart detected"));
                return;
            }

            Mvx.IoCProvider.Resolve<IInteractionService>().ShowContentDialogAsync("Restart detected",
                "You have been disconnected because the device has restarted.\n\n" +
                "Your current configuration is still loaded and you can\n" +
                "reconnect from the Home page or continue working offline.",
                MessageDialogOptions.Affirmative,
                new DialogSettings { AffirmativeButtonText = "Dismiss" }).Forget();
        }

        /// <summary>
        /// Uses its own handling instead of the wrapper, so it can retry storage failures and still
        /// return a list. The counter starts at 3 and the loop runs while it is at least 0, giving
        /// up to four attempts. A StorageOperationFailedException while retry is 3, 2 or 1 just
        /// decrements and tries again; on the fourth attempt it is rethrown into the outer catches.
        /// A successful call breaks out at once.
        /// </summary>
        public override async Task<IList<string>> ListDirectoriesAsync(Media4KInputCard media4KInputCard, string providerPath, string path, int filter, int offset, int pageSize, System.Threading.CancellationToken ct)
        {
            try
            {
                // result is initialised so it has a value before the first attempt. Only a
                // successful controller call overwrites it.
                IList<string> result = new List<string>();

                int retry = 3;
                while (retry >= 0)
                {
                    try
                    {
                        result = await DeviceContext.Device.Controllers.Get<IMediaStorageController>()
                        .ListDirectoriesAsync(media4KInputCard, providerPath, path, filter, offset, pageSize, ct);
                        break;

                    }
                    catch (StorageOperationFailedException)
                    {
                        if (retry == 0)
                            throw;
                    }
                    retry--;
                }

                return result;
            }
            catch (TimeoutException e)
            {
                await DeviceContext.ChangeStateAsync(new DeviceDisconnectedWithReasonState(this, new TimeoutReason(e), true));
            }
            catch (OperationNotPossibleInStandbyException e)
            {
                await DeviceContext.ChangeStateAsync(new DeviceDisconnectedWithReasonState(this, new StandbyReason(e), false));
            }
            catch (Exception e) when (e is not OperationCanceledException)
            {
                // A rethrown storage failure that is neither a timeout nor a standby exception
                // lands here, so four failed attempts end in a disconnected state with
                // GeneralReason. OperationCanceledException is excluded by the filter, so a
                // cancellation through ct reaches the caller as an exception.
                await DeviceContext.ChangeStateAsync(new DeviceDisconnectedWithReasonState(this, new GeneralReason(e), true));
            }

            // Reached only after one of the catch blocks has changed state. The caller then gets
            // an empty list rather than an exception.
            return new List<string>();
        }

        /// <summary>
        /// items starts as an empty list and is replaced only if the controller call assigns it.
        /// When no result is obtained, the caller receives an empty list rather than null.
        /// </summary>
        public override async Task<IList<IActiveQueueItem>> ActiveQueueGetItemsAsync(Media4KInputConnector connector)
        {
            var items = new List<IActiveQueueItem>();
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                items = await DeviceContext.Device.Controllers.Get<IPlayQueueController>().GetItemsAsync(connector);
            });

            return items;
        }
        /// <summary>
        /// The remaining play queue methods each pass the connector, plus any item or indices, to
        /// one IPlayQueueController call inside the wrapper. Indices are not range-checked here.
        /// </summary>
        public override async Task ActiveQueuePlayAsync(Media4KInputConnector connector)
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                await DeviceContext.Device.Controllers.Get<IPlayQueueController>().PlayAsync(connector);
            });
        }
        public override async Task ActiveQueueStopAsync(Media4KInputConnector connector)
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                await DeviceContext.Device.Controllers.Get<IPlayQueueController>().StopAsync(connector);
            });
        }
        public override async Task ActiveQueuePauseAsync(Media4KInputConnector connector)
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                await DeviceContext.Device.Controllers.Get<IPlayQueueController>().PauseAsync(connector);
            });
        }

        public override async Task ActiveQueueNextAsync(Media4KInputConnector connector)
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                await DeviceContext.Device.Controllers.Get<IPlayQueueController>().NextAsync(connector);
            });
        }

        public override async Task ActiveQueuePreviousAsync(Media4KInputConnector connector)
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                await DeviceContext.Device.Controllers.Get<IPlayQueueController>().PreviousAsync(connector);
            });
        }

        public override async Task ActiveQueueAddItemAsync(Media4KInputConnector connector, IActiveQueueItem item, int insertIndex)
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                await DeviceContext.Device.Controllers.Get<IPlayQueueController>().AddItemAsync(connector, item, insertIndex);
            });
        }

        public override async Task ActiveQueueMoveItemAsync(Media4KInputConnector connector, int fromIndex, int toIndex)
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                await DeviceContext.Device.Controllers.Get<IPlayQueueController>().MoveItemAsync(connector, fromIndex, toIndex);
            });
        }

        public override async Task ActiveQueueRemoveItemAtAsync(Media4KInputConnector connector, int removeIndex)
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                await DeviceContext.Device.Controllers.Get<IPlayQueueController>().RemoveItemAtAsync(connector, removeIndex);
            });
        }

        public override async Task ActiveQueueEditItemAsync(Media4KInputConnector connector, IActiveQueueItem item)
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                await DeviceContext.Device.Controllers.Get<IPlayQueueController>().EditItemAsync(connector, item);
            });
        }

        public override async Task ActiveQueueClearAsync(Media4KInputConnector connector)
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                await DeviceContext.Device.Controllers.Get<IPlayQueueController>().ClearAsync(connector);
            });
        }

        public override async Task ActiveQueueUpdatePropertiesAsync(Media4KInputConnector connector)
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                await DeviceContext.Device.Controllers.Get<IPlayQueueController>().UpdatePropertiesAsync(connector);
            });
        }

        /// <summary>
        /// Order matters here. The settings are pushed, then the card's Ethernet is restarted, and
        /// only in DHCP mode does the method wait for an address. The
        /// AVIPNetworkSettingsChangedMessage is published in every path that reaches the end of the
        /// lambda, including after a timeout dialog, because that TimeoutException is caught here.
        /// </summary>
        public override async Task PushAvipCardNetworkSettingsAsync(Media4KInputCard card)
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                await DeviceContext.Device.PushAvipCardNetworkSettingsAsync(card);

                await DeviceContext.Device.Controllers.Get<IMedia4KInputCardController>().RestartEthernetAsync(card);

                if (card.AvipEthernetSettings.Mode == AvipNetworkMode.DHCP)
                {
                    // The using declaration keeps the progress view model alive until the end of
                    // the DHCP block, that is, through the wait and through any failure dialog.
                    using var progress = ObjectCreator.CreateAndStart<ProgressDialogViewModel>();
                    progress.Title = $"Updating Network Settings [{card.FullName}]";
                    progress.Message = $"Please wait...\n\nWhile the network settings update on your device.";

                    var progressService = Mvx.IoCProvider.Resolve<IInteractionService>();
                    progressService.ShowProgressDialog(progress);

                    //this device will need to pull the network settings to get the new IP Address
                    var cts = new System.Threading.CancellationTokenSource();
                    try
                    {
                        // Polls under a 20000 ms (20 s) limit applied by TimeoutAsync. Cancelling
                        // cts in the finally block is what ends
                        // WaitForNetworkDHCPSettingsToUpdate's loop, whose condition checks that
                        // token; without the cancel, that loop could keep pulling settings after
                        // the wait has been abandoned.
                        await WaitForNetworkDHCPSettingsToUpdate(card, cts.Token)
                        .TimeoutAsync(20000, cts.Token, "Unable to get a valid DHCP Address.");
                    }
                    catch (TimeoutException ex)
                    {
                        await progressService.ShowContentDialogAsync($"Updating Network Settings [{card.FullName}] Failed ",
                        $"{ex.Message}\n\nPlease check you have a valid DHCP Server on the network and try again.",
                        MessageDialogOptions.Affirmative, new DialogSettings { AffirmativeButtonText = "Dismiss" });
                    }
                    finally
                    {
                        cts?.Cancel();
                    }
                }

                Mvx.IoCProvider.Resolve<IMvxMessenger>()?.Publish(new AVIPNetworkSettingsChangedMessage(this, card));

            });


        }

        /// <summary>
        /// Pushes the card settings, then waits up to 120000 ms (2 minutes) for the module to
        /// report ready. A timeout shows a dialog but does not end the session. The
        /// AVIPOperatingModeChangedMessage is published afterwards in both the success and timeout
        /// cases.
        /// </summary>
        public override async Task PushAvipCardSettingsAsync(Media4KInputCard card)
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                await DeviceContext.Device.PushAvipCardSettingsAsync(card);

                //It'll have a status of Initialising while waiting for modules to restart with new operating mode
                var cts = new System.Threading.CancellationTokenSource();
                try
                {
                    await WaitForOperationModeToChange(card, cts.Token)
                    .TimeoutAsync(120000, cts.Token, "Module unable to reboot.");
                }
                catch (TimeoutException ex)
                {
                    await Mvx.IoCProvider.Resolve<IInteractionService>().ShowContentDialogAsync(
                    $"Updating operating mode [{card.FullName}] Failed ", $"{ex.Message}\n\nYou may need to reboot the device and try again.",
                    MessageDialogOptions.Affirmative, new DialogSettings { AffirmativeButtonText = "Dismiss" });
                }
                finally
                {
                    cts?.Cancel();
                }
                Mvx.IoCProvider.Resolve<IMvxMessenger>()?.Publish(new AVIPOperatingModeChangedMessage(this, card));
            });
        }

        /// <summary>
        /// Sleeps 2 s before each readiness check, so even a module that is already ready costs one
        /// 2 s delay; under the 120 s limit that is about 60 checks. Task.Delay is not given ct, so
        /// after cancellation the loop ends at the next condition check, up to 2 s later.
        /// </summary>
        private async Task WaitForOperationModeToChange(Media4KInputCard card, System.Threading.CancellationToken ct)
        {
            while (ct.IsCancellationRequested == false)
            {
                await Task.Delay(TimeSpan.FromSeconds(2));

                if(card.IsModuleReady)
                    break;
            }
        }

        private async Task WaitForNetworkDHCPSettingsToUpdate(Media4KInputCard card, System.Threading.CancellationToken ct)
        {
            while (ct.IsCancellationRequested == false)
            {
                await DeviceContext.Device.PullAvipCardSettingsAsync(card);
                if (card.AvipEthernetSettings.AvipDhcpSettings.IPAddress != "0.0.0.0")
                    break;

                await Task.Delay(TimeSpan.FromSeconds(1));
            }
        }

        public override async Task PullAvipCardInternalStorageSettingsAsync(Media4KInputCard card)
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                await DeviceContext.Device.PullAvipCardInternalStorageSettingsAsync(card);
            });
        }

        public override async Task PullAvipCardSettingsAsync(Media4KInputCard card)
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                await DeviceContext.Device.PullAvipCardSettingsAsync(card);
            });
        }

        public override async Task UpdateResourcesIPStreamsAsync()
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                await DeviceContext.Device.Controllers.Get<IIPStreamsController>().PutAsync(true);
            });
        }

        public override async Task UpdateResourcesPlaylistsAsync()
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                await DeviceContext.Device.Controllers.Get<IPlaylistController>().PutAsync(true);
            });
        }

        /// <summary>
        /// Uses the same empty-list default as ActiveQueueGetItemsAsync, so the caller gets an
        /// empty list when the controller call does not assign a result.
        /// </summary>
        public override async Task<IList<IActiveQueueItem>> PlaylistGetItemsAsync(Playlist playlist)
        {
            var items = new List<IActiveQueueItem>();
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                items = await DeviceContext.Device.Controllers.Get<IPlaylistController>().GetItemsAsync(playlist);
            });

            return items;
        }

        /// <summary>
        /// The playlist edit methods below each pass the playlist and their indices or item
        /// straight to one IPlaylistController call inside the wrapper, with no index checks here.
        /// </summary>
        public override async Task PlaylistRemoveItemAtAsync(Playlist playlist, int removeIndex)
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                await DeviceContext.Device.Controllers.Get<IPlaylistController>().RemoveItemAtAsync(playlist, removeIndex);
            });
        }
        public override async Task PlaylistInsertItemAtAsync(Playlist playlist, IActiveQueueItem item, int insertIndex)
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                await DeviceContext.Device.Controllers.Get<IPlaylistController>().InsertItemAtAsync(playlist, item, insertIndex);
            });
        }

        public override async Task PlaylistMoveItemAsync(Playlist playlist, int fromIndex, int toIndex)
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                await DeviceContext.Device.Controllers.Get<IPlaylistController>().MoveItemAsync(playlist, fromIndex, toIndex);
            });
        }

        public override async Task PlaylistEditItemAsync(Playlist playlist, IActiveQueueItem item)
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                await DeviceContext.Device.Controllers.Get<IPlaylistController>().EditItemAsync(playlist, item);
            });
        }

        public override async Task PlaylistClearItemsAsync(Playlist playlist)
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                await DeviceContext.Device.Controllers.Get<IPlaylistController>().ClearItemsAsync(playlist);
            });
        }

        /// <summary>
        /// Two independent confirmations can stop the load. On channel 2, the playlist's resolution
        /// is first checked against the resolutions the channel supports. Then, whenever the
        /// channel's active queue is not Idle, the user must confirm replacing it, with wording
        /// chosen by startPlayback. startPlayback is not passed to LoadPlaylistAsync; it only
        /// selects that wording and travels in PlaylistLoadStartedMessage.
        /// </summary>
        public override async Task PlaylistLoadAsync(Playlist playlist, Media4KInputConnector channel, bool startPlayback = false)
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                if (channel.Number == 2)
                {
                    if (!channel.Resolutions.Contains(playlist.Resolution))
                    {
                        var channel2LoadResult = await Mvx.IoCProvider.Resolve<IInteractionService>().ShowContentDialogAsync(
                            LocalStrings.Playlist_LoadPlaylistChannel2_Warning_Header,
                            String.Format(LocalStrings.Playlist_LoadPlaylistChannel2_Warning, playlist.Name, playlist.Resolution),
                            MessageDialogOptions.AffirmativeAndNegative,
                            new DialogSettings { AffirmativeButtonText = "Yes, load playlist", NegativeButtonText = "No" });

                        // Returning here leaves only the lambda, so the method completes normally
                        // with nothing sent to the device.
                        if (channel2LoadResult == MessageDialogButtons.Negative)
                            return;
                    }
                }

                var loadPlaylist = true;
                if (channel.ActiveQueue.Status != PlayerStatus.Idle)
                {
                    var warningTitle = startPlayback ? LocalStrings.Playlist_LoadAndPlayPlaylist_Warning_Header : LocalStrings.Playlist_LoadPlaylist_Warning_Header;
                    var warningMessage = startPlayback ? LocalStrings.Playlist_LoadAndPlayPlaylist_Warning : LocalStrings.Playlist_LoadPlaylist_Warning;

                    var result = await Mvx.IoCProvider.Resolve<IInteractionService>().ShowContentDialogAsync(
                        String.Format(warningTitle, channel.FullName), warningMessage,
                        MessageDialogOptions.AffirmativeAndNegative,
                        new DialogSettings { AffirmativeButtonText = "Yes, load playlist", NegativeButtonText = "No" });

                    if (result == MessageDialogButtons.Negative)
                        loadPlaylist = false;
                }

                if (loadPlaylist == true)
                {
                    await DeviceContext.Device.Controllers.Get<IPlayQueueController>().LoadPlaylistAsync(playlist, channel);

                    // Published only after LoadPlaylistAsync completes, and only when a load
                    // actually happened.
                    Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new PlaylistLoadStartedMessage(this, startPlayback));
                }

            });
        }

        public override async Task PlaylistRemoveAsync(Playlist playlist)
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                await DeviceContext.Device.Controllers.Get<IPlaylistController>().RemoveAsync(playlist);
            });
        }

        /// <summary>
        /// Clears the saved playlists on the device. FactoryResetAsync reaches the same controller
        /// method when shouldClearPlaylists is set, as ClearSavedIPStreamsAsync below does for IP
        /// streams.
        /// </summary>
        public override async Task ClearSavedPlaylistsAsync()
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                await DeviceContext.Device.Controllers.Get<IPlaylistController>().ClearSavedAsync();
            });
        }

        public override async Task PlaylistSaveAsync(Playlist playlist)
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                await DeviceContext.Device.Controllers.Get<IPlaylistController>().SaveAsync(playlist);
            });
        }

        public override async Task ClearSavedIPStreamsAsync()
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                await DeviceContext.Device.Controllers.Get<IIPStreamsController>().ClearSavedAsync();
            });
        }

        /// <summary>
        /// The meeting-control methods forward their preset number or presenter letters unchanged
        /// to IMeetingControlController. No range or letter check happens here.
        /// </summary>
        public override async Task MWPMLobbyAsync()
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                await DeviceContext.Device.Controllers.Get<IMeetingControlController>().LobbyAsync();
            });
        }

        public override async Task MWPMPresetAsync(int preset)
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                await DeviceContext.Device.Controllers.Get<IMeetingControlController>().PresetAsync(preset);
            });
        }

        public override async Task MWPMPresentThumbnailsAsync(string presenterLetter)
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                await DeviceContext.Device.Controllers.Get<IMeetingControlController>().PresentThumbnailsAsync(presenterLetter);
            });
        }

        public override async Task MWPMPresentFullscreenAsync(string presenterLetter)
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                await DeviceContext.Device.Controllers.Get<IMeetingControlController>().PresentFullscreenAsync(presenterLetter);
            });
        }

        public override async Task MWPMCustomizePresetAsync(int preset, string[] presenterLetters)
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                await DeviceContext.Device.Controllers.Get<IMeetingControlController>().CustomizePresetAsync(preset, presenterLetters);
            });
        }

        /// <summary>
        /// The preset is defined again on the unit from the configuration, with the sources it
        /// was saved with.
        /// </summary>
        public override async Task MWPMPresetRestoreDefaultSourcesAsync(Storyboard storyboard)
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                // ForceFullSyncRequired is held only around the put and disposed right after it.
                // There is no snapshot upload, unlike PutStoryboardAsync.
                using (new ForceFullSyncRequired(DeviceContext.Device))
                {
                    await DeviceContext.Device.Controllers.Get<IStoryboardController>().PutAsync(storyboard, true);
                }
            });
        }

        public override async Task ExchangedRegions(Region currentRegion, Region newRegion)
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                await DeviceContext.Device.Controllers.Get<IRegionController>().ExchangedRegions(currentRegion, newRegion);
            });
        }

        public override async Task SubscribeToEventCategoryAsync(string categoryID)
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                await DeviceContext.Device.EventManager.SubscribeAsync(categoryID);
            });
        }

        public override async Task UnsubscribeToEventCategoryAsync(string categoryID)
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                await DeviceContext.Device.EventManager.UnsubscribeAsync(categoryID);
            });
        }

        /// <summary>
        /// The put is awaited before Save is called, so the save runs only after the front panel
        /// settings have been sent.
        /// </summary>
        public override async Task SaveFrontPanelSettingsAsync()
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                await DeviceContext.Device.Controllers.Get<IFrontPanelController>().PutAsync(true);
                await DeviceContext.Device.Controllers.Get<IFrontPanelController>().Save();
            });
        }

        /// <summary>
        /// The button mapping is part of the front panel, so it is saved the same way.
        /// </summary>
        public override Task SaveFrontPanelButtonMappingAsync()
        {
            // Returns the task from SaveFrontPanelSettingsAsync directly. Its completion and any
            // exception surface to the caller unchanged.
            return SaveFrontPanelSettingsAsync();
        }

        /// <summary>
        /// Same put-then-save sequence as SaveFrontPanelSettingsAsync, but through
        /// IVWP2FrontPanelController.
        /// </summary>
        public override async Task SaveVWP2FrontPanelSettingsAsync()
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                await DeviceContext.Device.Controllers.Get<IVWP2FrontPanelController>().PutAsync(true);
                await DeviceContext.Device.Controllers.Get<IVWP2FrontPanelController>().Save();
            });
        }

        /// <summary>
        /// The Avip file operations below share one catch chain. A timeout or general error moves
        /// to a disconnected state with notification, and standby does so without one.
        /// StorageOperationFailedException is excluded by the filter and propagates to the caller
        /// with the state unchanged. Unlike ListDirectoriesAsync, OperationCanceledException is not
        /// excluded here and also ends the session.
        /// </summary>
        public override async Task AvipDeleteItemAsync(Media4KInputCard card, string providerPath, string itemPath)
        {
            try
            {
                await DeviceContext.Device.Controllers.Get<IMediaStorageController>().DeleteItem(card, providerPath,itemPath);
            }
            catch (TimeoutException e)
            {
                await DeviceContext.ChangeStateAsync(new DeviceDisconnectedWithReasonState(this, new TimeoutReason(e), true));
            }
            catch (OperationNotPossibleInStandbyException e)
            {
                await DeviceContext.ChangeStateAsync(new DeviceDisconnectedWithReasonState(this, new StandbyReason(e), false));
            }
            catch (Exception e) when (e is not StorageOperationFailedException)
            {
                await DeviceContext.ChangeStateAsync(new DeviceDisconnectedWithReasonState(this, new GeneralReason(e), true));
            }
        }

        public override async Task AvipCreateDirectoryAsync(Media4KInputCard card, string providerPath, string folderPath)
        {
            try
            {
                await DeviceContext.Device.Controllers.Get<IMediaStorageController>().CreateDirectory(card,providerPath, folderPath);
            }
            catch (TimeoutException e)
            {
                await DeviceContext.ChangeStateAsync(new DeviceDisconnectedWithReasonState(this, new TimeoutReason(e), true));
            }
            catch (OperationNotPossibleInStandbyException e)
            {
                await DeviceContext.ChangeStateAsync(new DeviceDisconnectedWithReasonState(this, new StandbyReason(e), false));
            }
            catch (Exception e) when (e is not StorageOperationFailedException)
            {
                await DeviceContext.ChangeStateAsync(new DeviceDisconnectedWithReasonState(this, new GeneralReason(e), true));
            }
        }

        public override async Task AvipRenameItemAsync(Media4KInputCard card, string providerPath, string path, string sourceName, string destinationName)
        {
            try
            {
                await DeviceContext.Device.Controllers.Get<IMediaStorageController>().RenameItem(card, providerPath, path, sourceName, destinationName);
            }
            catch (TimeoutException e)
            {
                await DeviceContext.ChangeStateAsync(new DeviceDisconnectedWithReasonState(this, new TimeoutReason(e), true));
            }
            catch (OperationNotPossibleInStandbyException e)
            {
                await DeviceContext.ChangeStateAsync(new DeviceDisconnectedWithReasonState(this, new StandbyReason(e), false));
            }
            catch (Exception e) when (e is not StorageOperationFailedException)
            {
                await DeviceContext.ChangeStateAsync(new DeviceDisconnectedWithReasonState(this, new GeneralReason(e), true));
            }
        }

        public override async Task AvipMoveItemAsync(Media4KInputCard card, string providerPath, string source, string destination)
        {
            try
            {
                await DeviceContext.Device.Controllers.Get<IMediaStorageController>().MoveItem(card, providerPath, source, destination);
            }
            catch (TimeoutException e)
            {
                await DeviceContext.ChangeStateAsync(new DeviceDisconnectedWithReasonState(this, new TimeoutReason(e), true));
            }
            catch (OperationNotPossibleInStandbyException e)
            {
                await DeviceContext.ChangeStateAsync(new DeviceDisconnectedWithReasonState(this, new StandbyReason(e), false));
            }
            catch (Exception e) when (e is not StorageOperationFailedException)
            {
                await DeviceContext.ChangeStateAsync(new DeviceDisconnectedWithReasonState(this, new GeneralReason(e), true));
            }
        }

        public override async Task AvipCopyItemAsync(Media4KInputCard card, string providerPath, string source, string destination)
        {
            try
            {
                await DeviceContext.Device.Controllers.Get<IMediaStorageController>().CopyItem(card, providerPath, source, destination);
            }
            catch (TimeoutException e)
            {
                await DeviceContext.ChangeStateAsync(new DeviceDisconnectedWithReasonState(this, new TimeoutReason(e), true));
            }
            catch (OperationNotPossibleInStandbyException e)
            {
                await DeviceContext.ChangeStateAsync(new DeviceDisconnectedWithReasonState(this, new StandbyReason(e), false));
            }
            catch (Exception e) when (e is not StorageOperationFailedException)
            {
                await DeviceContext.ChangeStateAsync(new DeviceDisconnectedWithReasonState(this, new GeneralReason(e), true));
            }
        }

        public override async Task UpdateModuleOperationAsync(Card card)
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                await DeviceContext.Device.Controllers.Get<IMedia4KInputCardController>().UpdateModuleOperationAsync(card);
            });
        }

        public override async Task UpdateModuleOperatingModeAsync(Media4KInputCard card)
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                await DeviceContext.Device.Controllers.Get<IMedia4KInputCardController>().UpdateModuleOperatingModeAsync(card);
            });
        }

        /// <summary>
        /// Passes true as the third argument to Device.PutObject and two extra true arguments to
        /// the wrapper; this is the only wrapper call in the class that supplies them.
        /// </summary>
        public override async Task PutObject(DeviceModel item, bool autoAccept)
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                await DeviceContext.Device.PutObject(item, autoAccept, true);
            }, true, true);
        }

        /// <summary>
        /// The certificate and TFTP methods each make a single IUserCertificateController call
        /// inside the wrapper.
        /// </summary>
        public override async Task UpdateUserCertificateAsync()
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                await DeviceContext.Device.Controllers.Get<IUserCertificateController>().UpdateUserCertificateAsync();
            });
        }

        public override async Task RemoveUserCertificateAsync()
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                await DeviceContext.Device.Controllers.Get<IUserCertificateController>().RemoveUserCertificateAsync();
            });
        }



        /// <summary>
        /// result starts empty and is returned unchanged if the controller call does not assign it.
        /// </summary>
        public override async Task<string> GetEncrpytionKeyAsync()
        {
            var result = "";
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                result = await DeviceContext.Device.Controllers.Get<IUserCertificateController>().GetEncrpytionKey();
            });

            return result;
        }

        public override async Task StartTftpServiceAsync()
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                await DeviceContext.Device.Controllers.Get<IUserCertificateController>().StartTftpServiceAsync();
            });
        }

        public override async Task StopTftpServiceAsync()
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                await DeviceContext.Device.Controllers.Get<IUserCertificateController>().StopTftpServiceAsync();
            });
        }

        public override async Task RemoveEdidAsync(Edid edid)
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                await DeviceContext.Device.Controllers.Get<IEdidController>().RemoveAsync(edid);
            });
        }

        /// <summary>
        /// Also called from FactoryResetAsync after user EDIDs are removed. In that case this
        /// wrapped call runs nested inside that method's wrapper.
        /// </summary>
        public override async Task UpdateEdidsAsync()
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                await DeviceContext.Device.Controllers.Get<IEdidController>().UpdateEdidsAsync();
            });
        }

        /// <summary>
        /// Each exception type has its own outcome. A timeout or general error changes to a
        /// disconnected state and is swallowed. EdidInstallException passes through with no state
        /// change. Standby changes state without notification and then rethrows, so the caller sees
        /// that exception too.
        /// </summary>
        public override async Task InstallEdidAsync(string edidFileName)
        {
            try
            {
                await DeviceContext.Device.Controllers.Get<IEdidController>().InstallEdidAsync(edidFileName);
            }
            catch (TimeoutException e)
            {
                await DeviceContext.ChangeStateAsync(
                    new DeviceDisconnectedWithReasonState(this, new TimeoutReason(e), true));
            }
            catch (EdidInstallException)
            {
                //Need to rethrow or user won't get correct dialog
                throw;
            }
            catch (OperationNotPossibleInStandbyException e)
            {
                await DeviceContext.ChangeStateAsync(
                    new DeviceDisconnectedWithReasonState(this, new StandbyReason(e), false));
                throw;
            }
            catch (Exception e)
            {
                await DeviceContext.ChangeStateAsync(new DeviceDisconnectedWithReasonState(this, new GeneralReason(e),
                    true));
            }
        }

        /// <summary>
        /// The polling methods contain no await, so they run synchronously and return a completed
        /// task. The ?. skips the call whenever Get yields null for the requested controller.
        /// </summary>
        public override async Task StartPollingSystemAsync()
        {
            DeviceContext.Device.Controllers.Get<IMonitoringSystemController>()?.Start();
        }

        public override async Task StopPollingSystemAsync()
        {
            DeviceContext.Device.Controllers.Get<IMonitoringSystemController>()?.Stop();
        }

        public override async Task StartPollingSlotsAsync()
        {
            DeviceContext.Device.Controllers.Get<IMonitoringSlotController>()?.Start();
        }

        public override async Task StopPollingSlotsAsync()
        {
            DeviceContext.Device.Controllers.Get<IMonitoringSlotController>()?.Stop();
        }
        public override async Task StartPollingSourceLinkDebugAsync(InputCard card)
        {
            DeviceContext.Device.Controllers.Get<ISourceLinkDebugController>()?.StartDebug(card);
        }

        public override async Task StopPollingSourceLinkDebugAsync()
        {
            DeviceContext.Device.Controllers.Get<ISourceLinkDebugController>()?.StopDebug();
        }

        /// <summary>
        /// The sync group methods each forward the card, the group name and any item or indices to
        /// one ISyncGroupController call inside the wrapper.
        /// </summary>
        public override async Task SyncGroupCreateAsync(Card card, string syncGroupName)
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                await DeviceContext.Device.Controllers.Get<ISyncGroupController>().CreateSyncGroupAsync(card, syncGroupName);
            });
        }

        /// <summary>
        /// Uses the same empty-list default as the other item getters, so a missing result reaches
        /// the caller as an empty list.
        /// </summary>
        public override async Task<List<IActiveQueueItem>> SyncGroupGetItemsAsync(Card card, string syncGroupName)
        {
            var items = new List<IActiveQueueItem>();
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                items = await DeviceContext.Device.Controllers.Get<ISyncGroupController>().ListItemsAsync(card, syncGroupName);
            });

            return items;
        }

        public override async Task SyncGroupReplaceItemAtAsync(Card card, string syncGroupName, IActiveQueueItem item, int insertIndex)
        {
           await DisconnectionOnExeceptionsAsync(async () =>
            {
                await DeviceContext.Device.Controllers.Get<ISyncGroupController>().ReplaceItemAtAsync(card, syncGroupName, item, insertIndex);
            });
        }

        public override async Task SyncGroupRemoveItemAtAsync(Card card, string syncGroupName, int indexToRemove)
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                await DeviceContext.Device.Controllers.Get<ISyncGroupController>().RemoveSyncGroupItemAtAsync(card, syncGroupName, indexToRemove);
            });
        }

        public override async Task SyncGroupSwapItemsAsync(Card card, string syncGroupName, int firstItem, int secondItem)
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                await DeviceContext.Device.Controllers.Get<ISyncGroupController>().SwapSyncGroupItemsAsync(card, syncGroupName, firstItem, secondItem);
            });
        }
    }
}
