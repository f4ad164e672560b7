/*
 * Manages the presets (storyboards) held in the configuration. It applies them locally when take
 * messages arrive, builds, saves, copies and deletes them, and pushes them to the device through
 * the current device state. The constructor calls Initialise, which subscribes to preset-take and
 * property-changed messages; CleanUp releases both subscriptions. Applying a preset records its
 * number in the canvas StbdCurrent. While disconnected, editing a keyframeable window property
 * resets StbdCurrent to 0. Device pushes swallow every exception, and single-storyboard pushes are
 * skipped while a full sync is pending.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.IoC;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Devices.Events;
using Panther.Core.Extensions;
using Panther.Core.MVVM;
using Panther.Core.Model;
using Panther.Core.Model.Animations;
using Panther.Core.ViewModels.Dialogs;
using Panther.Core.Contexts.DeviceStates;
using Panther.Core.Devices.Scoping;

namespace Panther.Core.Services
{
    public class PresetManagerProvider : ObservableObject, IPresetManagerProvider
    {
        /// <summary>
        /// The tokens are kept so that CleanUp can release exactly the subscriptions that
        /// Initialise made.
        /// </summary>
        private MvxSubscriptionToken _presetTakeToken;
        private MvxSubscriptionToken _propertyChangedMessageToken;

        [MvxInject]
        public IDeviceManagerService DeviceManagerService { get; set; }

        [MvxInject]
        public IConfigurationService ConfigurationService { get; set; }

        [MvxInject]
        public IMvxMessenger Messenger { get; set; }

        [MvxInject]
        public IInteractionService InteractionService { get; set; }

        /// <summary>
        /// Unlike the services above, this one is not property-injected; only the constructor
        /// assigns it.
        /// </summary>
        public IUndoRedoProvider UndoRedoService { get; set; }

        /// <summary>
        /// This is the live collection from the configuration, so every lookup sees presets added
        /// or cleared since construction.
        /// </summary>
        public ObservableCollection<Storyboard> Storyboards => ConfigurationService.Configuration.Storyboards;

        /// <summary>
        /// True when the device state is anything but disconnected and the device still demands
        /// SyncAll. Preset takes then need a prompt, and single puts are skipped.
        /// </summary>
        public bool ConnectedButFullSyncRequired => !(DeviceManagerService.DeviceContext.State is DeviceDisconnectedState) && DeviceManagerService.DeviceContext.Device.SynchronizationMode == Devices.SynchronizationMode.SyncAll;

        public PresetManagerProvider(IDeviceManagerService deviceManagerService, IConfigurationService configurationService, IMvxMessenger messenger, IInteractionService interactionService, IUndoRedoProvider undoRedoService)
        {
            DeviceManagerService = deviceManagerService;
            ConfigurationService = configurationService;
            Messenger = messenger;
            InteractionService = interactionService;
            UndoRedoService = undoRedoService;
            // Subscriptions start as soon as the object exists, so CleanUp is needed to stop
            // message delivery.
            Initialise();
        }

        public void Initialise()
        {
            // With no messenger, both tokens stay null and no messages are received.
            _presetTakeToken = Messenger?.Subscribe<PresetTakeMessage>(OnPresetTake);
            _propertyChangedMessageToken = Messenger?.Subscribe<PropertyChangedMessage>(OnPropertyChangedMessage);
        }

        public void CleanUp()
        {
            Messenger?.UnsubscribeGuarded(ref _presetTakeToken);
            Messenger?.UnsubscribeGuarded(ref _propertyChangedMessageToken);
        }

        /// <summary>
        /// Clears the current-preset marker once a window drifts from the preset it came from.
        /// </summary>
        private void OnPropertyChangedMessage(PropertyChangedMessage obj)
        {
            // Only messages sent by windows matter; any other sender is ignored.
            if (!(obj.Sender is Model.Window sendingWindow))
                return;

            // Changes made while the canvas is being edited are configuration work, not a
            // departure from the preset.
            if (sendingWindow.Canvas.IsEditing)
                return;

            // The reset happens only while disconnected; when connected the handler does nothing.
            if (DeviceManagerService.DeviceContext.State is not DeviceDisconnectedState)
                return;

            // Only a change of a keyframeable property resets the current preset
            if (sendingWindow.Canvas.StbdCurrent != 0 && sendingWindow.GetType().GetRuntimeProperty(obj.PropertyName).GetCustomAttribute<KeyFrameTypeAttribute>() != null)
            {
                // For example, if a canvas shows preset 5 and a keyframe-tagged property changes,
                // StbdCurrent becomes 0 and listeners are told through the message.
                sendingWindow.Canvas.StbdCurrent = 0;
                Messenger.Publish(new StbdCurrentChangedMessage(this, sendingWindow.Canvas, 0));
            }
        }


        /// <summary>
        /// Applies a preset locally when the messenger reports that it was taken.
        /// </summary>
        private void OnPresetTake(PresetTakeMessage obj)
        {
            // With duplicate numbers the first match wins; an unknown number is ignored.
            var preset = Storyboards.FirstOrDefault(p => p.Number == obj.Number);
            if (preset == null)
                return;

            // If a canvas is editing, i.e. where we are changing configuration, do not update
            if (preset.Canvas.IsEditing)
                return;

            // Don't update things when simply taking presets locally
            using var _ = new SuspendImmediateMode(DeviceManagerService.DeviceContext.Device);

            // UpdateItems runs inside the suspension scope, which is disposed when the method
            // returns.
            UpdateItems(preset);
            // This is assigned after the values are applied. Any reset to 0 caused by the property
            // changes that UpdateItems makes is therefore overwritten by the taken number.
            preset.Canvas.StbdCurrent = obj.Number;
            return;
        }

        /// <summary>
        /// For every animation in the storyboard, reverts the animated property of its target
        /// model.
        /// </summary>
        public void RevertStoryboardKeyframeProperties(Storyboard storyBoard)
        {
            foreach (var anim in storyBoard.Animations.Values)
            {
                ((anim.TargetObject) as DeviceModel).RevertToOriginals(anim.TargetProperty, true);
            }
        }

        /// <summary>
        /// Moves the storyboard to its end state and optionally accepts the resulting values on
        /// each target.
        /// </summary>
        public void UpdateItems(Storyboard storyboard, bool autoAccept = true)
        {
            // MaxValue lies beyond any keyframe time, so evaluation yields the final keyframe
            // values whatever the duration.
            storyboard.Clock.CurrentTime = TimeSpan.MaxValue;

            storyboard.Animations.Evaluate();
            
            // Make sure we draw windows in the right order
            storyboard.Canvas.WindowList.Sort(w => w.Zorder);

            // When autoAccept is set, each animated property is accepted on its target; targets
            // that are not DeviceModel are skipped by the null check.
            if (autoAccept)
                storyboard.Animations.ForEach(a => (a.Value.TargetObject as DeviceModel)?.AcceptChange(a.Value.TargetProperty));
        }

        /// <summary>
        /// Returns true only when a full sync is pending and the user declines to send. For
        /// example, connected with SyncAll and the user picks "No" gives true. Disconnected gives
        /// false at once with no dialog. Picking "Yes" runs takeAction and then gives false.
        /// </summary>
        public async Task<bool> TakeRequiredAsync(Func<Task> takeAction)
        {
            // Only need to tell user to tell us to send configuration if device is connected
            if (ConnectedButFullSyncRequired)
            {
                var dialogSettings = new DialogSettings()
                {
                    AffirmativeButtonText = "Yes, send configuration now",
                    NegativeButtonText = "No, not yet"
                };
                
                var buttonResult = await InteractionService.ShowContentDialogAsync
                    ("Full Synchronization Required!", 
                    "Before we can perform a preset we need to\nsynchronize the active configuration with your device.",
                     MessageDialogOptions.AffirmativeAndNegative, dialogSettings);

                if (buttonResult == MessageDialogButtons.Affirmative)
                {
                    // takeAction is awaited before returning, so the caller continues only after
                    // the configuration push has finished.
                    await takeAction();
                }
                else
                    return true;
            }

            return false;
        }

        /// <summary>
        /// The current device state object decides what a push does in that state.
        /// </summary>
        public async Task TakeConfiguration()
        {
            await DeviceManagerService.DeviceContext.State.PushAsync();
        }

        public async Task DeleteStoryboard(Storyboard storyboard)
        {
            // The message is built before Clear so it carries the preset's number, name and canvas
            // number as they were.
            var deleteMessage = new PresetDeletedMessage(this, storyboard.Number, storyboard.Name, storyboard.Canvas.Number);
            storyboard.Clear();

            Messenger?.Publish(deleteMessage);

            // The cleared storyboard is sent so the device slot matches. As with any single put,
            // this is skipped while a full sync is pending, and failures are swallowed.
            await PutStoryboardAsync(storyboard);
        }

        public async Task TakeStoryboardAsync(Storyboard storyboard)
        {
            await DeviceManagerService.DeviceContext.State.TakePresetAsync(storyboard);
        }

        /// <summary>
        /// Applies the preset on the local model only, without contacting the device. It contains
        /// no await, so it completes synchronously.
        /// </summary>
        public async Task LocalTakeStoryboardAsync(Storyboard storyboard)
        {
            // Evaluating at MaxValue gives the same end state that UpdateItems produces, but no
            // changes are accepted.
            storyboard.Evaluate(TimeSpan.MaxValue);

            storyboard.Canvas.WindowList.Sort(w => w.Zorder);
            Messenger?.Publish(new PresetLocalLoadMessage(this, storyboard.Number, storyboard.Name, storyboard.Canvas.Number));

        }

        public async Task PutStoryboardAsync(Storyboard storyboard)
        {
            await PutStoryboardAsyncAction(storyboard);
        }

        /// <summary>
        /// Unlike the single-storyboard overload, this one has no ConnectedButFullSyncRequired
        /// check; it only swallows exceptions.
        /// </summary>
        public async Task PutStoryboardAsync(IList<Storyboard> storyboardsToUpdate)
        {
            try
            {
                await DeviceManagerService.DeviceContext.State.PutStoryboardAsync(storyboardsToUpdate);
            }
            catch (Exception)
            {
                // If not connected to device or
                // whatever else, we don't want to crash the application
            }
        }

        private async Task PutStoryboardAsyncAction(Storyboard storyboard)
        {
            // A single put is silently dropped while the device still needs a full sync.
            if (ConnectedButFullSyncRequired)
                return;

            try
            {
                await DeviceManagerService.DeviceContext.State.PutStoryboardAsync(storyboard);
            }
            catch (Exception)
            {
                // If not connected to device or
                // whatever else, we don't want to crash the application
            }
        }

        public async Task UpdateStoryboardAsync(Storyboard sb, string name, double duration)
        {
            sb.Name = name;
            // Completed runs only when the duration actually changes (exact double comparison); a
            // rename alone skips it.
            if (sb.Duration != duration)
            {
                sb.Duration = duration;
                sb.Completed();
            }
            await PutStoryboardAsync(sb);

            // The saved message is published after the put, which may have been skipped or failed
            // silently.
            Messenger.Publish(new PresetSavedMessage(this, sb.Number, sb.Name, sb.Canvas.Number));
        }

        /// <summary>
        /// Rebuilds the storyboard from scratch. It copies the canvas and its pixel scales, clears
        /// the old animations, adds one keyframe per eligible window property, then calls
        /// Completed. It does not push anything to the device.
        /// </summary>
        public void CreateStoryboard(Storyboard sb, Canvas canvas, string name, double duration, IEnumerable<Model.Window> windows, bool isLayoutOnly = false)
        {
            sb.Canvas = canvas;
            sb.Name = name;
            sb.PixelScaleX = canvas.PixelScaleX;
            sb.PixelScaleY = canvas.PixelScaleY;
            sb.Animations.Clear();

            foreach (var item in windows)
            {
                AddKeyframesForWindow(sb, duration, isLayoutOnly, item);
            }

            sb.Completed();
        }

        public async Task SaveStoryboardAsync(Storyboard sb, Canvas canvas, string name, double duration, IEnumerable<Model.Window> windows, bool isLayoutOnly = false)
        {
            CreateStoryboard(sb, canvas, name, duration, windows, isLayoutOnly);

            // Listeners are notified before the device put, so they hear of the save even if the
            // put is skipped or fails.
            Messenger.Publish(new PresetSavedMessage(this, sb.Number, sb.Name, sb.Canvas.Number));

            await PutStoryboardAsync(sb);
        }

        public void AddKeyframesForWindow(Storyboard sb, double duration, bool isLayoutOnly, Model.Window item)
        {
            // A single Keyframe object is refilled and passed to Add for each qualifying property.
            Keyframe keyFrame = new Keyframe() { Configuration = sb.Configuration };
            var properties = item.GetType().GetRuntimeProperties();
            foreach (var propertyInfo in properties)
            {
                var attribute = propertyInfo.GetCustomAttribute<KeyFrameTypeAttribute>();
                // A property qualifies only if it carries KeyFrameTypeAttribute. In layout-only
                // mode, its group must also include the Layout flag; otherwise every attributed
                // property qualifies.
                if (attribute != null && (!isLayoutOnly || (attribute.KeyframeGroup & KeyFrameGroup.Layout) != 0))
                {
                    // Child-only properties are skipped on top-level windows.
                    if (!item.IsChild && attribute.IsChildOnly)
                        continue;

                    keyFrame.TargetObject = item;
                    keyFrame.TargetPropertyInfo = propertyInfo;
                    keyFrame.Value = propertyInfo.GetValue(item);
                    keyFrame.KeyFrameType = attribute.KeyFrameType;
                    // The duration is in milliseconds, so 1500 places the keyframe at 1.5 seconds.
                    keyFrame.KeyTime = TimeSpan.FromMilliseconds(duration);
                    sb.Animations.Add(keyFrame);
                }
            }
        }

        public async Task CopyStoryboardAsync(Storyboard sourceStoryboard)
        {
            // A storyboard with an empty name counts as a free slot; with no free slot, nothing is
            // copied.
            var newStoryboard = ConfigurationService.Configuration.Storyboards.FirstOrDefault(s => s.Name == string.Empty);
            if (newStoryboard is null)
                return;

            // The prefix is cut to leave room for a three-character suffix such as "(2)".
            var truncatedPossibleName = sourceStoryboard.Name.Truncate(Storyboard.MaxNameLength - 3);


            // This counts the existing names of the form "<prefix>(n)"; it does not take the
            // highest n. For example, "Intro(1)" and "Intro(2)" give copyCount 2, so the new name
            // is "Intro(3)".
            var copyCount = ConfigurationService.Configuration.Storyboards.Count(s => Regex.Match(s.Name, $"^{Regex.Escape(truncatedPossibleName)}\\((?<NUMBER>\\d+)\\)$").Success);
            var numberString = $"({copyCount + 1})";
            string destinationStoryboardName = sourceStoryboard.Name + numberString;
            
            // truncate if too long
            if (destinationStoryboardName.Length > Storyboard.MaxNameLength)
            {
                // When too long, the suffix is removed, the base is cut to MaxNameLength minus the
                // suffix length, and the suffix is appended again, so the number is always kept.
                destinationStoryboardName = $"{(destinationStoryboardName.Substring(0, destinationStoryboardName.Length - numberString.Length)).Truncate(Storyboard.MaxNameLength - numberString.Length)}{numberString}";
            }
            
            sourceStoryboard.CopyTo(newStoryboard, destinationStoryboardName);
            // Completed runs after CopyTo, so the copy is finalised before it is pushed and
            // announced.
            newStoryboard.Completed();

            await PutStoryboardAsync(newStoryboard);

            Messenger.Publish(new PresetSavedMessage(this, newStoryboard.Number, newStoryboard.Name, newStoryboard.Canvas.Number));
        }

        /// <summary>
        /// Returns true only when some of the given windows are used by this canvas's presets and
        /// the user confirms removal. An empty set, or no overlap, returns false with no dialog.
        /// </summary>
        public async Task<bool> CheckIfWindowsAreInStoryboardsAsync(Canvas canvas, IEnumerable<Model.Window> windows)
        {

            if (!windows.Any())
                return false;

            if (canvas.Configuration.WindowsInStoryboardsUsedBy(canvas).ToList().Intersect(windows).Any())
            {
                // The wording follows how many windows were passed in, not how many of them are
                // actually in presets.
                var multipleRemovals = windows.Count() > 1;
                var windoworwindows = multipleRemovals ? "Some of the windows" : "The window";
                var isorare = multipleRemovals ? "are" : "is";
                var isorares = multipleRemovals ? "These windows" : "The window";

                var messageTextToRemove = $"{windoworwindows} you want to remove on canvas {canvas.Number} {isorare} used in your presets.\n\n{isorares} will also need to be removed from the presets.";

                var buttonResult = await InteractionService.ShowContentDialogAsync($"Remove windows from the canvas and presets",
                                                  messageTextToRemove,
                                                  MessageDialogOptions.DestructiveAffirmativeAndNegative,
                                                  new DialogSettings() { AffirmativeButtonText = "Remove window" + (multipleRemovals ? "s" : "") + " from presets" });

                if (buttonResult == MessageDialogButtons.Affirmative)
                    return true;

            }

            return false;
        }
        /// <summary>
        /// Removes the given windows' animations from every preset on the canvas, then pushes the
        /// changed presets as one list.
        /// </summary>
        public async Task RemoveWindowsFromStoryboardsAsync(Canvas canvas, IEnumerable<Model.Window> windows)
        {
            if (!windows.Any())
                return;

            var storyboardsToUpdate = new List<Storyboard>();

            using (var progress = Providers.ObjectCreator.CreateAndStart<ProgressDialogViewModel>())
            {
                progress.Title = "Updating Presets";
                progress.Message = "Please wait while your presets are updated...";

                Mvx.IoCProvider.Resolve<IInteractionService>().ShowProgressDialog(progress);

                // The scan runs on a thread-pool thread while the progress dialog is shown;
                // storyboardsToUpdate is only read after this await.
                await Task.Run(() =>
                {
                    foreach (var storyboard in Storyboards.Where(s => s.Canvas == canvas))
                    {
                        var windowToRemove = storyboard.Animations
                                                       .Where(a => a.Value.TargetObject is Model.Window)
                                                       .Select(a => a.Value.TargetObject as Model.Window)
                                                       .Distinct()
                                                       .Intersect(windows)
                                                       .ToList();

                        var anyremoved = false;
                        foreach (var window in windowToRemove)
                        {
                            // The non-short-circuit |= makes sure every window is tried even after
                            // an earlier removal succeeds.
                            anyremoved |= storyboard.TryRemoveAnimationsWith(window);
                        }

                        // Only storyboards that actually lost animations are finalised and queued
                        // for the device.
                        if (anyremoved)
                        {
                            storyboard.Completed();
                            storyboardsToUpdate.Add(storyboard);
                        }

                    }

                });
                
            }
            // The push happens after the progress dialog is disposed. Because the list put
            // swallows its own exceptions, EndIntensiveUpdates is still reached after a failed
            // push.
            Mvx.IoCProvider.Resolve<IConsoleMessageService>().StartIntensiveUpdates();
            await PutStoryboardAsync(storyboardsToUpdate);
            Mvx.IoCProvider.Resolve<IConsoleMessageService>().EndIntensiveUpdates();
        }
    }
}
