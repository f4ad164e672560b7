namespace Panther.Core.Devices;

using CustomTypeConverters;
using Model;
using Model.Animations;
using Model.FrontPanels;
using Model.Markers;
using Model.WindowProviders;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Variants;
using Checkers;
using Configurations;
using Extensions;
using Fixers;

public class DeviceConfiguration : ConfigurationWithUndoRedo, IConfiguration
{
    #region Private Member Variables
    private ConfigurationInfo _configurationInfo;
    private bool _areWindowsMissingFromStoryboards;
    #endregion

    #region Constructor
    public DeviceConfiguration()
    {
        // ModelBuilder comes from Variant, which its field initializer has already set to an
        // UnknownProductVariant before this body runs. Every model created here is therefore built
        // by that variant's builder, not by the one a later ChangeVariant installs.
        Undo = ModelBuilder.Create<UndoManager>(new { Configuration = this });
        SelectionState = ModelBuilder.Create<SelectionState>(new { Configuration = this });
        SystemSettings = ModelBuilder.Create<SystemSettings>(new { Configuration = this });
        CertificateSettings = ModelBuilder.Create<CertificateSettings>(new { Configuration = this });
        Security = ModelBuilder.Create<SecuritySettings>(new { Configuration = this });
        Resources = ModelBuilder.Create<DeviceResources>(new { Configuration = this });
        EthernetSettings = ModelBuilder.Create<EthernetSettings>(new { Configuration = this });
        TimeSettings = ModelBuilder.Create<TimeSettings>(new { Configuration = this });
        NetworkClientsSettings = ModelBuilder.Create<NetworkClientsSettings>(new { Configuration = this });
        SystemServicesSettings = ModelBuilder.Create<SystemServicesSettings>(new { Configuration = this });
        Slots = ModelBuilder.Create<ObservableNotifiableCollection<Slot>>();
        Windows = ModelBuilder.Create<ObservableNotifiableCollection<Window>>();
        Labels = ModelBuilder.Create<ObservableNotifiableCollection<Label>>();
        Regions = ModelBuilder.Create<ObservableNotifiableCollection<Region>>();
        Control = ModelBuilder.Create<MeetingControl>(new { Configuration = this });
        DeletedMarkers = ModelBuilder.Create<VersionedObservableNotifiableCollection<Marker>>();
        Canvases = ModelBuilder.Create<CanvasCollection>(new { Configuration = this });
        Layouts = ModelBuilder.Create<LayoutsCollection>(new { Configuration = this });
        Storyboards = ModelBuilder.Create<VersionedObservableNotifiableCollection<Storyboard>>(new { Configuration = this });
        FrontPanel = ModelBuilder.Create<FrontPanel>(new { Configuration = this });
        VPFrontPanel = ModelBuilder.Create<VPFrontPanel>(new { Configuration = this });
        VWP2FrontPanel = ModelBuilder.Create<VWP2FrontPanel>(new { Configuration = this });
        SupportedOutputFrameRates = ModelBuilder.Create<ObservableNotifiableCollection<FrameRate>>();
        SystemSensors = ModelBuilder.Create<ObservableNotifiableCollection<SystemSensor>>();
        DeletedGuideLines = ModelBuilder.Create<VersionedObservableNotifiableCollection<GuideLine>>();

        // Only the collection is watched here. Each canvas's WindowList is subscribed as the
        // canvas is added, so statistics stay current when windows move between canvases.
        Canvases.CollectionChanged += Canvases_CollectionChanged;

        AliasChecker = new AliasChecker(this);

        TimeSpanMillisecondsTypeConverter = new TimeSpanMillisecondsTypeConverter { Configuration = this };
        ReferencedWindowSourceCachedTypeConverter = new ReferencedWindowSourceCachedTypeConverter { Configuration = this };
        ReferencedWindowTypeConverter = new ReferencedWindowTypeConverter { Configuration = this };

        ObjectCache = new DeviceModelObjectCache { Configuration = this };
    }

    #endregion

    #region IModelBuilder
    /// <summary>
    /// Convenience to avoid a null ref exception
    /// </summary>
    public IModelBuilder ModelBuilder => Variant.ModelBuilder;
    #endregion

    #region Closing
    /// <summary>
    /// Closes the configuration (public wrapper for OnClosing())
    /// </summary>
    public void Close()
    {
        MvvmCross.MvxOldLog.TaggedTrace("CLOSE", $"{GetHashCode()}: Close configuration");

        MvvmCross.MvxOldLog.TaggedTrace("CLOSE", $"{GetHashCode()}: OnClosing");
        OnClosing();
        MvvmCross.MvxOldLog.TaggedTrace("CLOSE", $"{GetHashCode()}: OnClosing done");

        MvvmCross.MvxOldLog.TaggedTrace("CLOSE", $"{GetHashCode()}: OnClosed");
        OnClosed();
        MvvmCross.MvxOldLog.TaggedTrace("CLOSE", $"{GetHashCode()}: OnClosed done");

        MvvmCross.MvxOldLog.TaggedTrace("CLOSE", $"{GetHashCode()}: Close configuration done");
    }

    /// <summary>
    /// Should dispose of anything that might
    /// hold references to the Configuration. Especially events!
    /// </summary>
    protected override void OnClosing()
    {
        // IsClosing is set first so that handlers reacting to the closing message below can see
        // that the configuration is shutting down.
        IsClosing = true;

        Undo.Close();

        //
        // Let all the open ViewModels know that the program is shutting down
        // so they can do their own closing sequence
        Messenger.Publish(new ConfigurationClosingMessage(this, this));

        // These unsubscriptions must happen before OnClosed clears Canvases. Otherwise the
        // canvases would keep a handler that points back at this configuration.
        Canvases.CollectionChanged -= Canvases_CollectionChanged;
        foreach (Canvas c in Canvases)
        {
            c.WindowList.CollectionChanged -= WindowList_CollectionChanged;
        }
        base.OnClosing();
    }

    /// <summary>
    /// Should make sure everything is disposed of
    /// as all the objects that were associated with the Configuration have gone
    /// far away.
    /// </summary>
    protected override void OnClosed()
    {
        // OnClosed runs after OnClosing, so listeners get the closed message while the collections
        // are still populated. Everything is cleared and nulled only after that.
        IsClosed = true;

        Messenger.Publish(new ConfigurationClosedMessage(this, this));

        SelectionState = null;
        SystemSettings = null;
        CertificateSettings = null;
        Security = null;
        Resources = null;
        EthernetSettings = null;
        TimeSettings = null;
        NetworkClientsSettings = null;
        SystemServicesSettings = null;
        Slots.Clear(); Slots = null;
        Windows.Clear(); Windows = null;
        Labels.Clear(); Labels = null;
        Regions.Clear(); Regions = null;
        Control = null;
        DeletedMarkers.Clear(); DeletedMarkers = null;
        Canvases.Clear(); Canvases = null;
        Layouts.Clear(); Layouts = null;
        Storyboards = null;
        FrontPanel = null;
        VPFrontPanel = null;
        VWP2FrontPanel = null;
        SupportedOutputFrameRates.Clear(); SupportedOutputFrameRates = null;
        SystemSensors = null;
        DeletedGuideLines.Clear(); DeletedGuideLines = null;

        AliasChecker = null;

        // ObjectCache is get-only and is never nulled, so resetting its cache here is safe even
        // after the other members are gone.
        ResetCaches();

        TimeSpanMillisecondsTypeConverter.Configuration = null;
        ReferencedWindowSourceCachedTypeConverter.Configuration = null;
        ReferencedWindowTypeConverter.Configuration = null;

        ObjectCache.Configuration = null;

        base.OnClosed();
    }
    #endregion

    public BaseProductVariant Variant { get; set; } = new UnknownProductVariant();

    public void ChangeVariant(string modelID)
    {
        // The new variant must be created and linked to this configuration before UpdateWindows
        // runs. UpdateWindows reads Variant.MaxWindows and uses Variant.CreateWindow. Statistics
        // are regenerated only after the window list matches the new model.
        Variant = ProductVariantFactory.Create(modelID);
        Variant.Configuration = this;
        UpdateWindows();
        UpdateConfigurationInfo();
        RaiseAllPropertiesChanged();
    }

    /// <summary>
    /// Convenience to determine blank-ness
    /// </summary>
    public bool IsBlank => Name == "BlankConfiguration";

    /// <summary>
    /// Convenience to avoid some messy extraction of the root path
    /// </summary>
    public string RootName
    {
        get => Variant.RootName;
        set => Variant.RootName = value;
    }

    public ConfigurationInfo ConfigurationInfo
    {
        get => _configurationInfo;
        set => Set(ref _configurationInfo, value);
    }

    public string FileName { get; set; } = string.Empty;

    #region Catch canvas collection changes
    private void Canvases_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        // NewItems is null for Remove and Reset. The lifted comparison with null is then false, so
        // the loop body is skipped instead of throwing.
        for (int i = 0; i < e.NewItems?.Count; i++)
        {
            (e.NewItems[i] as Canvas).WindowList.CollectionChanged += WindowList_CollectionChanged;
        }

        UpdateConfigurationInfo();
    }

    private void WindowList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        UpdateConfigurationInfo();
    }
    #endregion

    #region Configuration Info
    public void UpdateConfigurationInfo()
    {
        ConfigurationInfo = Variant.WindowQualityProvider.GenerateStatistics(this);
    }
    #endregion

    public int NumberOfSlots => Variant.NumberOfSlots;

    #region Devices
    public SelectionState SelectionState { get; private set; }
    public SystemSettings SystemSettings { get; private set; }
    public SecuritySettings Security { get; private set; }
    public CertificateSettings CertificateSettings { get; private set; }
    public EthernetSettings EthernetSettings { get; private set; }
    public DeviceResources Resources { get; private set; }
    public TimeSettings TimeSettings { get; private set; }
    public NetworkClientsSettings NetworkClientsSettings { get; private set; }
    public SystemServicesSettings SystemServicesSettings { get; private set; }
    public ObservableNotifiableCollection<Slot> Slots { get; private set; }
    public ObservableNotifiableCollection<Window> Windows { get; private set; }
    public ObservableNotifiableCollection<Label> Labels { get; private set; }
    public ObservableNotifiableCollection<Region> Regions { get; private set; }
    public MeetingControl Control { get; private set; }
    public CanvasCollection Canvases { get; private set; }
    public ObservableNotifiableCollection<GuideLine> DeletedGuideLines { get; private set; }
    public ObservableNotifiableCollection<Marker> DeletedMarkers { get; private set; }
    public LayoutsCollection Layouts { get; private set; }
    public VersionedObservableNotifiableCollection<Storyboard> Storyboards { get; private set; }
    public FrontPanel FrontPanel { get; set; }

    public VPFrontPanel VPFrontPanel { get; set; }

    public VWP2FrontPanel VWP2FrontPanel { get; set; }
    public ObservableNotifiableCollection<FrameRate> SupportedOutputFrameRates { get; private set; }
    public ObservableNotifiableCollection<SystemSensor> SystemSensors { get; private set; }
    #endregion

    #region Device Model Caches
    public TimeSpanMillisecondsTypeConverter TimeSpanMillisecondsTypeConverter { get; }
    public ReferencedWindowSourceCachedTypeConverter ReferencedWindowSourceCachedTypeConverter { get; }
    public ReferencedWindowTypeConverter ReferencedWindowTypeConverter { get; }

    public DeviceModelObjectCache ObjectCache { get; }

    public void ResetCaches()
    {
        ObjectCache.ResetCache();
    }
    #endregion

    #region Accessors
    #region Cards
    public IEnumerable<Card> AllCards => Slots.Select(s => s.Card);

    public IEnumerable<InputCard> AllInputCards => AllCards.OfType<InputCard>();
    #endregion

    #region Inputs
    /// <summary>
    /// Gives all the InputConnectors that are on fitted cards.
    /// Includes locked inputs.
    /// </summary>
    public IEnumerable<InputConnector> AllInputs => Slots.Where(s => s.Card is IInputCard).SelectMany(ic => (ic.Card as IInputCard).InputConnectors);

    /// <summary>
    /// Gives all the audio capable InputConnectors on fitted cards that have audio switched on.
    /// Excludes reference lock inputs.
    /// </summary>
    public IEnumerable<IAudioInputConnector> AllInputsAudioSupport => AllInputs.OfType<IAudioInputConnector>()
        .NotOfType<IAudioInputConnector, RefLockInputConnector>()
        //
        // Refit allows both AudioEnable.On and AudioEnable.AutoDetect, which fools
        // 99% of code into thinking that there is audio every time. Simpler to exclude
        // AutoDetect everywhere up front by defining the audio as actually Enabled. 
        .Where(i => i.AudioEnable == AudioEnable.On);


    /// <summary>
    /// Gets a Null, non-audio supporting, InputConnector followed by all the InputConnectors that are on fitted cards.
    /// <seealso cref="AllInputs"/>
    /// </summary>
    public IEnumerable<InputConnector> AllInputsPlusNoInput
    {
        get
        {
            // The null input always comes first, so index 0 of this sequence means "no input".
            yield return InputConnector.NoInputConnector;
            foreach (InputConnector i in AllInputs)
                yield return i;
        }
    }


    // Kludge because we have created so many unnecessary convenience and caching methods that aren't doing
    // what they were designed to do. Really should remove all these and get used to Linq!
    public IEnumerable<VideoInputConnector> AllVideoInputs => AllInputs.OfType<VideoInputConnector>();

    public IEnumerable<VideoInputConnector> AllVideoInputsPlusNoInput
    {
        get
        {
            yield return InputConnector.NoInputConnector;
            // Reference lock inputs are left out of this list, unlike AllVideoInputs.
            foreach (VideoInputConnector i in AllVideoInputs.NotOfType<VideoInputConnector, RefLockInputConnector>())
                yield return i;
        }
    }

    public IEnumerable<AudioInputConnector> AllAudioInputs => AllInputs.OfType<AudioInputConnector>();
    #endregion

    #region Outputs
    /// <summary>
    /// Gives all the OuputConnectors that are on fitted cards.
    /// </summary>
    public IEnumerable<OutputConnector> AllOutputs => Slots.Where(s => s.Card is IOutputCard).SelectMany(ic => (ic.Card as IOutputCard).OutputConnectors);

    public IEnumerable<VideoOutputConnector> AllVideoOutputs => AllOutputs.OfType<VideoOutputConnector>();

    public IEnumerable<AudioOutputConnector> AllAudioOutputs => AllOutputs.OfType<AudioOutputConnector>();
    #endregion

    #region InputMaps
    public IEnumerable<WindowSourceVideoInputConnector> WindowSourceVideoInputs =>
        AllVideoInputs.OfType<WindowSourceVideoInputConnector>();

    public IEnumerable<IWindowSource> AllWindowSources
    {
        get
        {
            foreach (WindowSourceVideoInputConnector s in WindowSourceVideoInputs)
            {
                yield return s;

                // Invalid maps are skipped here. Use AllWindowSourcesIncludingInvalidMaps when
                // stored names must still resolve.
                foreach (var m in s.InputMaps.Where(m => m.IsValid))
                    yield return m;
            }
        }
    }

    public IEnumerable<IWindowSource> AllWindowSourcesIncludingInvalidMaps
    {
        get
        {
            foreach (WindowSourceVideoInputConnector s in WindowSourceVideoInputs)
            {
                yield return s;

                foreach (var m in s.InputMaps)
                    yield return m;
            }
        }
    }

    public IEnumerable<IWindowSource> AllWindowSourcesPlusNoInput
    {
        get
        {
            yield return InputConnector.NoInputConnector;
            foreach (IWindowSource i in AllWindowSources)
                yield return i;
        }
    }

    public IEnumerable<InputMap> AllInputMaps => AllVideoInputs.OfType<WindowSourceVideoInputConnector>().SelectMany(v => v.InputMaps);
    #endregion

    #region OutputMaps
    public IEnumerable<IViewport> AllViewportsIncludingInvalidMaps
    {
        get
        {
            foreach (var v in AllVideoOutputs)
            {
                yield return v;
                foreach (var m in v.OutputMaps)
                    yield return m;
            }
        }
    }

    // Note: This does not include invalid Maps
    public IEnumerable<IViewport> AllViewports
    {
        get
        {
            foreach (var v in AllVideoOutputs)
            {
                yield return v;
                // Output maps are yielded only when the output has UseMaps set to Yes. The output
                // itself is always yielded.
                if (v.UseMaps == UseMaps.Yes)
                {
                    foreach (var m in v.OutputMaps.Where(m => m.IsValid))
                        yield return m;
                }
            }
        }
    }

    public IEnumerable<OutputMap> AllOutputMaps => AllVideoOutputs.SelectMany(v => v.OutputMaps);
    #endregion

    #region Markers
    public IEnumerable<Marker> AllMarkers => Canvases.SelectMany(c => c.Markers);
    #endregion

    #region GuideLines
    public IEnumerable<GuideLine> AllGuideLines => Canvases.SelectMany(c => c.GuideLines);
    #endregion

    #region Lockable Inputs
    public IEnumerable<VideoInputConnector> LockableInputsPlusNoInput
    {
        get
        {
            yield return InputConnector.NoInputConnector;
            foreach (VideoInputConnector i in AllVideoInputs.Where((VideoInputConnector i) => i.CanLockTo))
                yield return i;
        }
    }
    #endregion

    #region Aliases
    /// <summary>
    /// The sequence is rebuilt lazily on each enumeration, so it always reflects the current slots,
    /// cards and canvases.
    /// </summary>
    public IEnumerable<DeviceModel> Aliases => new List<IEnumerable<DeviceModel>>
    {
        Slots,
        AllInputs,
        AllOutputs,
        AllInputMaps,
        AllOutputMaps,
        Windows,
        Labels,
        Canvases,
        Layouts,
        Storyboards,
        AllMarkers,
        AllGuideLines
    }.SelectMany(o => o);

    public AliasChecker AliasChecker { get; set; }
    #endregion
    #endregion

    /// <summary>
    /// The result is a window that sits on no canvas and is not animated by any storyboard
    /// belonging to another canvas. It is the default (null) when no such window exists.
    /// </summary>
    public T NextFreeWindowFor<T>(Canvas canvas) where T : Window
    {
        // All windows that are referenced by storyboards that have a different canvas
        IEnumerable<Window> allWindowsUsedInLayoutsOrStoryboards = Storyboards.Where(s => s.Canvas != canvas)
            .SelectMany(s => s.Animations.Where(a => a.Value.TargetObject is Window).Select(a => a.Value.TargetObject as Window))
            .Distinct();

        return (T)Windows.Except(allWindowsUsedInLayoutsOrStoryboards).FirstOrDefault(w => w.Canvas == Canvas.NoCanvas);
    }

    public IEnumerable<Window> WindowsInStoryboardsUsedBy(Canvas canvas)
    {
        return Storyboards.Where(s => s.Canvas == canvas)
            .SelectMany(s => s.Animations.Where(a => a.Value.TargetObject is Window).Select(a => a.Value.TargetObject as Window))
            .Distinct();
    }

    #region Layout Implementations
    public IEnumerable<VideoOutputConnector> AvailableOutputsFor(Layout layout)
    {
        return Variant.AvailableOutputsFor(layout);
    }
    #endregion

    public void ApplyAssignOutputCardToSlotRules(Card item)
    {
        Variant.ApplyAssignCardToSlotRules(item);
    }

    /// <summary>
    /// Resolves the input that is named in the video text.
    /// Checks the ActualAlias and the FullName of the IWindowSource. Usually this is the
    /// the FullName, but ActualAlias enables older configs that use an alias for the input
    /// name in the Video line to be resolved.
    /// </summary>
    /// <param name="sourceName"></param>
    /// <returns></returns>
    public IWindowSource ResolveWindowSource(string sourceName)
    {
        // The NULL name maps explicitly to the null input, so it never matches a real source.
        if (sourceName == DeviceModel.NULL)
            return InputConnector.NoInputConnector;

        // Window sources are searched before labels, and the first match on either alias or full
        // name wins. Invalid maps are included so that names saved while a map was invalid still
        // resolve. An unknown name gives the null input, not null.
        return AllWindowSourcesIncludingInvalidMaps.Concat(Labels)
                // Try and find an exact/recent match in the history
                .FirstOrDefault(i => i.ActualAlias == sourceName || i.FullName == sourceName) ??
                // Ignore the input if we can't find it
                InputConnector.NoInputConnector;
    }

    public Resolution ResolveResolution(string name)
    {
        // LastOrDefault means that when names are duplicated, the most recently added resolution
        // wins. A missing name gives NullResolution, never null.
        return Resources.Resolutions.LastOrDefault(r => r.Name == name) ?? Resolution.NullResolution;
    }

    public Edid ResolveEdid(string nameWithExtension)
    {
        // Unlike ResolveResolution, this returns null when no EDID matches. The comparison is an
        // exact string match against the upper-cased file name.
        return Resources.Edids.LastOrDefault(r => r.EdidFileNameWithExtensionUpper == nameWithExtension) ?? null;
    }

    #region Loading Completed
    /// <remarks>
    /// Use this to run earliest possible fix after a config (or a fragment of a
    /// config paste for example) has loaded. Good for setting flags that might be
    /// calculated from other parts of the config. The child configurator must ensure that this
    /// is only called once, at the end of the config load.
    /// </remarks>
    public void LoadingComplete()
    {
        // Deferred actions run before the fixers, so the fixers see the state those actions
        // produce.
        InvokeDeferredUntilLoadingCompletedActions();

        new AllocateUniqueWindowNumbering(this).Apply();
        new AssignWindowUsedInStoryboards(this).Apply();
        new GenerateListOfOutputFrameRates(this).Apply();

        Messenger.Publish(new ConfigurationLoadCompletedMessage(this, this));
    }

    private readonly List<Action> _deferredUntilLoadingCompletedActions = new List<Action>();

    #region Invoke Deferred Until Loaded
    private void InvokeDeferredUntilLoadingCompletedActions()
    {
        // A failing action is logged and the rest still run. The list is cleared afterwards, so
        // each action runs at most once. An action must not queue another deferred action:
        // changing the list while it is enumerated throws outside the try block.
        foreach (Action a in _deferredUntilLoadingCompletedActions)
        {
            try
            {
                a?.Invoke();
            }
            catch (Exception ex)
            {
                MvvmCross.MvxOldLog.Error(a?.Target.ToString(), ex);
            }
        }
        _deferredUntilLoadingCompletedActions.Clear();
    }

    public void DeferredUntilLoadingCompleted(Action action)
    {
        _deferredUntilLoadingCompletedActions.Add(action);
    }
    #endregion
    #endregion

    #region Windows
    public void UpdateWindows()
    {
        // The window list grows or shrinks one window at a time until it matches the model. New
        // windows get 1-based ids, so with MaxWindows 4 and two windows present, windows 3 and 4
        // are added.
        while (Variant.MaxWindows != Windows.Count)
        {
            if (Windows.Count < Variant.MaxWindows)
            {
                AddNewWindow(Windows.Count);
            }
            else
            {
                // This branch is reached only when Windows.Count is greater than MaxWindows, so
                // the list is never empty and Last() cannot throw.
                RemoveLastWindowAndReferences();
            }
        }
    }

    public bool FixedWindowQuality { get; set; }

    #region Fixed Windows
    /// <summary>
    /// The windows the unit ties to one input each (window numbers above 1000).
    /// </summary>
    public IEnumerable<FixedWindow> FixedWindows => Windows.OfType<FixedWindow>();

    public IEnumerable<FixedWindow> FixedWindowsOnCanvases => FixedWindows.Where(w => w.Canvas != Canvas.NoCanvas);

    /// <summary>
    /// Gives the configuration one fixed window per video input, adding windows without an input
    /// or removing the last ones; the caller then pairs them with the inputs.
    /// </summary>
    public void UpdateFixedWindows()
    {
        var inputCount = AllVideoInputs.Count();
        for (var count = FixedWindows.Count(); count < inputCount; count++)
        {
            Windows.Add(Variant.CreateWindow(1001 + count, false));
        }

        while (FixedWindows.Count() > inputCount)
        {
            var lastFixedWindow = FixedWindows.Last();
            foreach (var canvas in Canvases)
            {
                canvas.WindowList.Remove(lastFixedWindow);
            }
            RemoveAnimationsWith(lastFixedWindow);
            Windows.Remove(lastFixedWindow);
        }
    }
    #endregion

    private void RemoveLastWindowAndReferences()
    {
        // The window is detached from every canvas and every storyboard before it leaves Windows.
        // This leaves no canvas or animation pointing at a removed window.
        Window lastWindow = Windows.Last();
        foreach (var canvas in Canvases)
        {
            canvas.WindowList.Remove(lastWindow);
        }
        RemoveAnimationsWith(lastWindow);
        Windows.Remove(lastWindow);
    }

    public void RemoveAnimationsWith(Window windowToRemove)
    {
        foreach (var storyboard in Storyboards)
        {
            if (storyboard.TryRemoveAnimationsWith(windowToRemove))
            {
                storyboard.Completed();  // A bit of a kludge. TryremoveAnimationsWith will have side effects if successful
            }
        }
    }

    private void AddNewWindow(int id, bool shouldAssignInput = true)
    {
        // Ids are 1-based: a list index of 0 produces window 1.
        int windowID = id + 1;
        Window window = Variant.CreateWindow(windowID, shouldAssignInput);

        Windows.Add(window);
    }

    public IWindowSource BestInputFromStoryboard(Window w)
    {
        // Only keyframes that animate this window's Input are considered. False sorts before true,
        // so inputs that are not source-linking are preferred. Ties are broken by
        // DefaultResolution in string order. The result is null when the window has no such
        // keyframe.
        return Storyboards
            .SelectMany(sb => sb.Animations)
            .Where(a => a.Value.TargetProperty == nameof(Window.Input)) // Window Input animations
            .Where(animation => animation.Value.TargetObject == w) // window animations of this window
            .SelectMany(animation => animation.Value.Keyframes.Cast<IKeyFrame>(), (animation, akf) => akf)
            .OrderBy(a => (a.Value as VideoInputConnector)?.IsSourceLinking ?? false)
            .ThenBy(a => (a.Value as VideoInputConnector)?.DefaultResolution ?? "")
            .FirstOrDefault()
            ?.Value as IWindowSource;
    }

    public void PrepareWindowFromInferredStoryboardSource(Window w, Canvas c)
    {
        IWindowSource input = BestInputFromStoryboard(w) ?? InputConnector.NoInputConnector;

        // Both the wall and the physical pixel sizes take the canvas scale, so the two start out
        // equal.
        w.WallXPixelSize = c.PixelScaleX;
        w.WallYPixelSize = c.PixelScaleY;
        w.PhysicalXPixelSize = c.PixelScaleX;
        w.PhysicalYPixelSize = c.PixelScaleY;
        w.Input = input;

        if (w.Input is NoInputConnector)
        {
            // With no input there is no resolution to copy, so a 1920x1080 size is used.
            w.Width = 1920;
            w.Height = 1080;
        }
        else
        {
            var (ResolutionWidth, ResolutionHeight, ScanType, FrameRate) = w.Input.AdjustedResolution;
            // An adjusted resolution with a zero width or height is treated as unset, and the
            // input's actual resolution is used instead.
            if (ResolutionWidth == 0 || ResolutionHeight == 0)
                (ResolutionWidth, ResolutionHeight, ScanType, FrameRate) = w.Input.ActualResolution;
            w.Width = ResolutionWidth;
            w.Height = ResolutionHeight;
        }
    }
    #endregion

    #region Labels
    /// <summary>
    /// Called when a config is loaded or when the labels need resizing
    /// </summary>
    /// <remarks>
    /// Allows for the update of the list of Labels to reflect the modelling
    /// of the device that this is a configuration for.
    /// </remarks>
    public void UpdateLabels()
    {
        // Labels follow the same grow-or-shrink loop as windows, sized by SystemSettings.MaxLabels
        // rather than by the variant.
        while (SystemSettings.MaxLabels != Labels.Count)
        {
            if (Labels.Count < SystemSettings.MaxLabels)
            {
                AddNewLabel(Labels.Count);
            }
            else
            {
                RemoveLastLabelAndReferences();
            }
        }
    }

    private void AddNewLabel(int id)
    {
        // Label ids are 1-based, matching the window numbering.
        int labelID = id + 1;
        var label = Variant.CreateLabel(labelID);

        Labels.Add(label);
    }

    private void RemoveLastLabelAndReferences()
    {
        var lastLabel = Labels.Last();
        // Removing a label only takes it out of Labels. Nothing else is detached from it.
        Labels.Remove(lastLabel);
    }
    #endregion

    #region Transient State
    public override bool HasChanges()
    {
        // Only these collections are checked for unsaved changes. Edits to labels or settings
        // objects do not count here.
        var itemsWithProperties = new List<IEnumerable<DeviceModel>>
        {
            Slots,
            Windows,
            Canvases,
            Layouts,
            Storyboards,
            AllMarkers,
            AllGuideLines,
        }.SelectMany(o => o);

        return itemsWithProperties.Any(o => o.HasChanges());
    }

    /// <summary>
    /// Makes the current values of every item the accepted ones, e.g. once a file is loaded or the
    /// unit has taken them.
    /// </summary>
    public override void AcceptChanges()
    {
        var settings = new DeviceModel[]
        {
            SystemSettings, Security, CertificateSettings, EthernetSettings, Resources, TimeSettings,
            NetworkClientsSettings, SystemServicesSettings, FrontPanel, VPFrontPanel, VWP2FrontPanel, Control,
            Canvases.CanvasOptions, Layouts.OutputsSync
        };

        foreach (var item in Aliases.Concat(AllCards).Concat(Regions).Concat(settings).Where(i => i != null))
        {
            item.AcceptChanges();
        }

        base.AcceptChanges();
    }

    public bool AreWindowsMissingFromStoryboards
    {
        get => _areWindowsMissingFromStoryboards;
        set => Set(ref _areWindowsMissingFromStoryboards, value);
    }
    #endregion
}
