/*
 * Builds the configuration for a single-canvas model in Classic operating mode. After the system
 * settings and an empty front panel are set, OnComplete sets the first output to the default
 * resolution. It then creates one window per video input on the first canvas and one lettered
 * region per window. Storyboards are loaded from an embedded XML resource, trimmed to the input
 * count and given keyframes. Finally the storyboard numbered after the input count is recalled.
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
    public class MWPConfigurationFactory : BaseConfigurationFactory
    {
        #region Public Properties

        /// <summary>
        /// Resolved into the first output's resolution, and used directly when no output exists.
        /// </summary>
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
            Configuration.SystemSettings.OperatingMode = OperatingMode.Classic;
            Configuration.SystemSettings.MaxCanvases = 1;
            Configuration.SystemSettings.MaxLayouts = 1;

        }

        /// <summary>
        /// A FrontPanel is still created and assigned, but no buttons are added to it.
        /// </summary>
        protected override void OnCreateFrontPanel()
        {
            // MWP doesn't have a front panel.
            Configuration.FrontPanel = Configuration.ModelBuilder.Create<FrontPanel>(new { Configuration });
        }

        /// <summary>
        /// Order matters: keyframe sizes read the output resolution set in step 0, regions need the
        /// windows from step 1, and recall needs the loaded storyboards.
        /// </summary>
        protected override void OnComplete()
        {
            // 0. Setup Output
            SetupOutput();

            // 1. Assign windows based on inputs.
            AssignWindowsBasedOnInputs();

            // 2. Regions
            CreateRegionsBasedOnWindows();

            // 3. Storyboards
            GeneratorStoryboards();

            // 4. Select Default Storyboard
            ExecuteDefaultStoryboard();
        }

        #endregion

        #region Methods

        private void GeneratorStoryboards()
        {
            Configuration.Storyboards.Clear();

            // Default Storyboard (1920x1080p60)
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

            // Normally this is the default resolution, because SetupOutput has already applied it
            // to the first output.
            var resolution = Configuration.AllVideoOutputs.FirstOrDefault()?.Resolution ?? Configuration.ResolveResolution(DefaultResolution);
            var regionCount = Configuration.AllVideoInputs.Count();
            foreach (var storyboard in Configuration.Storyboards)
            {
                // Nuke storyboard regions (contribution) is it has too many contributions - storyboards haven't been built yet
                if (storyboard.Regions.Count(r => r.Status == RegionStatus.On) > regionCount)
                {
                    storyboard.Clear();
                }

                // Keeps the first regionCount regions, e.g. 4 of 9. The kept list is materialised
                // so the RemoveAll predicate does not enumerate the list it is changing. With
                // fewer regions than inputs, all of them are kept.
                var keep = storyboard.Regions.Take(regionCount).ToList();
                storyboard.Regions.RemoveAll(r => !keep.Contains(r));

                // Turns the regions' relative sizes and centres into pixel keyframes for the
                // output size.
                new MWPRegionStoryboardBuilder(storyboard)
                    .CreateKeyframes(resolution.HActive, resolution.VActive);
            }
        } // GeneratorStoryboards(..)

        private void ExecuteDefaultStoryboard()
        {
            // With 3 inputs, StbdCurrent becomes 3 and storyboard 3 is evaluated. If no storyboard
            // has that number, nothing is evaluated.
            var inputCount = Configuration.AllVideoInputs.Count();

            // StoryboardCurrent
            Configuration.Canvases.First().StbdCurrent = inputCount;

            // Recall the default storyboard
            Configuration.Storyboards.FirstOrDefault(s => s.Number == inputCount)?.Evaluate(TimeSpan.MaxValue);
        }

        private void SetupOutput()
        {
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
        private void CreateRegionsBasedOnWindows()
        {
            // Letters follow window order, 'A' for the first window and 'C' for the third,
            // formatted through Region.NameFormat. Each region's video source is its window.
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
