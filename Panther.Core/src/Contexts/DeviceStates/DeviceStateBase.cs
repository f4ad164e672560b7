/*
 * Defines the base for a device context's state objects. Each state exposes the same set of device
 * operations. Most of them here are overridable no-ops or return empty or fixed results, so a
 * concrete state only overrides what it supports and sets the matching Can* flags for callers to
 * check. The few real bodies send work to device controllers through
 * DisconnectionOnExeceptionsAsync, which turns any failure into a move of DeviceContext to
 * DeviceDisconnectedWithReasonState. Property-change messages are kept only for models belonging
 * to this device's current configuration. They are then passed to TrackPropertyAsync, which pushes
 * the value and, in ChangesOnly mode, records whether it still needs sending.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Panther.Core.Contexts.DeviceStates.Reasons;
using Panther.Core.Devices;
using Panther.Core.Devices.Controllers;
using Panther.Core.Devices.Events;
using Panther.Core.Devices.Scoping;
using Panther.Core.Extensions;
using Panther.Core.Messaging;
using Panther.Core.Model;
using Panther.Core.Model.Playlists;
using Panther.Core.MVVM;
using Panther.Core.Services;
using UnexpectedResponseException = Panther.Core.Messaging.UnexpectedResponseException;

namespace Panther.Core.Contexts.DeviceStates
{
    /// <summary>
    /// State-pattern base: DeviceContext holds the current instance and replaces it through
    /// ChangeStateAsync. A derived state changes behaviour by overriding the virtual operations and
    /// setting the protected Can* flags in its constructor.
    /// </summary>
    public abstract class DeviceStateBase : StateBase
    {
        #region Protected

        /// <summary>
        /// Helper function to capture and execute a streaming action with potential error handling and process disonnection
        /// </summary>
        /// <param name="action">The action to run and capture the results for</param>
        /// <param name="shouldNotify">should we send a message to the UI to indicate a connection error</param>
        /// <param name="rethrow">should we rethrow the exception after being handled</param>
        /// <returns></returns>
        protected async Task DisconnectionOnExeceptionsAsync(Func<Task> action, bool shouldNotify = true, bool rethrow = false)
        {
            // Every catch below moves the context to a disconnected state first. The exception is
            // rethrown afterwards only when rethrow is true; by default it is swallowed and the
            // caller sees a completed task.
            try
            {
                // The action runs inside this try, so exceptions thrown from any awaited
                // controller call within the lambda reach the handlers below.
                await action();
            }
            catch (OperationCanceledException)
            {
                // Do not demote operation cancellation to an unexpected error. This is expected.
                await DeviceContext.ChangeStateAsync(new DeviceDisconnectedWithReasonState(this, new UserActionReason()), "DisconnectionOnExeceptionsAsync");

                // If we want to handle the cancellation more broadly, we can rethrow it to allow callers to handle it.
                if (rethrow)
                    throw;
            }
            catch (TimeoutException ex)
            {
                // The catch order matters. The specific exception types must come before the
                // general Exception handler, or every failure would be reported with
                // GeneralReason. The cancellation handler above does not pass shouldNotify, so
                // that state's own default decides whether the UI is told.
                await DeviceContext.ChangeStateAsync(new DeviceDisconnectedWithReasonState(this, new TimeoutReason(ex), shouldNotify), "DisconnectionOnExeceptionsAsync");

                // The bare throw keeps the original stack trace for callers that asked for
                // rethrow.
                if (rethrow)
                    throw;
            }
            catch (OperationNotPossibleInStandbyException ex)
            {
                // As for behaviour, it should be the same as a regular Disconnect
                await DeviceContext.ChangeStateAsync(new DeviceDisconnectedWithReasonState(this, new StandbyReason(ex), false), "DisconnectionOnExeceptionsAsync");

                // The standby case always passes false for notification, whatever shouldNotify
                // says, so entering standby is treated quietly like a normal disconnect.
                if (rethrow)
                    throw;
            }
            catch (Exception ex)
            {
                // Any other failure is wrapped in GeneralReason. It honours shouldNotify, so a
                // caller passing false can suppress the connection-error message.
                await DeviceContext.ChangeStateAsync(new DeviceDisconnectedWithReasonState(this, new GeneralReason(ex), shouldNotify), "DisconnectionOnExeceptionsAsync");

                // With rethrow false the exception ends here after the state change. Callers that
                // need to know about the failure must pass true.
                if (rethrow)
                    throw;
            }
        }
        #endregion
        /// <summary>
        /// Stores the owning context, which every operation uses to reach the device, its
        /// controllers and its configuration, and to change state.
        /// </summary>
        public DeviceStateBase(DeviceContext deviceContext)
        {
            DeviceContext = deviceContext;
        }

        /// <summary>
        /// Get-only virtual with no backing value here, so it yields the enum's default unless a
        /// derived state overrides it.
        /// </summary>
        public virtual DeviceState DeviceState { get; }
        /// <summary>
        /// The setter is protected, so only derived states can point this state at a different
        /// context.
        /// </summary>
        public DeviceContext DeviceContext { get; protected set; }
        #region X_ON_OFF
        /// <summary>
        /// Connect and configuration load/new start enabled, while disconnect, login and logout
        /// start disabled. A derived state has to switch these on to suit its situation.
        /// </summary>
        public bool CanConnectAsync { get; protected set; } = true;
        public virtual Task ConnectAsync(string host, bool isSecureConnection = false)
        {
            return Task.CompletedTask;
        }

        public bool CanConfigurationLoadAsync { get; protected set; } = true;
        public bool CanConfigurationNewAsync { get; protected set; } = true;

        /// <summary>
        /// The internal setter lets code in this assembly outside the state hierarchy toggle it. It
        /// starts true.
        /// </summary>
        public bool IsImmediateModeAvailable { get; internal set; } = true;

        public bool CanDisconnectAsync { get; protected set; }

        public virtual Task DisconnectAsync(bool shouldNotify = true, bool shouldLogout = true)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Starts true and has an internal setter, so it does not follow CanConnectAsync or
        /// CanDisconnectAsync automatically.
        /// </summary>
        public bool IsConnected { get; internal set; } = true;
        public bool CanLoginAsync { get; protected set; }

        /// <summary>
        /// Base implementation does nothing. The flags passed in are only acted on by overriding
        /// states.
        /// </summary>
        public virtual Task LoginAsync(string username, string password, bool checkCompatibility = true, bool isFirmwareUpdate = false)
        {
            return Task.CompletedTask;
        }

        public bool CanLogoutAsync { get; protected set; }

        public virtual Task LogoutAsync()
        {
            return Task.CompletedTask;
        }

        public bool CanAutoLogoutAsync { get; protected set; }

        public virtual Task AutoLogoutAsync()
        {
            return Task.CompletedTask;
        }

        #endregion

        #region X_ACTION

        /// <summary>
        /// Unlike most action flags, metadata use starts enabled.
        /// </summary>
        public bool CanUseMetadata { get; protected set; } = true;
        public bool CanPullAsync { get; protected set; }
        public virtual Task PullAsync()
        {
            return Task.CompletedTask;
        }

        public bool CanViewUpdateProgressAsync { get; protected set; }
        /// <summary>
        /// The slot update goes through the disconnection wrapper with notification on. A
        /// controller failure therefore leaves the context disconnected and the exception is not
        /// rethrown to the caller.
        /// </summary>
        public virtual async Task UpdateSlotAsync(Slot slot)
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                await DeviceContext.Device.Controllers.Get<ISlotController>().UpdateAsync(slot);
            }, true);
        }
        /// <summary>
        /// Not wrapped, so a failure from the time controller propagates to the caller and does not
        /// change the state.
        /// </summary>
        public virtual Task UpdateTimeAsync()
        {
            return DeviceContext.Device.Controllers.Get<ITimeController>().UpdateAsync();
        }

        /// <summary>
        /// Like UpdateTimeAsync, exceptions reach the caller directly instead of triggering a
        /// disconnect.
        /// </summary>
        public virtual Task PullUserCertificateAsync()
        {
            return DeviceContext.Device.Controllers.Get<IUserCertificateController>().PullAsync();
        }

        public bool CanPushAsync { get; protected set; }
        public virtual Task PushAsync()
        {
            return Task.CompletedTask;
        }

        public virtual Task PushNoProgressAsync()
        {
            return Task.CompletedTask;
        }

        public bool CanCancelAsync { get; protected set; }
        public virtual Task CancelAsync()
        {
            return Task.CompletedTask;
        }

        public bool CanPushSettingsAsync { get; protected set; }

        public virtual Task PushSettingsAsync()
        {
            return Task.CompletedTask;
        }

        public bool CanPushCertificateSettingsAsync { get; protected set; }
        public virtual Task PushCertificateSettingsAsync()
        {
            return Task.CompletedTask;
        }

        public bool CanBackupToSDCardAsync { get; protected set; }
        public virtual Task BackupToSDCardAsync()
        {
            return Task.CompletedTask;
        }

        public bool CanRestoreFromSDCardAsync { get; protected set; }
        public virtual Task RestoreFromSDCardAsync()
        {
            return Task.CompletedTask;
        }

        public virtual Task RestoreFromSDCardDirectAsync()
        {
            return Task.CompletedTask;
        }

        public virtual Task RestartDetectedAsync()
        {
            return Task.CompletedTask;
        }

        public bool CanSaveAllSettingsAsync { get; protected set; }
        public virtual Task SaveAllSettingsAsync()
        {
            return Task.CompletedTask;
        }

        public bool CanSaveSystemSettingsAsync { get; protected set; }
        public virtual Task SaveSystemSettingsAsync()
        {
            return Task.CompletedTask;
        }

        public bool CanSaveLiveConfigAsync { get; protected set; }
        public virtual Task SaveLiveConfigAsync()
        {
            return Task.CompletedTask;
        }

        public virtual Task SaveResourcesAsync()
        {
            return Task.CompletedTask;
        }
        
        public virtual Task SaveFrontPanelAsync()
        {
            return Task.CompletedTask;
        }

        public bool CanRestoreAllAsync { get; protected set; }
        public virtual Task RestoreAllAsync()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// The base reports false, meaning no update was done, until a state overrides it.
        /// </summary>
        public virtual Task<bool> FirmwareUpdateAsync(bool shouldBackup, bool shouldRestore)
        {
            return Task.FromResult(false);
        }

        public bool CanFactoryResetAsync { get; protected set; }
        public virtual Task FactoryResetAsync(bool shouldClearSettings, bool shouldClearPresets, bool shouldClearPlaylists, bool shouldClearIPStreams, bool shouldClearImages, bool shouldClearEDIDs)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Virtual, unlike the other flags, so a derived state can compute it instead of storing
        /// it.
        /// </summary>
        public virtual bool CanToggleStandbyAsync { get; protected set; }

        /// <summary>
        /// Exiting standby is the one standby action with a base body. A failure while waking the
        /// device disconnects the context with notification and is not rethrown.
        /// </summary>
        public virtual async Task ExitStandbyAsync()
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                await DeviceContext.Device.Controllers.Get<ISystemController>().ExitStandbyAsync();
            }, true);
        }

        /// <summary>
        /// Base does nothing, so ToggleStandbyMode has no effect when the mode is Off unless a
        /// derived state overrides this.
        /// </summary>
        public virtual Task EnterStandbyAsync()
        {
            return Task.CompletedTask;
        }

        public virtual Task RestartUnitAsync()
        {
            return Task.CompletedTask;
        }

        public bool CanTakePresetAsync { get; internal set; }

        public virtual Task TakePresetAsync(Storyboard storyboard)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Returns true, and ResetLabelAsync below does the same, so callers see success from
        /// states that do not handle labels.
        /// </summary>
        public virtual Task<bool> PutLabelAsync(Label label, bool forceApply = false)
        {
            return Task.FromResult(true);
        }
        /// <summary>
        /// Has an internal setter, like CanTakePresetAsync, so code in this assembly can change it
        /// outside the state classes.
        /// </summary>
        public bool CanApplyLabelAsync { get; internal set; }

        public virtual Task<bool> ResetLabelAsync(Label label, bool showProgressDialog = true)
        {
           return Task.FromResult(true);
        }

        public virtual Task TakeConnectorAsync(Connector connector)
        {
            return Task.CompletedTask;
        }

        public bool CanApplyNetworkSettings { get; protected set; }
        public virtual Task ApplyNetworkSettingsAsync()
        {
            return Task.CompletedTask;
        }
        
        public virtual Task PutStoryboardAsync(Storyboard storyboard)
        {
            return Task.CompletedTask;
        }

        public virtual Task PutStoryboardAsync(IList<Storyboard> storyboardsToUpdate)
        {
            return Task.CompletedTask;
        }

        #endregion

        #region Public
        
        /// <summary>
        /// Decides by the configuration's StandbyMode. Off leads to entering standby, and any other
        /// value leads to exiting it. Both calls are fire-and-forget via Forget, so this returns
        /// before the command finishes and errors are not seen here.
        /// </summary>
        public void ToggleStandbyMode()
        {
            if (DeviceContext.Device.Configuration.SystemSettings.StandbyMode == StandbyMode.Off)
                EnterStandbyAsync().Forget();
            else
                ExitStandbyAsync().Forget();
        }
        
        /// <summary>
        /// Only DevicePowerModes.Standby is acted on. Other values fall out of the switch and do
        /// nothing.
        /// </summary>
        public async Task DevicePowerModeChangedAsync(DevicePowerModes devicePowerMode)
        {
            await DisconnectionOnExeceptionsAsync(async () =>
            {
                switch (devicePowerMode)
                {
                    case DevicePowerModes.Standby:
                        // The state change comes first, so the context is already disconnected
                        // when the local configuration is updated below.
                        await DeviceContext.ChangeStateAsync(new DeviceDisconnectedWithReasonState(this, new StandbyReason()), "DevicePowerModeChangedAsync");
                        // The scope is disposed right after the single assignment, so immediate
                        // mode is suspended only for that one property write.
                        using (new SuspendImmediateMode(DeviceContext.Device))
                        {
                            // The null-conditional chain skips the write silently if the device,
                            // configuration or system settings are missing. The value goes through
                            // the string-based setter, using the enum's name text.
                            DeviceContext.Device?.Configuration?.SystemSettings?.SetPropertyFromString(nameof(SystemSettings.StandbyMode), StandbyMode.On.ToString());
                        }
                        break;
                }
            }, true);
        }
        
        public bool CanApplyCertificateSettings { get; protected set; }
        public virtual Task ApplyCertificateSettingsAsync()
        {
            return Task.CompletedTask;
        }
        public virtual Task ApplySystemSettingsAsync()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Only a Suspend power mode is handled. Other power modes leave the state as it is.
        /// </summary>
        public virtual async Task PowerChangedAsync(PowerModes powerMode)
        {
            if (powerMode == PowerModes.Suspend)
            {
                // Calls DisconnectAsync on the context's current state, which may differ from this
                // one, with notification off. It then switches to a disconnected state that
                // records the power change as the reason. Neither step is wrapped, so exceptions
                // propagate.
                await DeviceContext.State.DisconnectAsync(false);
                await DeviceContext.ChangeStateAsync(new DeviceDisconnectedWithReasonState(this, new PowerChangedReason(powerMode)), "PowerChangedAsync");
            }
        }

        /// <summary>
        /// Sends a console command through the TCP port.
        /// </summary>
        /// <param name="command">The command to send.</param>
        public virtual async Task SendConsoleCommandAsync(string command)
        {
            // Only commands whose trimmed text starts with '*' are handled here; others are
            // ignored by the base. For example, "*status" is sent as "status", and "**x" becomes
            // "x" because TrimStart removes every leading star.
            if (command.Trim().StartsWith("*"))
            {
                // The stripped text is passed to the device's PokeEvent.
                await DeviceContext.Device.PokeEvent(command.TrimStart('*'));
            }
        }

        /// <summary>
        /// Load a configuration into the device.
        /// </summary>
        /// <param name="configuration">The configuration to load.</param>
        public virtual async Task LoadConfigurationAsync(DeviceConfiguration configuration)
        {
            // Marks the device unsynced and requests a full sync before swapping the
            // configuration. That way the new configuration is treated as needing everything sent.
            DeviceContext.Device.SyncStatusWithDevice = SyncStatus.Unsynced;
            DeviceContext.Device.SynchronizationMode = SynchronizationMode.SyncAll;
            DeviceContext.Device.Configuration = configuration;
            // Clearing the change list after the swap means no pending changes are carried over to
            // the newly loaded configuration.
            DeviceContext.Device.ResetChangeList();
        }

        /// <summary>
        /// Given a model number, determine if it's compatible with the current device.
        /// </summary>
        /// <param name="modelNumber">The model number to check.</param>
        /// <returns></returns>
        public virtual Task CheckDeviceCompatibilityWithAsync(string modelNumber)
        {
            // Base performs no check and completes, so it never rejects a model number.
            return Task.CompletedTask;
        }
        
        public virtual Task PushPropertyAsync(DeviceModel item, string propertyName, object? newValue, bool alwaysSend = false)
        {
            return Task.CompletedTask;
        }

        #endregion
        /// <summary>
        /// ShouldTrackProperty may rewrite propertyName through ref; the rewritten name is the
        /// one pushed and tracked.
        /// </summary>
        public virtual async Task TrackPropertyAsync(DeviceModel item, string propertyName, object? newValue)
        {
            // When the device declines to track the property, nothing is pushed and nothing is
            // recorded.
            if (!DeviceContext.Device.ShouldTrackProperty(item, ref propertyName, newValue))
                return;
            // The push is awaited before tracking, so tracking uses the possibly rewritten
            // property name after the push has completed.
            await PushPropertyAsync(item, propertyName, newValue);
            // Change tracking happens only in ChangesOnly mode. It records whether the model
            // reports the property as changed and runs fire-and-forget. In other modes, such as
            // the SyncAll set by LoadConfigurationAsync, nothing is tracked here.
            if (DeviceContext.Device.SynchronizationMode == SynchronizationMode.ChangesOnly)
                DeviceContext.Device.TrackIfChangesNeedSendingAsync(item, propertyName, item.HasChanged(propertyName), newValue).Forget();
        }

        public bool CanManagePlaylists { get; protected set; }
        public bool CanManageEdids { get; protected set; }
        public bool CanChooseResolution { get; protected set; }

        #region MESSAGING

        public virtual async Task PropertyChangedMessage(PropertyChangedMessage obj)
        {
            // If the callee doesn't want updates, then don't bother with the rest of the code.
            if (!obj.AllowLiveUpdates)
                return;

            // Only messages sent by a DeviceModel are relevant; any other sender is ignored.
            if (obj.Sender is not DeviceModel deviceModel)
                return;

            //Ignore queue events from play lists that aren't connected to this device. 
            if (!ReferenceEquals(deviceModel.Configuration, DeviceContext.Device.Configuration))
                return; 

            // The property name and value come straight from the message and may be renamed inside
            // TrackPropertyAsync.
            TrackPropertyAsync(deviceModel, obj.PropertyName, obj.NewValue);
        }
        /// <summary>
        /// Unlike PropertyChangedMessage, this does not check AllowLiveUpdates. Accepted changes
        /// are processed whatever that setting is.
        /// </summary>
        public virtual async Task PropertyAcceptedChangedMessage(PropertyAcceptedChangeMessage obj)
        {
            // The filters match PropertyChangedMessage. ReferenceEquals compares identity, so a
            // model attached to a copy of the configuration with equal values is still ignored.
            if (obj.Sender is not DeviceModel deviceModel)
                return;
            
            //Ignore queue events from play lists that aren't connected to this device. 
            if (!ReferenceEquals(deviceModel.Configuration, DeviceContext.Device.Configuration))
                return;
            
            // Passing false marks the accepted property as no longer needing to be sent to the
            // device.
            DeviceContext.Device.TrackIfChangesNeedSendingAsync(deviceModel, obj.PropertyName, false);
         }

        #endregion

        #region X_ACTION

        /// <summary>
        /// Base returns a new empty list, so callers get no entries instead of null from states
        /// without media browsing.
        /// </summary>
        public virtual async Task<IList<string>> ListDirectoriesAsync(Media4KInputCard media4KInputCard, string providerPath, string path, int filter, int offset, int pageSize, System.Threading.CancellationToken ct)
        {
            return new List<string>();
        }

        /// <summary>
        /// Get the items from the current active queue.
        /// </summary>
        /// <returns>a list of the current items in the active queue</returns>
        public virtual async Task<IList<IActiveQueueItem>> ActiveQueueGetItemsAsync(Media4KInputConnector connector)
        {
            // Returns an empty list; the Active Queue operations that follow are no-ops until
            // overridden.
            return new List<IActiveQueueItem>();
        }

        /// <summary>
        /// Start playback of the currently selected item.
        /// </summary>
        public virtual Task ActiveQueuePlayAsync(Media4KInputConnector connector)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Stop playback of the currently selected item.
        /// </summary>
        public virtual Task ActiveQueueStopAsync(Media4KInputConnector connector)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Pause playback of the currently selected item.
        /// </summary>
        public virtual Task ActiveQueuePauseAsync(Media4KInputConnector connector)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Move to the next item in the current active queue.
        /// </summary>
        public virtual Task ActiveQueueNextAsync(Media4KInputConnector connector)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Move back to the previous item in the current active queue.
        /// </summary>
        public virtual Task ActiveQueuePreviousAsync(Media4KInputConnector connector)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Add an item to the current active queue at a specified index.
        /// </summary>
        /// <param name="item">The item to be added</param>
        /// <param name="insertIndex">The index to add the item at</param>
        public virtual Task ActiveQueueAddItemAsync(Media4KInputConnector connector, IActiveQueueItem item, int insertIndex)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Moves an item from one index in the current active queue to another.
        /// </summary>
        /// <param name="fromIndex">The index at which the item should be moved from</param>
        /// <param name="toIndex">The index at which the item should move to</param>
        public virtual Task ActiveQueueMoveItemAsync(Media4KInputConnector connector, int fromIndex, int toIndex)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Remove the item at a specified index from the current active queue.
        /// </summary>
        /// <param name="removeIndex">The index at which the item should be removed</param>
        public virtual Task ActiveQueueRemoveItemAtAsync(Media4KInputConnector connector, int removeIndex)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Update an existing item in the active queue with new settings (for example, switching a hotspot to output a new frame)
        /// </summary>
        /// <param name="item">The item to be edited</param>
        public virtual Task ActiveQueueEditItemAsync(Media4KInputConnector connector, IActiveQueueItem item)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Clears the current items in the active queue
        /// </summary>
        public virtual Task ActiveQueueClearAsync(Media4KInputConnector connector)
        {
            return Task.CompletedTask;
        }

        public virtual Task ActiveQueueUpdatePropertiesAsync(Media4KInputConnector connector)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// The AVIP card settings operations below do nothing in the base, whatever this flag's
        /// value.
        /// </summary>
        public bool CanPushAvipCardSettingsAsync  { get; protected set; }

        public virtual Task PushAvipCardNetworkSettingsAsync(Media4KInputCard card)
        {
            return Task.CompletedTask;
        }

        public virtual Task PushAvipCardSettingsAsync(Media4KInputCard card)
        {
            return Task.CompletedTask;
        }

        public virtual Task PullAvipCardSettingsAsync(Media4KInputCard card)
        {
            return Task.CompletedTask;
        }

        public virtual Task UpdateResourcesIPStreamsAsync()
        {
            return Task.CompletedTask;
        }

        public virtual Task UpdateResourcesPlaylistsAsync()
        {
            return Task.CompletedTask;
        }

        #endregion

        #region MVx PLAYLIST MANIPULATION
        /// <summary>
        /// Returns an empty item list; the other playlist operations below complete without effect
        /// in the base.
        /// </summary>
        public virtual async Task<IList<IActiveQueueItem>> PlaylistGetItemsAsync(Playlist playlist)
        {
            return new List<IActiveQueueItem>();
        }

        public virtual Task PlaylistRemoveItemAtAsync(Playlist playlist, int removeIndex)
        {
            return Task.CompletedTask;
        }

        public virtual Task PlaylistInsertItemAtAsync(Playlist playlist, IActiveQueueItem item, int insertIndex)
        {
            return Task.CompletedTask;
        }

        public virtual Task PlaylistMoveItemAsync(Playlist playlist, int fromIndex, int toIndex)
        {
            return Task.CompletedTask;
        }

        public virtual Task PlaylistEditItemAsync(Playlist playlist, IActiveQueueItem item)
        {
            return Task.CompletedTask;
        }

        public virtual Task PlaylistClearItemsAsync(Playlist playlist)
        {
            return Task.CompletedTask;
        }

        public virtual Task PlaylistLoadAsync(Playlist playlist, Media4KInputConnector channel, bool startPlayback = false)
        {
            return Task.CompletedTask;
        }

        public virtual Task PlaylistRemoveAsync(Playlist playlist)
        {
            return Task.CompletedTask;
        }

        public virtual Task ClearSavedPlaylistsAsync()
        {
            return Task.CompletedTask;
        }

        public virtual Task PlaylistSaveAsync(Playlist playlist)
        {
            return Task.CompletedTask;
        }

        #endregion

        #region MVx IPSTREAMS

        /// <summary>
        /// No-op in the base; states that manage IP streams override it.
        /// </summary>
        public virtual Task ClearSavedIPStreamsAsync()
        {
            return Task.CompletedTask;
        }
        #endregion

        #region MEETING CONTROL

        /// <summary>
        /// The meeting-control operations take preset numbers and presenter letters. The base
        /// ignores them and completes.
        /// </summary>
        public virtual Task MWPMLobbyAsync()
        {
            return Task.CompletedTask;
        }

        public virtual Task MWPMPresetAsync(int preset)
        {
            return Task.CompletedTask;
        }

        public virtual Task MWPMPresentThumbnailsAsync(string presenterLetter)
        {
            return Task.CompletedTask;
        }

        public virtual Task MWPMPresentFullscreenAsync(string presenterLetter)
        {
            return Task.CompletedTask;
        }

        public virtual Task MWPMCustomizePresetAsync(int preset, string[] presenterLetters)
        {
            return Task.CompletedTask;
        }

        public virtual Task MWPMPresetRestoreDefaultSourcesAsync(Storyboard storyboard)
        {
            return Task.CompletedTask;
        }

        public virtual Task ExchangedRegions(Region currentRegion, Region newRegion)
        {
            return Task.CompletedTask;
        }

        #endregion

        #region MVx EVENT MESSAGING

        /// <summary>
        /// Subscription calls complete immediately here, so no events arrive unless a derived state
        /// overrides them.
        /// </summary>
        public virtual Task SubscribeToEventCategoryAsync(string categoryID)
        {
            return Task.CompletedTask;
        }

        public virtual Task UnsubscribeToEventCategoryAsync(string categoryID)
        {
            return Task.CompletedTask;
        }

        #endregion

        #region MATRIX 4K OPERATIONS

        /// <summary>
        /// No-op in the base; the module operations in this region are filled in by states that
        /// support them.
        /// </summary>
        public virtual Task RebootModuleAsync(Card card)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Unlike the other Can* flags, this one has a public setter, so any caller can change it.
        /// </summary>
        public bool CanSaveFrontPanelSettingsAsync { get; set; }
        public virtual Task SaveFrontPanelSettingsAsync()
        {
            return Task.CompletedTask;
        }

        public virtual Task SaveFrontPanelButtonMappingAsync()
        {
            return Task.CompletedTask;
        }

        public virtual Task SaveVWP2FrontPanelSettingsAsync()
        {
            return Task.CompletedTask;
        }

        public virtual Task AvipDeleteItemAsync(Media4KInputCard card, string providerPath, string itemPath)
        {
            return Task.CompletedTask;
        }

        public virtual Task PullAvipCardInternalStorageSettingsAsync(Media4KInputCard card)
        {
            return Task.CompletedTask;
        }

        public virtual Task AvipCreateDirectoryAsync(Media4KInputCard card, string providerPath, string folderPath)
        {
            return Task.CompletedTask;
        }

        public virtual Task AvipRenameItemAsync(Media4KInputCard card, string providerPath, string path, string sourceName, string destinationName)
        {
            return Task.CompletedTask;
        }

        public virtual Task AvipMoveItemAsync(Media4KInputCard card, string providerPath, string source, string destination)
        {
            return Task.CompletedTask;
        }

        public virtual Task AvipCopyItemAsync(Media4KInputCard card, string providerPath, string source, string destination)
        {
            return Task.CompletedTask;
        }

        public virtual Task UpdateModuleOperationAsync(Card card)
        {
            return Task.CompletedTask;
        }

        public virtual Task UpdateModuleOperatingModeAsync(Media4KInputCard card)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Base ignores autoAccept and completes without sending anything.
        /// </summary>
        public virtual Task PutObject(DeviceModel item, bool autoAccept)
        {
            return Task.CompletedTask;
        }

        #endregion

        #region USER CERTIFICATES

        /// <summary>
        /// Certificate update and removal do nothing in the base. PullUserCertificateAsync above is
        /// the only certificate call with a body.
        /// </summary>
        public virtual Task UpdateUserCertificateAsync()
        {
            return Task.CompletedTask;
        }
        public virtual Task RemoveUserCertificateAsync()
        {
            return Task.CompletedTask;
        }

        public virtual async Task<string> GetEncrpytionKeyAsync()
        {
            return "";
        }

        #endregion

        #region EDID

        /// <summary>
        /// The TFTP and EDID operations in this region all complete without effect in the base.
        /// </summary>
        public virtual Task StartTftpServiceAsync()
        {
            return Task.CompletedTask;
        }
        public virtual Task StopTftpServiceAsync()
        {
            return Task.CompletedTask;
        }
        public virtual Task RemoveEdidAsync(Edid edid)
        {
            return Task.CompletedTask;
        }
        public virtual Task UpdateEdidsAsync()
        {
            return Task.CompletedTask;
        }
        public virtual Task InstallEdidAsync(string edidFileName)
        {
            return Task.CompletedTask;
        }

        #endregion
        #region POLLING
        /// <summary>
        /// The polling start and stop calls are no-ops here, so a state that does not override them
        /// never polls.
        /// </summary>
        public virtual Task StartPollingSystemAsync()
        {
            return Task.CompletedTask;
        }

        public virtual Task StopPollingSystemAsync()
        {
            return Task.CompletedTask;
        }

        public virtual Task StartPollingSlotsAsync()
        {
            return Task.CompletedTask;
        }

        public virtual Task StopPollingSlotsAsync()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// The card argument selects what to poll in overriding states; the base ignores it.
        /// </summary>
        public virtual Task StartPollingSourceLinkDebugAsync(InputCard card)
        {
            return Task.CompletedTask;
        }

        public virtual Task StopPollingSourceLinkDebugAsync()
        {
            return Task.CompletedTask;
        }
        
        #endregion

        #region SYNCGROUP

        public virtual Task SyncGroupCreateAsync(Card card, string syncGroupName)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Returns a new empty list, so callers can enumerate the result without a null check.
        /// </summary>
        public virtual async Task<List<IActiveQueueItem>> SyncGroupGetItemsAsync(Card card, string syncGroupName)
        {
            return new List<IActiveQueueItem>();
        }

        public virtual Task SyncGroupReplaceItemAtAsync(Card card, string syncGroupName, IActiveQueueItem item, int insertIndex)
        {
            return Task.CompletedTask;
        }

        public virtual Task SyncGroupRemoveItemAtAsync(Card card, string syncGroupName, int indexToRemove)
        {
            return Task.CompletedTask;
        }

        public virtual Task SyncGroupSwapItemsAsync(Card card, string syncGroupName, int firstItem, int secondItem)
        {
            return Task.CompletedTask;
        }
        
        /// <summary>
        /// The base reports success (true) without contacting the device.
        /// </summary>
        public virtual Task<bool> UpdateSystemColourRangeAsync()
        {
            return Task.FromResult(true);
        }

        #endregion
    }
}
