/*
 * Edits one video output's maps, resolution and colour settings in a dialog, then writes them back
 * to the output on Apply. Create takes the output and a fallback layout, builds one child view
 * model per output map and listens to their changes. Start then calls the equipment manager, loads
 * the resolution and colour values and runs the first rule pass. Any change to Resolution,
 * ColourSampling or a map reruns ApplyRules, which recomputes pixel load, adjusts UseMaps and
 * refreshes whether Apply is allowed. Apply copies the edited values onto the output, updates each
 * map and publishes an OutputMapsChangedMessage, while disposal unhooks and disposes the maps.
 */
using Panther.Core.Model;
using Panther.Core.PackagedOutputs;
using Panther.Core.PackagedOutputs.Helpers;
using Panther.Core.Providers;
using Panther.Core.Resources;
using Panther.Core.Services;
using Panther.Core.Stores.IO;
using MvvmCross.Commands;
using MvvmCross.IoC;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Panther.Core.ViewModels.Dialogs
{
    public class ManagePackagedOutputDialogViewModel : MessageDialogViewModel
    {
        [MvxInject]
        public IFileStore FileStore { get; set; }

        /// <summary>
        /// Set by Create, which must run before Start because Start reads the output's resolution
        /// and colour values from it.
        /// </summary>
        public VideoOutputConnector Output { get; private set; }

        private Resolution resolution;
        public Model.Resolution Resolution
        {
            get { return resolution; }
            set
            {
                SetProperty(ref resolution, value);
                // Pixel load depends on resolution and colour sampling, so a change to either
                // reruns the rule pass; the other settings don't feed it.
                ApplyRules();
            }
        }

        private ColourSampling colourSampling;
        public ColourSampling ColourSampling
        {
            get { return colourSampling; }
            set
            {
                SetProperty(ref colourSampling, value);
                ApplyRules();
            }
        }

        private ColourScale colourScale;
        public ColourScale ColourScale
        {
            get { return colourScale; }
            set { SetProperty(ref colourScale, value); }
        }

        private Layout layout;
        public Layout Layout
        {
            get { return layout; }
            set { SetProperty(ref layout, value); }
        }

        private UseMaps useMaps;
        public UseMaps UseMaps
        {
            get { return useMaps; }
            set { SetProperty(ref useMaps, value); }
        }

        private UnusedSpace unusedSpace;
        public UnusedSpace ShowUnusedSpace
        {
            get { return unusedSpace; }
            set { SetProperty(ref unusedSpace, value); }
        }

        public List<OutputMapViewModel> MapViewModels { get; set; } = new List<OutputMapViewModel>();

        /// <summary>
        /// Records whether valid maps existed at the last rule pass; DeduceMapOptions uses it to
        /// tell a user's choice from a first-time default.
        /// </summary>
        public bool HadMaps { get; set; }

        /// <summary>
        /// False for an empty map list; true once at least one map is valid.
        /// </summary>
        public bool HasValidMaps => MapViewModels.Any(mvm => mvm.IsValid);

        /// <summary>
        /// Feeds CanExecuteAffirmative, so one map with errors disables Apply.
        /// </summary>
        public bool HasErrors => MapViewModels.Any(mvm => mvm.HasErrors);

        private bool showEdges;
        public bool ShowEdges
        {
            get { return showEdges; }
            set { SetProperty(ref showEdges, value); }
        }
         
        private bool showSize;
        public bool ShowSize
        {
            get { return showSize; }
            set { SetProperty(ref showSize, value); }
        }

        /// <summary>
        /// When the output's stored layout is NoLayout, the layout passed in is used instead.
        /// </summary>
        public void Create(VideoOutputConnector channel, Layout layout)
        {
            Output = channel;
            Title = $"Output Mapper - Manage output maps for [{Output.Alias}] ({Output.FullName})";

            ButtonOptions = MessageDialogOptions.AffirmativeAndNegative;

            UseMaps = Output.UseMaps;
            CreateMapViewModels();
            // Recorded after the maps are built, so an output that already has valid maps starts
            // with HadMaps true, and the first DeduceMapOptions keeps the UseMaps value loaded
            // from the output.
            HadMaps = HasValidMaps;

            this.Layout = Output.Layout is NoLayout ? layout : Output.Layout;

            this.ShowUnusedSpace = Output.ShowUnusedSpace;
        }

        /// <summary>
        /// Two passes are needed because OtherMaps must list every other map, which only exists
        /// once all are added; each gets its own snapshot list.
        /// </summary>
        private void CreateMapViewModels()
        {
            var vmodelFactory = new OutputMapViewModelFactory(this);
            foreach (var map in Output.OutputMaps)
            {
                var mvm = vmodelFactory.CreateAndStart(map);
                mvm.PropertyChanged += Item_PropertyChanged;
                MapViewModels.Add(mvm);
            }
            foreach (var item in MapViewModels)
            {
                item.OtherMaps = MapViewModels.Where(m => m != item).ToList();
            }
        }

        /// <summary>
        /// MapViewModels is null afterwards, so nothing that reads it (ApplyRules, HasValidMaps,
        /// HasErrors) may run after disposal.
        /// </summary>
        private void DisposeMapViewModels()
        {
            foreach (var mvm in MapViewModels)
            {
                // Unhooked first so a map being disposed no longer reaches ApplyRules through this
                // handler.
                mvm.PropertyChanged -= Item_PropertyChanged;
                mvm.Dispose();
            }

            MapViewModels.Clear();
            MapViewModels = null;
        }

        protected override void OnDisposeManaged()
        {
            base.OnDisposeManaged();

            DisposeMapViewModels();
        }

        private void Item_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Map changes that IgnoreIfErrorProperty accepts are skipped; every other map property
            // change reruns the rule pass.
            if (IgnoreIfErrorProperty(e.PropertyName))
                return;

            ApplyRules();
        }

        public override async void Start()
        {
            // The equipment call is awaited before the output's resolution is read, so the values
            // loaded below are the ones in place after it.
            await EquipmentManagerService.TryAssignEquipmentTo(Output, Layout.NoLayout, true, false);

            // An output without a resolution yet falls back to its default resolution
            if (Output.Resolution is NullResolution)
                Output.SetDefaultResolution();

            // The Resolution and ColourSampling setters each run ApplyRules, but ColourScale's
            // doesn't, so the explicit pass below is the one that sees all three values together.
            Resolution = Output.Resolution;
            ColourSampling = Output.ColourSampling;
            ColourScale = Output.ColourScale;

            ApplyRules();

            base.Start();
        }
        protected override void OnNavigatingFrom()
        {
            base.OnNavigatingFrom();
        }

        public override string NegativeButtonText => "Close";

        protected override Task OnNegativeAsync()
        {
            // A null FullName is reported as an empty string.
            UsageReporting.ReportUsage("ManagePackagedOutputDialog_Close", this.Output.FullName ?? "");
            return base.OnNegativeAsync();
        }

        public override string AffirmativeButtonText
        {
            get
            {
                return "Apply";
            }
        }

        /// <summary>
        /// Computed with no setter, so ApplyRules raises its change notification by name.
        /// </summary>
        public override bool CanExecuteAffirmative => !HasErrors;

        /// <summary>
        /// Order matters: viewports are removed while Output.Layout still holds the old layout,
        /// before it is overwritten below, and the message is built before Output.UseMaps changes
        /// so it carries both the new and the old value.
        /// </summary>
        protected override async Task OnAffirmativeAsync()
        {
            UsageReporting.ReportUsage("ManagePackagedOutputDialog_Apply", this.Output.FullName ?? "");
            try
            {
                CleanUpViewportsFromCanvases();

                await EquipmentManagerService.TryAssignEquipmentTo(Output, Layout.NoLayout, true, true);

                Output.Resolution = Resolution;
                // With maps switched off the output is stored with NoLayout whatever layout the
                // dialog shows.
                Output.Layout = UseMaps == UseMaps.No ? Layout.NoLayout : Layout;
                Output.ShowUnusedSpace = ShowUnusedSpace;
                Output.ColourSampling = ColourSampling;
                Output.ColourScale = ColourScale;
                UpdateMaps();

                // The last argument reads the output's old UseMaps, which the next line replaces.
                var msg = new OutputMapsChangedMessage(this, Output, UseMaps, Output.UseMaps);
                Output.UseMaps = UseMaps;

                Messenger.Publish(msg, false);

                await base.OnAffirmativeAsync();
            }
            catch (Exception ex)
            {
                // Shown, then passed on, so AffirmativeAsync skips Completed and the dialog stays
                // open.
                await InteractionService.ShowContentDialogAsync(Title, ex.Message, MessageDialogOptions.Affirmative, new DialogSettings { AffirmativeButtonText = "Dismiss" });
                throw;
            }
        }

        /// <summary>
        /// Removes the output itself if it sits on a layout. For example, with UseMaps set to No
        /// and three maps on layouts, all three are removed as well.
        /// </summary>
        private void CleanUpViewportsFromCanvases()
        {
            if (Output.Layout is not NoLayout)
                RemoveViewportFromLayouts(Output);

            // then any maps that are invalid or disabled but still assigned to a layout
            foreach (var vm in MapViewModels.Where(vm => (!vm.IsValid || UseMaps == UseMaps.No) && vm.Map.Layout is not NoLayout))
                RemoveViewportFromLayouts(vm.Map);
        }

        /// <summary>
        /// The viewport is deselected, then removed from the output list of every layout in the
        /// output's configuration.
        /// </summary>
        private void RemoveViewportFromLayouts(IViewport mapToRemove)
        {
            (mapToRemove as ISelectable).IsSelected = false;
            foreach (var playground in Output.Configuration.Layouts)
                playground.OutputList.Remove(mapToRemove);
        }

        private void UpdateMaps()
        {
            foreach (var mvm in MapViewModels)
                mvm.Update();
        }

        /// <summary>
        /// Each map reruns its own rules before its PixelLoad is added. The total, together with
        /// ColourSampling and Resolution, gives the percent, bits-per-second and text values, and
        /// only then is UseMaps deduced and Apply re-evaluated.
        /// </summary>
        public void ApplyRules()
        {
            int pixelLoad = 0;
            foreach (var mvm in MapViewModels)
            {
                mvm.ApplyRules();
                pixelLoad += mvm.PixelLoad;
            }

            (PixelLoadPercent, PixelLoadBitsPerSecond, PixelLoadBitsPerSecondText) = pixelLoad.GetPixelLoadInfo(ColourSampling, Resolution);
            DeduceMapOptions();
            RaisePropertyChanged("CanExecuteAffirmative");
        }

        private double pixelLoad;
        public double PixelLoadPercent
        {
            get { return pixelLoad; }
            set { SetProperty(ref pixelLoad, value); }
        }

        private double pixelLoadBitsPerSecond;
        public double PixelLoadBitsPerSecond
        {
            get { return pixelLoadBitsPerSecond; }
            set { SetProperty(ref pixelLoadBitsPerSecond, value); }
        }

        private string pixelLoadBitsPerSecondText;
        public string PixelLoadBitsPerSecondText
        {
            get { return pixelLoadBitsPerSecondText; }
            set { SetProperty(ref pixelLoadBitsPerSecondText, value); }
        }

        private void DeduceMapOptions()
        {
            // Trace: valid maps before but none now gives No; valid before and now keeps the
            // current choice; none before or now gives No; the first valid map appearing gives
            // Yes.
            UseMaps = (HadMaps, HasValidMaps) switch
            {
                (true, false) => UseMaps.No,
                (true, true) => UseMaps,
                (false, false) => UseMaps.No,
                (false, true) => UseMaps.Yes,
            };
            // HadMaps follows HasValidMaps, so once valid maps disappear a later valid map switches
            // UseMaps back to Yes, and from then on the user's choice is kept.
            HadMaps = HasValidMaps;
        }

        #region Commands

        /// <summary>
        /// HadMaps is reset first, so when a cleared map becomes valid again DeduceMapOptions
        /// treats it as a first map and sets UseMaps to Yes. Maps are cleared one at a time, each
        /// awaited.
        /// </summary>
        [WCCommand(nameof(ClearAllMaps), null)]
        public async Task ClearAllMaps()
        {
            HadMaps = false;

            foreach (var item in MapViewModels)
                await item.Clear();
        }

        [WCCommand(nameof(ExportMapsToSVG), null)]
        public async Task ExportMapsToSVG()
        {
            try
            {
                // Default name built from the system serial number and the output's alias text;
                // the save picker can replace it through the ref parameter.
                string filename = $"Exported {ConfigurationService.Configuration.SystemSettings.SerialNumber} {Output.AliasText} output maps";
                string directory = FileStore.GetOrCreateDirectoryInMyDocuments("Export");

                // When the picker returns false, nothing is written.
                if (InteractionService.TrySelectSingleFileSave(
                    ref filename,
                    initialDirectory: directory,
                    title: "Export output maps to an SVG file",
                    filter: "SVG (*.svg)|*.svg"))
                {
                    // Only valid maps are exported, and a null position or size is written as 0.
                    var exporter = new SVGOutputMapExporter(
                        MapViewModels
                            .Where(m => m.IsValid)
                            .Select(m => new MapInfo(m.Number, m.Alias, m.X ?? 0, m.Y ?? 0, m.Width ?? 0, m.Height ?? 0, m.Color)),
                        Resolution,
                        Application.ApplicationVersion
                    );

                    // clearIfExists overwrites an existing file of the same name.
                    using var stream = FileStore.OpenFileWrite(FileStore.PathCombine(directory, filename), clearIfExists: true);

                    var xdoc = exporter.Export();
                    xdoc.Save(stream);
                }
            }
            catch (Exception)
            {
            }
        }

        [WCCommand(nameof(CopyMapsToClipboard), null)]
        public async Task CopyMapsToClipboard()
        {
            try
            {
                // Serialises all map view models, not only the valid ones as the SVG export does.
                var exporter = new TSVOutputMapExporter(MapViewModels);
                string serializedString = exporter.Export();
                ClipboardService.SetText(serializedString);
            }
            catch (Exception)
            {

            }
        }

        [WCCommand(nameof(PasteMapsFromClipboard), null)]
        public async Task PasteMapsFromClipboard()
        {
            try
            {
                // The importer writes pasted values into the existing map view models rather than
                // creating new ones.
                var importer = new TSVOutputMapImporter(MapViewModels);
                string serializedString = ClipboardService.GetExternalText();
                importer.Import(serializedString);
            }
            catch (Exception)
            {

            }
        }

        public OutputMapTemplates OutputMapTemplates { get; } = new();

        private bool showTemplates;
        public bool ShowTemplates
        {
            get { return showTemplates; }
            set { SetProperty(ref showTemplates, value); }
        }

        [WCCommand(nameof(ApplyTemplate), null)]
        public async Task ApplyTemplate(OutputMapTemplate template)
        {
            try
            {
                // clear existing maps first
                await ClearAllMaps();

                // Clearing set HadMaps to false, so if the template yields valid maps the
                // following rule pass switches UseMaps to Yes.
                template.Apply(MapViewModels, Resolution);

                ApplyRules();
            }
            catch (Exception)
            {

            }
        }

        [MvxInject]
        public IResolutionManagerProvider ResolutionManagerProvider { get; set; }

        [WCCommand(nameof(ShowAddNewResolution), null)]
        public async Task ShowAddNewResolution()
        {
            try
            {
                UsageReporting.ReportUsage("EditorItem_ShowAddNewResolution", this.Output?.FullName ?? "");

                // The callback assigns Resolution, whose setter reruns ApplyRules for the new
                // resolution.
                await ResolutionManagerProvider.ShowAddNewResolutionEditor(Output, Output.CanvasWidth, Output.CanvasHeight, dvp => Resolution = dvp.Resolution);
            }
            catch
            {
            }
        }

        [WCCommand(nameof(ShowResolutionEditor), null)]
        public async Task ShowResolutionEditor()
        {
            try
            {
                UsageReporting.ReportUsage("EditorItem_ShowResolutionEditor", this.Output.FullName ?? "");

                 await ResolutionManagerProvider.ShowAdvancedResolutionEditor();
            }
            catch
            {             
            }
        }

        #endregion Commands
    }
}
