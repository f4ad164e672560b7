/*
 * Tracks the configuration's first video output and keeps storyboard and window geometry in step
 * with that output's resolution and rotation. Initialise subscribes to three messages, and each
 * starts its own path. A configuration change picks the output again. A preset take applies a
 * storyboard's end state to the screen. A change on output 1 scales the stored storyboard
 * keyframes and the live windows to the new display size, and a rotation first reloads region
 * layouts from an embedded XML resource. Display width and height swap when the output is turned
 * by 90 or 270 degrees. Cleanup must be called to drop the subscriptions.
 */
using MvvmCross.IoC;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Contexts.DeviceStates;
using Panther.Core.Devices;
using Panther.Core.Devices.Events;
using Panther.Core.Devices.Scoping;
using Panther.Core.Extensions;
using Panther.Core.MVVM;
using Panther.Core.Model;
using Panther.Core.Model.Animations;
using Panther.Core.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace Panther.Core.Providers
{
    public class MWPPresetProvider : ObservableObject, IPresetProvider
    {
        private MvxSubscriptionToken _configurationChanged;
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

        [MvxInject]
        public IUsageReportingService UsageReporting { get; set; }

        public MWPPresetProvider(IDeviceManagerService deviceManagerService, IConfigurationService configurationService, IMvxMessenger messenger, IInteractionService interactionService, IUsageReportingService   usageReporting)
        {
            DeviceManagerService = deviceManagerService;
            ConfigurationService = configurationService;
            Messenger = messenger;
            InteractionService = interactionService;
            UsageReporting = usageReporting;
            Initialise();
        }

        public void Initialise()
        {
            _configurationChanged = Messenger?.Subscribe<ConfigurationChangedMesssage>(OnConfiguartionChanged);
            _presetTakeToken = Messenger?.Subscribe<PresetTakeMessage>(OnPresetTake);
            _propertyChangedMessageToken = Messenger?.Subscribe<PropertyChangedMessage>(OnPropertyChangedMessage);
            // Output is set through its setter, so bindings to the orientation and size properties
            // are refreshed as soon as the provider is built.
            Output = ConfigurationService.Configuration?.AllVideoOutputs?.FirstOrDefault();
        }

        public void Cleanup()
        {
            Messenger?.Unsubscribe<ConfigurationChangedMesssage>(_configurationChanged);
            Messenger?.Unsubscribe<PresetTakeMessage>(_presetTakeToken);
            Messenger?.Unsubscribe<PropertyChangedMessage>(_propertyChangedMessageToken);
        }

        /// <summary>
        /// True when the device is in any state other than disconnected and its synchronisation
        /// mode is SyncAll.
        /// </summary>
        public bool ConnectedButFullSyncRequired
        {
            get { return !(DeviceManagerService.DeviceContext.State is DeviceDisconnectedState) && DeviceManagerService.DeviceContext.Device.SynchronizationMode == SynchronizationMode.SyncAll; }
        }

        private void OnPresetTake(PresetTakeMessage obj)
        {
            // The storyboard is matched by Number. A take for a number no storyboard has is
            // ignored.
            Storyboard sb = Storyboards.FirstOrDefault(s => s.Number == obj.Number);
            if (sb is null)
            {
                return;
            }
            // StbdCurrent is recorded before the windows change. The rotation handler later reads
            // Canvases[0].StbdCurrent to find which storyboard to show again.
            sb.Canvas.StbdCurrent = obj.Number;
            UpdateItems(sb);
        }

        private void OnConfiguartionChanged(ConfigurationChangedMesssage obj)
        {
            // Unlike Initialise, this line assumes Configuration and AllVideoOutputs are not null.
            Output = ConfigurationService.Configuration.AllVideoOutputs.FirstOrDefault();
        }

        public ObservableCollection<Storyboard> Storyboards
        {
            get { return ConfigurationService.Configuration.Storyboards; }
        }

        private void UpdateItems(Storyboard storyboard)
        {
            using (new SuspendImmediateMode(DeviceManagerService.DeviceContext.Device))
            {
                // Evaluating at TimeSpan.MaxValue puts every animation past its last keyframe, so
                // each window takes its final value for this preset.
                storyboard.Evaluate(TimeSpan.MaxValue);
                List<Window> w = storyboard.Canvas.WindowList.ToList();
                // The windows are accepted in the order set by Window's own comparison, and the
                // regions are accepted after all the windows.
                w.Sort();
                w.ForEach(w => w.AcceptChanges());
                storyboard.Configuration.Regions.ForEach(r => r.AcceptChanges());
            }
        }

        public async Task TakeStoryboard(Storyboard storyboard)
        {
            // The current device state decides what a take does, so the result depends on whether
            // the device is connected, logged in and so on.
            await DeviceManagerService.DeviceContext.State.TakePresetAsync(storyboard);
        }

        public DisplayOrientation DisplayOrientation
        {
            get
            {
                // A rotation of 0 or 180 gives landscape, and 90 or 270 gives portrait. With no
                // output the value falls back to 0, so the result is landscape. For -90, C# %
                // gives -90, which is not 0, so the result is portrait.
                if ((Output?.RotateOutDeg ?? 0) % 180 == 0)
                {
                    return DisplayOrientation.Landscape;
                }

                return DisplayOrientation.Portrait;
            }
        }

        public int DisplayWidth
        {
            get
            {
                // For example, a 1920x1080 output at 90 degrees is portrait, so DisplayWidth is
                // 1080 and DisplayHeight is 1920. With no output both are 0.
                if (DisplayOrientation == DisplayOrientation.Landscape)
                {
                    return Output?.Resolution.HActive ?? 0;
                }
                return Output?.Resolution.VActive ?? 0;
            }
        }

        public int DisplayHeight
        {
            get
            {
                if (DisplayOrientation == DisplayOrientation.Landscape)
                {
                    return Output?.Resolution.VActive ?? 0;
                }
                return Output?.Resolution.HActive ?? 0;
            }
        }

        private VideoOutputConnector _output;
        public VideoOutputConnector Output
        {
            get { return _output; }
            // RaiseAllPropertiesChanged is used because DisplayOrientation, DisplayWidth and
            // DisplayHeight all come from Output and have no setters of their own.
            private set
            {
                _output = value;
                RaiseAllPropertiesChanged();
            }
        }

        private void OnPropertyChangedMessage(PropertyChangedMessage obj)
        {
            if (obj.Sender is VideoOutputConnector output && output.Number == 1)
            {
                // The output is read again from the configuration rather than taken from the
                // sender, so the sizes come from the configuration's first output.
                if (obj.PropertyName == nameof(VideoOutputConnector.Resolution))
                {
                    Output = ConfigurationService.Configuration?.AllVideoOutputs.FirstOrDefault();
                    if (Output is VideoOutputConnector v)
                    {
                        // Both sizes are read once, so the usage report, the storyboard update and
                        // the window update all use the same pair.
                        int displayWidth = DisplayWidth;
                        int displayHeight = DisplayHeight;
                        UsageReporting.ReportUsage("MWP_Output_Resolution_Changed", $"{Output?.FullName} {obj.OldValue} {obj.NewValue}");
                        UpdateStoryboards(displayWidth, displayHeight);
                        UpdateWindows(displayWidth, displayHeight);
                    }
                }
                if (obj.PropertyName == nameof(VideoOutputConnector.RotateOutDeg))
                {
                    // A rotation is handled only while the device is logged in or disconnected. In
                    // any other state the change is left alone.
                    if (DeviceManagerService.DeviceContext.State is DeviceLoggedInState || DeviceManagerService.DeviceContext.State is DeviceDisconnectedState)
                    {
                        // Both scopes wrap the whole sequence below and are disposed in reverse
                        // order, also when the early return is taken.
                        using (new ForceFullSyncRequired(DeviceManagerService.DeviceContext.Device))
                        using (new SuspendImmediateMode(DeviceManagerService.DeviceContext.Device))
                        {
                            // Work out the new Output orientation.
                            var displayOrientation = DisplayOrientation;
                            // Get the display width and height for the new orientation.
                            var displayWidth = DisplayWidth;
                            var displayHeight = DisplayHeight;
                            // A zero size means there is no output or no resolution. The handler
                            // then stops before reporting or changing any region.
                            if (displayWidth == 0 || displayHeight == 0)
                            {
                                return;
                            }
                            // The order matters. The regions are replaced first because
                            // UpdateStoryboards and UpdateWindows compute their pixels from the
                            // region fractions the replacement sets.
                            UsageReporting.ReportUsage("MWP_Output_Rotation_Changed", $"{Output?.FullName} {obj.OldValue} {obj.NewValue}");

                            // Set the regions based on the display orientation.
                            ApplyStoryboardRegionsForSet(displayOrientation);

                            // Update the storyboards with the new display size.
                            UpdateStoryboards(displayWidth, displayHeight);

                            // Update the windows with the new display size.
                            UpdateWindows(displayWidth, displayHeight);

                            // Refresh the current storyboard on the screen.
                            var storyboard = Storyboards.FirstOrDefault(s => s.Number == ConfigurationService.Configuration.Canvases[0].StbdCurrent);
                            // If no storyboard has the canvas's current number, nothing is
                            // evaluated again and the screen keeps its present windows.
                            if (storyboard is not null)
                            {
                                UpdateItems(storyboard);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the region layout of each storyboard with the layout of the storyboard of the
        /// same FullName in the default set for the given orientation.
        /// </summary>
        private void ApplyStoryboardRegionsForSet(DisplayOrientation orientation)
        {
            using (new SuspendImmediateMode(DeviceManagerService.DeviceContext.Device))
            {
                // Load the default storyboards from the embedded resource.
                var manifestResourceName = $"DefaultStoryboards.{orientation}.xml";
                using var resource = manifestResourceName.GetFromEmbeddedResource();
                // The serializer is given the MWP metadata manager before any region is
                // deserialised with it.
                DeviceConfigurationSerializer serializer = ObjectCreator.Create<DeviceConfigurationSerializer>((object)null);
                serializer.MetaDataManager = new Devices.Metadata.MWPMetaDataManager();
                XElement defaultFull = XDocument.Load(resource).Root;
                var configuration = ConfigurationService.Configuration;
                var xStoryboards = defaultFull.Element(defaultFull.PrefixWithParentNodeName("Storyboards"));


                // Apply the region dimensions from the pre-defined storyboards.
                foreach (var storyboard in configuration.Storyboards)
                {
                    // Storyboards with no default of the same FullName keep their current regions.
                    var sbDefault = xStoryboards.Elements().FirstOrDefault(xs => xs.Attribute("FullName").Value == storyboard.FullName);
                    if (sbDefault is not null)
                    {
                        ApplyStoryboardRegions(configuration, serializer, storyboard, sbDefault);
                        // Hash and NameHash are set to 0 before AcceptChanges and Completed run on
                        // the storyboard.
                        storyboard.Hash = 0;
                        storyboard.NameHash = 0;
                        storyboard.AcceptChanges();
                        storyboard.Completed();
                    }
                }
            }
        }

        /// <summary>
        /// Pairs the default Region elements with the storyboard's regions by position and stops
        /// when either list runs out. For example, with three defaults and four regions, only the
        /// first three regions are rewritten.
        /// </summary>
        private void ApplyStoryboardRegions(DeviceConfiguration configuration, ISerializeManager serializer, Storyboard storyboard, XElement xStoryboard)
        {
            var regions = xStoryboard.Element(xStoryboard.PrefixWithParentNodeName("Regions"));
            var storyboardRegions = storyboard.Regions;
            var defaultRegionEnumerator = regions.Elements().GetEnumerator();
            var regionEnumerator = storyboardRegions.GetEnumerator();

            // Because && short-circuits, the region enumerator is not advanced once the defaults
            // run out.
            while (defaultRegionEnumerator.MoveNext() && regionEnumerator.MoveNext())
            {
                var defaultRegion = defaultRegionEnumerator.Current;
                var region = regionEnumerator.Current;
                region.Deserialise(defaultRegion, serializer, configuration);
            }
        }

        /// <summary>
        /// Each region in the configuration gets its window resized from the region's fractional
        /// layout.
        /// </summary>
        private void UpdateWindows(int displayWidth, int displayHeight)
        {
            using (new SuspendImmediateMode(DeviceManagerService.DeviceContext.Device))
            {
                var windows = ConfigurationService.Configuration.Regions;
                foreach (var w in windows)
                {
                    UpdateWindow(w, displayWidth, displayHeight);
                }
            }
        }

        /// <summary>
        /// Region sizes and centres are fractions of the display. For example, Width 0.5 on a
        /// 1920-pixel display with BdrPixWidth 4 gives 960 - 8 = 952, and OutXCentre 0.25 gives
        /// 480. A border is taken off each side. The cast to int truncates, and r.VideoSource must
        /// be a Window.
        /// </summary>
        public void UpdateWindow(Region r, int displayWidth, int displayHeight)
        {
            Window target = r.VideoSource as Window;
            target.CanWidth = (int)((r.Width * displayWidth) - (r.BdrPixWidth * 2));
            target.CanHeight = (int)((r.Height * displayHeight) - (r.BdrPixWidth * 2));
            target.CanXCentre = (int)(r.OutXCentre * displayWidth);
            target.CanYCentre = (int)(r.OutYCentre * displayHeight);
            target.AcceptChanges();
        }

        /// <summary>
        /// Does nothing when there is no output. Otherwise it uses the current rotated display
        /// size.
        /// </summary>
        public void UpdateWindow(Region r)
        {
            if (Output is VideoOutputConnector o)
            {
                var displayWidth = DisplayWidth;
                var displayHeight = DisplayHeight;
                UpdateWindow(r, displayWidth, displayHeight);
            }
        }

        /// <summary>
        /// Applies the same fraction-to-pixel formula as UpdateWindow to the stored animations, so
        /// each storyboard ends with its windows at the new display size.
        /// </summary>
        private void UpdateStoryboards(int displayWidth, int displayHeight)
        {
            using (new SuspendImmediateMode(DeviceManagerService.DeviceContext.Device))
            {
                var storyboards = ConfigurationService.Configuration.Storyboards;
                foreach (var sb in storyboards)
                {
                    foreach (StoryboardRegion region in sb.Regions)
                    {
                        // Re-calculate the dimensions for the display size.
                        var width = (region.Width * displayWidth) - (region.Region.BdrPixWidth * 2);
                        var height = (region.Height * displayHeight) - (region.Region.BdrPixWidth * 2);
                        var xCentre = region.OutXCentre * displayWidth;
                        var yCentre = region.OutYCentre * displayHeight;

                        // Update the regions' window dimensions to the storyboard
                        var animations = sb.Animations.Values.Where(a => a.TargetObject == region.Region.VideoSource);
                        ((animations.First(a => a.TargetProperty == nameof(Window.CanWidth)).Keyframes[0]) as IKeyFrame).Value = (int)width;
                        ((animations.First(a => a.TargetProperty == nameof(Window.CanHeight)).Keyframes[0]) as IKeyFrame).Value = (int)height;
                        ((animations.First(a => a.TargetProperty == nameof(Window.CanXCentre)).Keyframes[0]) as IKeyFrame).Value = (int)xCentre;
                        ((animations.First(a => a.TargetProperty == nameof(Window.CanYCentre)).Keyframes[0]) as IKeyFrame).Value = (int)yCentre;
                    }
                    // Changes are accepted once per storyboard, after all of its regions have been
                    // updated.
                    sb.AcceptChanges();
                }
            }
        }
    }
}
