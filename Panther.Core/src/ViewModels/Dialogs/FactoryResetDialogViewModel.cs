/*
 * Lets the user choose which categories of device data a factory reset covers: settings, presets,
 * playlists, IP streams, images and EDIDs. All six start as true. Each setter raises change
 * notifications for every property, so CanExecuteAffirmative is evaluated again. Start builds the
 * title from the connected device's name. The accept and cancel handlers record a usage event and
 * then defer to the base dialog.
 */
using System.Threading.Tasks;

namespace Panther.Core.ViewModels.Dialogs;

public class FactoryResetDialogViewModel : MessageDialogViewModel
{
    public bool ShouldResetSettings
    {
        get => _shouldResetSettings;
        set
        {
            _shouldResetSettings = value;
            // Every property is notified, not just this one, because CanExecuteAffirmative depends
            // on all six flags.
            RaiseAllPropertiesChanged();
        }
    }
    
    private bool _shouldResetSettings = true;
    
    public bool ShouldResetPresets
    {
        get => _shouldResetPresets;
        set
        {
            _shouldResetPresets = value;
            RaiseAllPropertiesChanged();
        }
    }

    private bool _shouldResetPresets = true;
    
    public bool ShouldResetPlaylists
    {
        get => _shouldResetPlaylists;
        set
        {
            _shouldResetPlaylists = value;
            RaiseAllPropertiesChanged();
        }
    }

    private bool _shouldResetPlaylists = true;
    
    public bool ShouldResetIPStreams
    {
        get => _shouldResetIPStreams;
        set
        {
            _shouldResetIPStreams = value;
            RaiseAllPropertiesChanged();
        }
    }

    private bool _shouldResetIPStreams = true;
    
    public bool ShouldClearImages
    {
        get => _shouldClearImages;
        set
        {
            _shouldClearImages = value;
            RaiseAllPropertiesChanged();
        }
    }
    
    private bool _shouldClearImages = true;

    public bool ShouldClearEDIDs
    {
        get => _shouldClearEDIDs;
        set
        {
            _shouldClearEDIDs = value;
            RaiseAllPropertiesChanged();
        }
    }

    private bool _shouldClearEDIDs = true;
    
    public override void Start()
    {
        base.Start();
        
        // The title reads the current connection's name, so a device must be connected when Start
        // runs.
        Title = "Factory Reset your device: " +DeviceManagerService.DeviceContext.Device.Connection.Name + "!";
        ButtonOptions = MessageDialogOptions.DestructiveAffirmativeAndNegative;
    }

    public override string AffirmativeButtonText => "Yes, reset now (Requires Restart)";

    public override string NegativeButtonText => "No, I want to keep everything";

    /// <summary>
    /// The reset button is enabled while at least one option is selected. Clearing all six disables
    /// it.
    /// </summary>
    public override bool CanExecuteAffirmative => ShouldResetSettings || ShouldResetPresets || ShouldResetIPStreams ||  ShouldResetPlaylists || ShouldClearImages || ShouldClearEDIDs;

    protected override Task OnAffirmativeAsync()
    {
        // The six flags are reported as space-separated booleans in a fixed order, for example
        // "True False True True False True".
        UsageReporting.ReportUsage("FactoryResetDialog_Reset", $"{ShouldResetSettings} {ShouldResetPresets} {ShouldResetPlaylists} {ShouldResetIPStreams} {ShouldClearImages} {ShouldClearEDIDs}");
        return base.OnAffirmativeAsync();
    }

    protected override Task OnNegativeAsync()
    {
        UsageReporting.ReportUsage("FactoryResetDialog_Cancel", "");
        return base.OnNegativeAsync();
    }
}
