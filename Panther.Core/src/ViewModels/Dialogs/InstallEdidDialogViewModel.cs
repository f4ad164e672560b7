/*
 * Installs a user EDID file on the connected device. Choosing a file validates its name against
 * the 8.3 .edd form and sets EdidFileNameHasErrors, which CanStartInstall checks together with the
 * file's existence. StartInstall refuses names that match a default EDID and asks before
 * overwriting another existing one. It then uploads the file over FTP to /media/edids, asks the
 * device state to install it, and closes the dialog on success. Errors are shown through
 * ErrorMessage, and the progress flags are cleared at the end.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using MvvmCross;
using Panther.Core.Devices.Controllers;
using Panther.Core.Resources;
using Panther.Core.Services;
using Panther.Core.Stores.IO;

namespace Panther.Core.ViewModels.Dialogs;

public class InstallEdidDialogViewModel : MessageDialogViewModel
{
    private string _status;
    public string Status
    {
        get => _status;
        set
        {
            _status = value;
            RaisePropertyChanged(nameof(Status));
        }
    }
    
    public string _errorMessage;
    public string ErrorMessage
    {
        get => _errorMessage;
        set
        {
            _errorMessage = value;
            RaisePropertyChanged(nameof(ErrorMessage));
        }
    }
    
    #region ------------ EDID properties ------------    
    
    private string _edidFilePath = "";

    public string EdidFilePath
    {
        get => _edidFilePath;
        set
        {
            // The name is validated before the path is stored, and the error state is updated to
            // match.
            var fileName = Mvx.IoCProvider.Resolve<IFileStore>().FileName(value, true);

            if (ValidateEdidFileName(fileName))
            {
                ErrorMessage = "";
                EdidFileNameHasErrors = false;
                RemoveError(nameof(EdidFilePath));
            }
            else
            {
                AddError("Incorrect filename format", nameof(EdidFilePath));
                ErrorMessage = "Incorrect filename format. Must be an 8.3 filename format";
                EdidFileNameHasErrors = true;
            }
            // The path is stored even when invalid, so the view still shows the chosen file while
            // CanStartInstall stays false.
            _edidFilePath = value;
            
            RaisePropertyChanged(nameof(EdidFilePath));
            RaisePropertyChanged(nameof(CanStartInstall));
        }
    }

    public string EdidFileName => Mvx.IoCProvider.Resolve<IFileStore>().FileName(EdidFilePath);

    /// <summary>
    /// All checks must pass: not empty, ending in ".edd" in any case, at most 12 characters, and
    /// matching the pattern of a leading letter, word characters, one character, then edd.
    /// "MONITOR1.EDD" passes, "1MON.edd" fails the pattern, and "LONGNAME12.edd" fails the length
    /// check at 14 characters.
    /// </summary>
    private bool ValidateEdidFileName(string filenameWithExtension)
    {
        bool result = true;
 
        if (string.IsNullOrEmpty(filenameWithExtension))
        {
            result = false;
        }
        
        if (!filenameWithExtension.EndsWith(".edd", StringComparison.CurrentCultureIgnoreCase))
        {
            result = false;
        }

        if (filenameWithExtension.Length > 12)
        {
            result = false;
        }

        string valid = @"^[a-zA-Z]\w*.[eE][dD][dD]$";
        if (!Regex.IsMatch(filenameWithExtension, valid))
        {
            result = false;
        }
        return result;
    }

    private bool _edidFileNameHasErrors = false;
    public bool EdidFileNameHasErrors 
    {
        get => _edidFileNameHasErrors;
        set
        {
            _edidFileNameHasErrors = value;
            RaisePropertyChanged(nameof(EdidFileNameHasErrors));
        }
    }    
    
    #endregion
    
    public override void Start()
    {
        base.Start();

        Title = "Install EDID";
        ButtonOptions = MessageDialogOptions.Negative;
    }

    public override string NegativeButtonText => "Close";
    protected override Task OnNegativeAsync()
    {
        UsageReporting.ReportUsage("InstallEdidDialogViewModel_Cancel", "");
        return base.OnNegativeAsync();
    }

    [WCCommand(nameof(OpenEdidFile))]
    public void OpenEdidFile()
    {
        UsageReporting.ReportUsage("Settings_OpenEdidFile", "");

        try
        {
            var selectedFilename = "";
            var filter = "EDID file (*.edd)|*.edd;";

            bool result = InteractionService.TrySelectSingleFileLoad(ref selectedFilename, "", "Select EDID file to install.", filter);
            if (result)
            {
                EdidFilePath = selectedFilename;
                UsageReporting.ReportUsage("Settings_OpenEdidFile_Opened", selectedFilename);
            }
        }
        catch
        {
            // ignore
        }
    }

    /// <summary>
    /// The existence check runs again each time this is read.
    /// </summary>
    public bool CanStartInstall => !EdidFileNameHasErrors && Mvx.IoCProvider.Resolve<IFileStore>().FileExists(EdidFilePath);

    [WCCommand(nameof(StartInstall), nameof(CanStartInstall))]
    public async Task StartInstall()
    {
        UsageReporting.ReportUsage("InstallUserCertificateDialogViewModel_Accept", "");
        
        // A name that matches a default EDID can't be overwritten, so the user is only warned and
        // the install stops.
        if (CheckForExistingDefaultEdidFileName())
        {
            await InteractionService.ShowContentDialogAsync(LocalStrings.Edid_Overwrite_Warning_Header, LocalStrings.Edid_Overwrite_Default_Warning, MessageDialogOptions.Affirmative);
            return;
        }
        
        if (CheckForExistingEdidFileName())
        {
            var dialogSettings = new DialogSettings();
            dialogSettings.AffirmativeButtonText = "Yes, overwrite EDID";
            var result = await InteractionService.ShowContentDialogAsync(LocalStrings.Edid_Overwrite_Warning_Header, string.Format(LocalStrings.Edid_Overwrite_Warning, EdidFileName), MessageDialogOptions.DestructiveAffirmativeAndNegative, dialogSettings);

            // Only an explicit Negative result stops the install; any other result goes on to
            // overwrite.
            if (result == MessageDialogButtons.Negative) 
            {
                return;
            }
        }

        ShowInProgress = true;
        IsInProgress = true;
        ProgressMessage = LocalStrings.Settings_Edids_InstallingMessage;
        // Progress text is set before the pause so the view can show it.
        ProgressStatus = "Installing";
        
        // Delay to give ui a chance to update
        await Task.Delay(1000);

        var ftpClientService = Mvx.IoCProvider.Resolve<IFtpClientService>();
        // If no FTP service resolves, the error is shown and the progress flags are cleared before
        // returning.
        if (ftpClientService == null)
        {
            ErrorMessage = "Error: Unable to transfer EDID to the device";
            IsInProgress = false;
            ShowInProgress = false;
            return;
        }
        
        try
        {
            var deviceName = DeviceManagerService.DeviceContext.Device.Connection.Name;
            
            // The file is sent to the device named by the current connection.
            var result = await ftpClientService.SendFileToDeviceAsync(deviceName, EdidFilePath, "/media/edids");
            await Task.Delay(1500);
            if (result == FluentFTP.FtpStatus.Success)
            {
                // The device is told to install the EDID only after the transfer reports success.
                await DeviceManagerService.DeviceContext.State.InstallEdidAsync(EdidFileName);
                
                ProgressStatus = "EDID Install complete";

                // Delay to give ui a chance to update
                await Task.Delay(800);
        
                // Close dialog
                AffirmativeAsync();
            }
            else
            {
                ErrorMessage = "Error: EDID transfer failed";
            }
        }
        catch (EdidInstallException e)
        {
            // Both handlers show the exception's message with an "Error: " prefix.
            ErrorMessage = "Error: " + e.Message;
        }
        catch (Exception e)
        {
            ErrorMessage = "Error: " + e.Message;
        }

        // This point is reached on success as well as failure, so the progress display is always
        // cleared.
        IsInProgress = false;
        ShowInProgress = false;
    }

    private bool CheckForExistingDefaultEdidFileName()
    {
        // A default EDID with this file name already exists on the device
        return ConfigurationService.Configuration.Resources.Edids.Any(edid =>
            edid.EdidFileNameWithExtension.Equals(EdidFileName, StringComparison.InvariantCultureIgnoreCase) && edid.IsDefault);
    }

    /// <summary>
    /// Default EDIDs also match this check, but StartInstall tests them first. Both comparisons
    /// ignore case.
    /// </summary>
    private bool CheckForExistingEdidFileName()
    {
        // This file name already exists on the device
        return ConfigurationService.Configuration.Resources.Edids.Any(edid =>
            edid.EdidFileNameWithExtension.Equals(EdidFileName, StringComparison.InvariantCultureIgnoreCase));
    }

}
