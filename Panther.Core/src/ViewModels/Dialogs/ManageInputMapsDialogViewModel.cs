/*
 * View model for a dialog that edits the input maps of one video input connector. Create must run
 * first: it stores the connector and builds one child view model per map. Start then settles the
 * resolution. Any child property change, or a new Resolution, reruns ApplyRules on every child and
 * refreshes whether Apply is enabled. Apply writes the resolution and each child's edits back and
 * publishes InputMapsChangedMessage. Other commands clear maps, apply templates, export to SVG,
 * copy and paste tab-separated text, and open the playlist and resolution editors.
 */
#nullable enable
using System.ComponentModel;
using Panther.Core.Model;
using Panther.Core.Providers;
using Panther.Core.Services;
using Panther.Core.Stores.IO;
using MvvmCross.Commands;
using MvvmCross.IoC;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using System.Xml.Linq;

namespace Panther.Core.ViewModels.Dialogs;

public class ManageInputMapsDialogViewModel : MessageDialogViewModel
{
    [MvxInject]
    public IFileStore? FileStore { get; set; }
    private Resolution? _resolution = null;
    private bool _showEdges = false;
    private bool _showSize = false;
    public WindowSourceVideoInputConnector Input { get; private set; }
    /// <summary>
    /// Every assignment, including the one in Start and ManagePlaylists, reruns ApplyRules, so all
    /// maps are rechecked and the Apply button state is refreshed.
    /// </summary>
    public Resolution? Resolution
    {
        get => _resolution;
        set
        {
            SetProperty(ref _resolution, value);
            ApplyRules();
        }
    }
    /// <summary>
    /// Holds whether any map was valid when the dialog opened; ClearAllMaps resets it to false.
    /// </summary>
    public bool HadMaps { get; set; }

    /// <summary>
    /// False when there are no maps, since Any over an empty list is false.
    /// </summary>
    public bool HasValidMaps
    {
        get
        {
            return MapViewModels.Any(mvm => mvm.IsValid);
        }
    }
    /// <summary>
    /// Computed on each read with no change event of its own; ApplyRules raises the change for
    /// CanExecuteAffirmative, which reads this.
    /// </summary>
    public bool HasErrors
    {
        get
        {
            return MapViewModels.Any(mvm => mvm.HasErrors);
        }
    }

    public bool ShowEdges
    {
        set => SetProperty(ref _showEdges, value);
        get => _showEdges;
    }

    public bool ShowSize { get => _showSize; set => SetProperty(ref _showSize, value); }

    public ManageInputMapsDialogViewModel() : base()
    {
    }



    /// <summary>
    /// Must be called before Start, because Start, ApplyRules and the commands all read Input and
    /// MapViewModels.
    /// </summary>
    public void Create(WindowSourceVideoInputConnector channel)
    {
        Input = channel;
        Title = $"Input Mapper - Manage input maps for [{Input.Alias}] ({Input.FullName})";
        ButtonOptions = MessageDialogOptions.AffirmativeAndNegative;

        CreateMapViewModels();

        // Taken after the children exist, so it reflects the maps as loaded.
        HadMaps = HasValidMaps;
    }

    /// <summary>
    /// Set to null on disposal, so members that read it must not run after the dialog is disposed.
    /// </summary>
    List<InputMapViewModel> mapViewModels = new();
    public List<InputMapViewModel> MapViewModels { get => mapViewModels; set => mapViewModels = value; }

    private InputMapTemplates _inputMapTemplates = new();
    public InputMapTemplates InputMapTemplates { get => _inputMapTemplates; }

    void CreateMapViewModels()
    {
        var f = new InputMapViewModelFactory(this);
        foreach (var map in Input!.InputMaps)
        {
            var mvm = f.CreateAndStart(map);
            mvm.PropertyChanged += Item_PropertyChanged;
            MapViewModels.Add(mvm);
        }

        // A second pass is needed because the full list only exists after the first loop; with
        // three maps, each child gets a two-item list of its siblings.
        foreach (var item in MapViewModels)
        {
            item.OtherMaps = MapViewModels.Where(m => m != item).ToList();
        }
    }

    /// <summary>
    /// Each child is unsubscribed before it is disposed, so a late change from it cannot call
    /// ApplyRules on a torn-down dialog.
    /// </summary>
    private void DisposeMapViewModels()
    {
        foreach (var mvm in MapViewModels)
        {
            mvm.PropertyChanged -= Item_PropertyChanged;
            mvm.Dispose();
        }
        MapViewModels.Clear();
        MapViewModels = null!;
    }
    protected override void OnDisposeManaged()
    {
        base.OnDisposeManaged();
        DisposeMapViewModels();
    }

    /// <summary>
    /// Changes for which IgnoreIfErrorProperty is true are skipped; any other change reruns the
    /// rules on all maps.
    /// </summary>
    private void Item_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (IgnoreIfErrorProperty(e.PropertyName))
        {
            return;
        }

        ApplyRules();
    }

    /// <summary>
    /// An unset resolution (NullResolution) is replaced by the connector default before it is
    /// copied into Resolution.
    /// </summary>
    public override async void Start()
    {
        EquipmentManagerService.TryAssignEquipmentTo(Input);

        if (Input.SetResolution is NullResolution)
        {
            Input.SetDefaultResolution();
        }
        Resolution = Input.SetResolution;

        ApplyRules();
        base.Start();
    }

    protected override void OnNavigatingFrom()
    {
        base.OnNavigatingFrom();
    }

    public override string? NegativeButtonText
    {
        get => "Close";
    }
    protected override Task OnNegativeAsync()
    {
        UsageReporting.ReportUsage("ManageInputMapsDialog_Close", Input.FullName ?? "");
        return base.OnNegativeAsync();
    }

    public override string? AffirmativeButtonText
    {
        get => "Apply";
    }
    public override bool CanExecuteAffirmative
    {
        get => !HasErrors;
    }
    /// <summary>
    /// The connector's resolution is changed before the maps are updated; if any step throws, the
    /// previous resolution is restored, the message is shown, and the exception is rethrown to the
    /// caller.
    /// </summary>
    protected override async Task OnAffirmativeAsync()
    {
        UsageReporting.ReportUsage("ManageInputMapsDialog_Apply", Input.FullName ?? "");
        var previousResolution = Input.SetResolution;
        try
        {
            Input.SetResolution = Resolution!;
            UpdateMaps();
            var imcm = new InputMapsChangedMessage(this, Input);
            Messenger.Publish(imcm);
            await base.OnAffirmativeAsync();
        }
        catch (Exception ex)
        {
            Input.SetResolution = previousResolution;
            await InteractionService.ShowContentDialogAsync(Title, ex.Message, MessageDialogOptions.Affirmative, new DialogSettings { AffirmativeButtonText = "Dismiss" });
            throw;
        }


    }


    void UpdateMaps()
    {
        foreach (var map in MapViewModels)
        {
            map.Update();
        }
    }
    public void ApplyRules()
    {
        foreach (var map in MapViewModels)
        {
            map.ApplyRules();
        }
        RaisePropertyChanged(() => CanExecuteAffirmative);
    }

    [MvxInject]
    public IResolutionManagerProvider? ResolutionManagerProvider { get; set; }

    [WCCommand]
    public async Task ClearAllMaps()
    {
        HadMaps = false;
        foreach (var mvm in MapViewModels)
        {
            await mvm.Clear();
        }
    }

    [WCCommand]
    public async Task ApplyTemplate(InputMapTemplate template)
    {
        try
        {
            await ClearAllMaps();
            template.Apply(MapViewModels, Resolution!);
            ApplyRules();
        }
        catch (Exception ex)
        {

        }
    }

    [WCCommand]
    public async Task ExportMapsToSVG()
    {
        try
        {
            var suggested = $"Exported {ConfigurationService!.Configuration.SystemSettings.SerialNumber} {Input.AliasText} input maps";
            var directory = FileStore!.GetOrCreateDirectoryInMyDocuments("Export");
            if (InteractionService!.TrySelectSingleFileSave(ref suggested, directory, "Export input maps to an SVG file", "SVG (*.svg)|*.svg"))
            {
                XDocument xdoc = new SVGInputMapExporter(
                MapViewModels
                    .Where(m => m.IsValid)
                    .Select(m => new MapInfo(
                        m.Number,
                        m.Alias,
                        m.X.GetValueOrDefault(),
                        m.Y.GetValueOrDefault(),
                        m.Width.GetValueOrDefault(),
                        m.Height.GetValueOrDefault(),
                        m.Color
                        )),
                    Resolution!,
                    Application!.ApplicationVersion
                    ).Export();
                using (var stream = FileStore.OpenFileWrite(FileStore.PathCombine(directory, suggested), true))
                {
                    xdoc.Save(stream);
                }
            }
        }
        catch (Exception ex)
        {

        }
    }

    [WCCommand]
    public async Task CopyMapsToClipboard()
    {
        try
        {
            string text = new TSVInputMapExporter(MapViewModels).Export();
            ClipboardService!.SetText(text);
        }
        catch (Exception ex)
        {
            // ignored
        }
    }

    [WCCommand]
    public async Task PasteMapsFromClipboard()
    {
        try
        {
            var importer = new TSVInputMapImporter(MapViewModels);
            var importedText = ClipboardService!.GetExternalText();
            importer.Import(importedText);
        }
        catch (Exception) // Discard anything we cannot handle.
        {

        }
    }

    [WCCommand]
    public async Task ManagePlaylists()
    {
        var input = Input as Media4KInputConnector;
        var viewModel = ObjectCreator.CreateAndStart<ManagePlaylistsDialogViewModel>(new { channel = input });
        await InteractionService!.ShowContentDialogAsync(viewModel);

        try
        {
            await Encoder100Service!.StopMonitorService();
        }
        catch (Exception)
        {
        }

        Resolution = input.ActiveQueue.Resolution;
    }

    public bool ShowTemplates { get => _showTemplates; set => SetProperty(ref _showTemplates, value); }

    private bool _showTemplates = false;

    public bool CanManageMediaPlayer
    {
        get
        {
            return Input is Media4KInputConnector;
        }
    }

    [WCCommand]
    public async Task ShowResolutionEditor()
    {
        try
        {
            UsageReporting.ReportUsage("EditorItem_ShowResolutionEditor", Input.FullName ?? "");
            await ResolutionManagerProvider!.ShowAdvancedResolutionEditor();
        }
        catch
        {

        }
    }

}
