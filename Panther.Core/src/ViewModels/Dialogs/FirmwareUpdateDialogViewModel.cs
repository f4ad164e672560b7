/*
 * Drives a device firmware update from a dialog. Start sets the initial state and subscribes to
 * FirmwareUpdateCompletedMesssage. SelectUpdateFile picks a ZIP file, and UpdateFirmware hands it
 * to IFirmwareUpdateManagerService with two progress reporters. The final outcome arrives through
 * the messenger, where OnFirmwareUpdateCompleted sets the success or failure flags.
 * OnDisposeManaged drops the subscription, so completion messages reach the dialog only while it
 * is alive. Properties derived from the flags are notified explicitly whenever those flags change.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using FluentFTP;
using MvvmCross.IoC;
using MvvmCross.Plugin.Messenger;
using Panther.Core.DeviceDiscovery;
using Panther.Core.Extensions;
using Panther.Core.Model;
using Panther.Core.Resources;
using Panther.Core.Services;

namespace Panther.Core.ViewModels.Dialogs;

public class FirmwareUpdateDialogViewModel : MessageDialogViewModel
{
    [MvxInject]
    public IFirmwareUpdateManagerService FirmwareUpdateManagerService { get; set; }

    /// <summary>
    /// The token is kept so that OnDisposeManaged can unsubscribe.
    /// </summary>
    private MvxSubscriptionToken _FirmwareUpdateCompletedMesssageToken;

    public override void Start()
    {
        base.Start();
        Title = "Firmware update";
        // Only a Close button is shown; the update itself runs through the commands below.
        ButtonOptions = MessageDialogOptions.Negative;
        IsUpdateInProgress = false;
        ProgressStatus = "[Not started]";

        // The update's result is delivered to the subscribed handler, not returned by
        // UpdateFirmware.
        _FirmwareUpdateCompletedMesssageToken =
            Messenger.Subscribe<FirmwareUpdateCompletedMesssage>(OnFirmwareUpdateCompleted);
    }
    
    public DeviceInfo UpdateDeviceInfo { get; set; }

    public string _errorMessage = "";
    public string ErrorMessage
    {
        get => _errorMessage;
        set
        {
            _errorMessage = value;
            RaisePropertyChanged(nameof(ErrorMessage));
        }
    }

    #region ---------- Device info properties -------------

    /// <summary>
    /// These read UpdateDeviceInfo directly, so it must be assigned before the view binds to them.
    /// </summary>
    public string DeviceFirmwareVersion => UpdateDeviceInfo.FirmwareVersion;
    public string DeviceModel => UpdateDeviceInfo.ModelName + " (" + UpdateDeviceInfo.ModelNumber + ")";
    public string Host => UpdateDeviceInfo.Host;
    public string Username { get; set; }
    public string Password { get; set; }
    
    #endregion

    #region ------------ Update file properties ------------

    public string FirmwareUpdateFileName => Path.GetFileName(FirmwareUpdateFilePath);

    public FirmwareUpdateFileInfo FirmwareUpdateFileInfo
    {
        // The info is parsed again from the file name on every read. SelectUpdateFile notifies
        // this property after a new file is picked.
        get => FirmwareUpdateFileInfo.FromFileName(FirmwareUpdateFileName);
    }
    
    public string _firmwareUpdateFilePath = "";
    private string FirmwareUpdateFilePath
    {
        get => _firmwareUpdateFilePath;
        set
        {
            _firmwareUpdateFilePath = value;
            RaisePropertyChanged(nameof(FirmwareUpdateFilePath));
        }
    }

    #endregion

    public double _fileUploadProgressPrecentage;
    public double FileUploadProgressPrecentage
    {
        get => _fileUploadProgressPrecentage;
        set
        {
            _fileUploadProgressPrecentage = value;
            RaisePropertyChanged(nameof(FileUploadProgressPrecentage));
        }
    }
    
    public bool _hasConfirmed;
    public bool HasConfirmed
    {
        get => _hasConfirmed;
        set
        {
            _hasConfirmed = value;
            RaisePropertyChanged(nameof(HasConfirmed));
            // The update button requires confirmation, so CanUpdateFirmware is notified with this
            // flag.
            RaisePropertyChanged(nameof(CanUpdateFirmware));
        }
    }
    
    public bool _shouldBackupSettings;
    public bool ShouldBackupSettings
    {
        get => _shouldBackupSettings;
        set
        {
            _shouldBackupSettings = value;
            RaisePropertyChanged(nameof(ShouldBackupSettings));
        }
    }
    
    public bool _shouldRestoreSettings;
    public bool ShouldRestoreSettings
    {
        get => _shouldRestoreSettings;
        set
        {
            _shouldRestoreSettings = value;
            RaisePropertyChanged(nameof(ShouldRestoreSettings));
        }
    }
    
    public bool _isSuccess;
    public bool IsSuccess
    {
        get => _isSuccess;
        set
        {
            _isSuccess = value;
            RaisePropertyChanged(nameof(IsSuccess));
        }
    }

    /// <summary>
    /// IsFailure raises no notification of its own, so callers raise UpdateStateMessage after
    /// changing it.
    /// </summary>
    private bool IsFailure { get; set; }
   
    public bool _isUpdateInProgress;
    public bool IsUpdateInProgress
    {
        get => _isUpdateInProgress;
        set
        {
            _isUpdateInProgress = value;
            RaisePropertyChanged(nameof(IsUpdateInProgress));
            RaisePropertyChanged(nameof(CanUpdateFirmware));
            RaisePropertyChanged(nameof(CanSetUpdateOptions));
        }
    }

    /// <summary>
    /// The flags are checked in priority order. For example, with both IsFailure and
    /// IsUpdateInProgress true, the message is "In progress".
    /// </summary>
    public string UpdateStateMessage
    {
        get
        {
            if (IsSuccess)
            {
                return "Success";
            }
            if (IsUpdateInProgress)
            {
                return "In progress";
            }   
            if (IsFailure)
            {
                return "Failed";
            }
            return "Not started";
        }
    }

    public bool CanSetUpdateOptions => !IsSuccess && !IsUpdateInProgress;
    
    [WCCommand(nameof(SelectUpdateFile))]
    public async void SelectUpdateFile()
    {
        UsageReporting.ReportUsage("FirmwareUpdateDialogViewModel_SelectUpdateFile", "");

        try
        {
            var selectedFilename = "";
            var filter = "ZIP Files|*.zip;";

            // The path comes back through the ref argument, and only a true result replaces the
            // current file.
            bool result = InteractionService.TrySelectSingleFileLoad(ref selectedFilename, "", "Select firmware update file.", filter);
            if (result)
            {
                FirmwareUpdateFilePath = selectedFilename;
                // Choosing a new file clears the earlier confirmation, so each file must be
                // confirmed on its own.
                HasConfirmed = false;
            }
        }
        catch
        {
            // ignore
        }
        finally
        {
            // Exceptions from the file picker are swallowed, and these notifications are raised
            // whether or not a file was chosen.
            RaisePropertyChanged(nameof(CanUpdateFirmware));
            RaisePropertyChanged(nameof(FirmwareUpdateFileName));
            RaisePropertyChanged(nameof(FirmwareUpdateFileInfo));
        }
    }
    
    /// <summary>
    /// All four conditions must hold: no success yet, not running, confirmed, and a file chosen.
    /// </summary>
    public bool CanUpdateFirmware => !IsSuccess && !IsUpdateInProgress && HasConfirmed && !string.IsNullOrEmpty(FirmwareUpdateFileName);
    
    [WCCommand(nameof(UpdateFirmware), nameof(CanUpdateFirmware))]
    public async void UpdateFirmware()
    {
        try
        {
            // Both outcome flags and the error are cleared first, so a retry after a failure
            // reports "In progress" and not "Failed".
            IsSuccess = false;
            IsFailure = false;
            ErrorMessage = "";
            // Setting this also notifies CanUpdateFirmware and CanSetUpdateOptions, which disables
            // both while the update runs.
            IsUpdateInProgress = true;
            ProgressMessage = "Updating firmware";
            RaisePropertyChanged(nameof(UpdateStateMessage));

            var updateTimer = new Stopwatch();
            // Upload progress is throttled to one update every 500 ms, except 100, which always
            // gets through. For example, 37.6 at 620 ms shows 38 and restarts the timer, while
            // 40.2 reported 300 ms later is skipped.
            var uploadUpdateProgress = new Progress<FtpProgress>
            (p =>
            {
                if (p.Progress == 100.0)
                {
                    FileUploadProgressPrecentage = 100;
                }
                else if (updateTimer.ElapsedMilliseconds > 500)
                {
                    FileUploadProgressPrecentage = Math.Round(p.Progress, 0);
                    updateTimer.Restart();
                }
            });

            var deviceUpdateProgress = new Progress<FirmwareUpdateProgress>
            (p =>
            {
                // Status text from the device side is shown as is.
                ProgressStatus = p.Status;
            });

            updateTimer.Start();
            // The call isn't awaited, and completion is signalled later by message. If the service
            // is null, no call is made and the in-progress state remains.
            FirmwareUpdateManagerService?.UpdateDevice(Host, Username, Password, FirmwareUpdateFilePath, ShouldBackupSettings,
                ShouldRestoreSettings,
                uploadUpdateProgress,
                deviceUpdateProgress);
        }
        catch (Exception e)
        {
            CrashLogger?.LogError(e);
            // This catches only exceptions thrown while the update is being started, and shows
            // them with an "Error: " prefix.
            ErrorMessage = "Error: " + e.Message;
            RaisePropertyChanged(nameof(UpdateStateMessage));
        }
    }

    private void OnFirmwareUpdateCompleted(FirmwareUpdateCompletedMesssage messsage)
    {
        // Results other than the two handled here leave every flag unchanged.
        switch (messsage.Result)
        {
            case FirmwareUpdateResult.CompleteSuccess:
                IsSuccess = true;
                IsUpdateInProgress = false;
                break;

            case FirmwareUpdateResult.CompleteFailure:
                IsFailure = true;
                IsUpdateInProgress = false;
                ErrorMessage = messsage?.Error.Message ?? "";
                break;
        }
        RaisePropertyChanged(nameof(UpdateStateMessage));
    }

    public override string NegativeButtonText => "Close";
    protected override Task OnNegativeAsync()
    {
        UsageReporting.ReportUsage("FirmwareUpdateDialogViewModel_Close", "");
        return base.OnNegativeAsync();
    }

    protected override void OnDisposeManaged()
    {
        base.OnDisposeManaged();
        // The guarded unsubscribe takes the token by ref so it can be cleared after use.
        Messenger.UnsubscribeGuarded(ref _FirmwareUpdateCompletedMesssageToken);
    }
}
