/*
 * Builds the configuration for a single-canvas model in Dynamic operating mode. OnComplete sets
 * the first output to the default resolution, creates lettered regions from the windows, then
 * creates one window per input on the first canvas. Storyboards load from an embedded XML
 * resource, are cleared or trimmed against the input count, and have their regions bound to
 * windows. Configuration regions are trimmed the same way and storyboards without a canvas are
 * dropped. The storyboard and preset numbered after the input count become current, then the view
 * state goes to Lobby.
 */
using Panther.Core.Model;
using Panther.Core.Model.FrontPanels;
using Panther.Core.Resources;
using System;
using System.Linq;
using System.Xml.Linq;
using Panther.Core.Providers;
using Panther.Core.Devices;
using Panther.Core.Devices.XmlSerializers;
using Panther.Core.Devices.Metadata;
using Panther.Core.Extensions;

namespace Panther.Core.Configurations
{
    public class MWPMConfigurationFactory : BaseConfigurationFactory
    {
        #region Public Properties

        public string DefaultResolution { get; } = @"1920x1080p60";
        #endregion

        #region Configuration

        protected override void OnConfigure()
        {
            Configuration.SystemSettings.ModelNumber = LocalStrings.MWP1S4_ModelID;
            Configuration.SystemSettings.ModelName = Configuration.Variant.Name;
            Configuration.SystemSettings.SoftwareName = Configuration.Variant.Name;
            Configuration.SystemSettings.SoftwareVersion = LocalStrings.MWP1S4_Software_Version;
            Configuration.SystemSettings.SoftwareDate = "Jul 11 2019 10:29:39";
            Configuration.SystemSettings.APIVersion = System.Version.Parse("4.7.12203");
            // Dynamic mode, with one canvas and one layout, since later steps use
            // Canvases.First().
            Configuration.SystemSettings.OperatingMode = OperatingMode.Dynamic;
            Configuration.SystemSettings.MaxCanvases = 1;
            Configuration.SystemSettings.MaxLayouts = 1;
        }

        protected override void OnCreateFrontPanel()
        {
            // MWPM is controlled on LCD (VirtualFPM Ql) - Front panel should not expose on FPM Ql
            Configuration.FrontPanel = Configuration.ModelBuilder.Create<FrontPanel>(new { Configuration });
        }

        /// <summary>
        /// Regions are made before AssignWindowsBasedOnInputs runs, from whatever
        /// Configuration.Windows holds at that moment. Storyboards follow both steps so their
        /// regions can be bound to windows.
        /// </summary>
        protected override void OnComplete()
        {
            // 0. Setup Output
            SetupOutput();

            // 1. Assign windows based on inputs.
            AssignRegionsBasedOnInputs();
            AssignWindowsBasedOnInputs();

            // 2. Storyboards
            GeneratorStoryboards();

            // 3. Select Default Storyboard
            SelectDefaultStoryboard();

            // 4. Goto Lobby
            GotoLobbyMode();
        }

        #endregion

        #region Methods

        private void GotoLobbyMode()
        {
            // Set last, after the default storyboard and preset have been chosen.
            Configuration.Control.ViewState = MWPMeetingViewState.Lobby;
        }

        private void GeneratorStoryboards()
        {
            Configuration.Storyboards.Clear();

            using (var stream = ResourcesExtensions.GetFromEmbeddedResource("DefaultStoryboards.Landscape.xml"))
            {
                // With the storyboards serializer registered, LoadStoryboards reads the embedded
                // landscape XML into Configuration. The stream is disposed when the using block
                // ends.
                var serializer = ObjectCreator.Create<DeviceConfigurationSerializer>();
                serializer.MetaDataManager = new MWPMetaDataManager();
                serializer.Serializers.Register(ObjectCreator.Create<StoryboardsXmlSerializer>());
                var doc = XDocument.Load(stream);
                serializer.LoadStoryboards(Configuration, doc.Root);
            }

            var resolution = Configuration.AllVideoOutputs.FirstOrDefault()?.Resolution ?? Configuration.ResolveResolution(DefaultResolution);

            var regionCount = Configuration.AllVideoInputs.Count();
            foreach (var storyboard in Configuration.Storyboards)
            {
                // Storyboards numbered above the input count are cleared: with 4 inputs,
                // storyboards 5 and up are emptied.
                if (storyboard.Number > regionCount)
                {
                    storyboard.Clear();
                }

                // Nuke storyboard regions (contribution) is it has too many contributions - storyboards haven't been built yet!
                if (storyboard.Regions.Count(r => r.Status == RegionStatus.On) > regionCount)
                {
                    storyboard.Clear();
                }

                // At most regionCount regions survive, in their existing order. The kept list is
                // built first so the predicate never enumerates the list being changed.
                var keep = storyboard.Regions.Take(regionCount).ToList();
                storyboard.Regions.RemoveAll(r => !keep.Contains(r));

                // Surviving storyboard regions are bound to windows in order: the first region to
                // the first window, the second to the second, and so on.
                var windowEnumerator = Configuration.Windows.GetEnumerator();
                foreach (var storyboardRegion in storyboard.Regions)
                {
                    windowEnumerator.MoveNext();
                    storyboardRegion.VideoSource = windowEnumerator.Current;
                }
            }

            // Configuration regions are cut to the input count the same way, keeping the first 4
            // of 6 when there are 4 inputs.
            var keepRegions = Configuration.Regions.Take(regionCount).ToList();
            Configuration.Regions.RemoveAll(r => !keepRegions.Contains(r));

            // Any storyboard whose Canvas is Canvas.NoCanvas is removed.
            Configuration.Storyboards.RemoveAll(s => s.Canvas == Canvas.NoCanvas);
        }

        private void SelectDefaultStoryboard()
        {
            // With 3 inputs, storyboard 3 becomes current and is evaluated if present, and preset
            // 3 becomes the current preset.
            var inputCount = Configuration.AllVideoInputs.Count();

            // StoryboardCurrent
            Configuration.Canvases.First().StbdCurrent = inputCount;

            // Recall the default storyboard
            Configuration.Storyboards.FirstOrDefault(s => s.Number == inputCount)?.Evaluate(TimeSpan.MaxValue);

            // Present options - Not Configurable - Local only
            Configuration.Control.PresetCurrent = inputCount;
        }

        private void SetupOutput()
        {
            // Only the first output changes; with no output, nothing happens.
            var output = Configuration.AllVideoOutputs.FirstOrDefault();
            if (output != null)
            {
                output.Resolution = Configuration.ResolveResolution(DefaultResolution);
            }
        }

        private void AssignWindowsBasedOnInputs()
        {
            var primary = Configuration.Canvases.First();
            Configuration.Variant.MaxWindows = Configuration.AllVideoInputs.Count();
            Configuration.UpdateWindows();

            var inputEnumerator = Configuration.AllVideoInputs.GetEnumerator();
            var windowEnumurator = Configuration.Windows.GetEnumerator();

            // Inputs and windows pair in order until either runs out. Each paired window joins the
            // first canvas and takes its input and that input's best window quality.
            while (inputEnumerator.MoveNext() && windowEnumurator.MoveNext())
            {
                var window = windowEnumurator.Current;
                primary.WindowList.Add(window);
                window.Input = inputEnumerator.Current as WindowSourceVideoInputConnector;
                window.WDPQ = ((VideoInputConnector)window.Input).BestWindowQuality;
            }
        }

        /// <summary>
        /// This method create one Region per window.
        /// </summary>
        private void AssignRegionsBasedOnInputs()
        {
            // Letters follow window order, with 'A' for the first window, formatted through
            // Region.NameFormat. Each region's video source is its window.
            char regionName = 'A';
            foreach (var window in Configuration.Windows)
            {
                var module = Configuration.ModelBuilder.Create<Region>(new { Configuration });
                module.FullName = String.Format(Region.NameFormat, regionName++);
                module.VideoSource = window;
                Configuration.Regions.Add(module);
            }
        }

        #endregion
    }
}
