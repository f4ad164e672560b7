/*
 * Discovers Garvevik1 encoder units through the UnitAccess monitor singleton, keeps an Encoder100
 * model for each accepted unit, and sends start, stop and settings changes back to them. Progress
 * reports flow into UnitProgressHandler. It records every added unit and turns qualifying updated
 * units into Encoder100 models announced over the messenger. Monitoring state lives in
 * _initialised and _paused: Initialise starts a stopped monitor, resumes a paused one or leaves a
 * running one alone, StopMonitorService pauses it, and Terminate disposes UnitAccess.Instance so
 * that RefreshMonitorService can start afresh and re-add known units by address. PreviewStream
 * runs one external preview process at a time.
 */
using Garvevik.Types;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Extensions;
using Panther.Core.Model;
using Panther.Core.MVVM;
using Panther.Core.Services;
using Panther.Core.ViewModels.Dialogs.Mediabrowser.MediaProviderViewModels;
using Panther.Streaming.Core;
using SV2Client;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Panther.WPF.Services;

public class Encoder100Service : ObservableObject, IEncoder100Service
{
    IMvxMessenger _messenger;
    /// <summary>
    /// Password written into the shared UnitAccess.Instance.GarvevikPassword before device and
    /// monitor calls, and the new password SetEnvironment gives to units that do not report admin
    /// privileges.
    /// </summary>
    readonly string _environment = "<DEVICE_PASSWORD>";
    
    /// <summary>
    /// Created anew by each StartMonitorService call. Progress&lt;T&gt; runs UnitProgressHandler on
    /// the SynchronizationContext current at construction, or on the thread pool if there is none.
    /// Terminate unregisters this same instance.
    /// </summary>
    Progress<UnitProgressSnapshot> _progress;
    private readonly string _previewAppName = $"mpv.exe";
    /// <summary>
    /// _initialised and _paused together give three states. Neither set means never started or
    /// terminated. Only _initialised means monitoring. Both set means stopped by StopMonitorService
    /// and resumable.
    /// </summary>
    private bool _initialised;
    private bool _paused;
    IVendorService _vendorService;
    List<Encoder100> _allEncoders;
    /// <summary>
    /// Snapshots of every unit reported as Added, encoder or not; RefreshMonitorService re-adds
    /// them by address after a restart.
    /// </summary>
    List<UnitSnapshot> AllDevices = new();
    /// <summary>
    /// The last process started by PreviewStream; TerminatePreviewProcess kills it if it is still
    /// running.
    /// </summary>
    private Process _previewProcess;

    public Encoder100ModelFactory Factory { get; set; } = new Encoder100ModelFactory();
    
    public Encoder100Service(IMvxMessenger messenger, IVendorService vendorService)
    {
        _messenger = messenger;
        _vendorService = vendorService;
        _allEncoders = new List<Encoder100>();
    }

    /// <summary>
    /// Returns false without touching the monitor when the vendor disallows discovery. Otherwise a
    /// running monitor returns true at once, and a paused one is resumed, falling back to a full
    /// refresh if resuming throws. A never-started or terminated monitor is started.
    /// </summary>
    public async Task<bool> Initialise()
    {
        if (!_vendorService.Vendor.AllowEncoder100Discovery)
        {
            return false;
        }

        if(_initialised && !_paused)
        {
            return true;
        }

        if (_initialised && _paused)
        {
            return await AttemptResumeMonitor();
        }

        return StartMonitorService();
    }

    /// <summary>
    /// StartMonitoringAsync is fired and forgotten, so true only means the start was issued; a
    /// later failure inside it is not reported here.
    /// </summary>
    private bool StartMonitorService()
    {
        _progress = new Progress<UnitProgressSnapshot>(UnitProgressHandler);
        _initialised = false;
        _paused = false;
        
        UnitAccess.Instance.Monitor.RegisterProgress(_progress);
        UnitAccess.Instance.StartMonitoringAsync(CancellationToken.None).Forget();
        _initialised = true;

        return _initialised;
    }

    /// <summary>
    /// Any exception from resuming falls back to RefreshMonitorService, which terminates, starts
    /// monitoring again and re-adds the units found so far.
    /// </summary>
    private async Task<bool> AttemptResumeMonitor()
    {
        try
        {
            await ResumeMonitorService();
            return true;
        }
        catch (Exception e)
        {
            return await RefreshMonitorService();
        }
    }

    /// <summary>
    /// Only Updated and Added reports change state here. Removed, Polled and Depolled are ignored,
    /// so only RemoveDevice takes entries out of AllEncoders.
    /// </summary>
    private void UnitProgressHandler(UnitProgressSnapshot obj)
    {
        switch (obj.ProgressType)
        {
            case UnitSnapshotProgressType.Updated:
                {
                    // Only Garvevik1 units that report encoder capabilities and carry context data
                    // can become an Encoder100.
                    if (obj.Snapshot.Context is not null && obj.Snapshot.Urn == UnitURN.Garvevik1 && obj.Snapshot.Capabilities == UnitCapabilities.Encoder)
                    {
                        // Units are matched by the snapshot Uuid against Encoder100.SerialNumber,
                        // so a known unit is updated in place and not added a second time.
                        var encoder = AllEncoders.FirstOrDefault(d => obj.Snapshot.Uuid == d.SerialNumber);
                        if (encoder == null)
                        {
                            // A unit that fails the EDID check is not stored, so it is checked
                            // again on each later Updated report.
                            if(this.CheckValidEncoder100Encoder(obj.Snapshot))
                            {
                                var newEncoder = Factory.Create(obj.Snapshot);
                                AllEncoders.Add(newEncoder);
                                // The model is added before the message is published, so
                                // subscribers already find it in AllEncoders.
                                _messenger.Publish<Encoder100DiscoveredMessage>(new(this, newEncoder));
                            }
                        }
                        else
                        {
                            Encoder100Helper.UpdateEncoder(obj.Snapshot, encoder);
                        }
                    }
                    
                    break;
                }

                case UnitSnapshotProgressType.Added:
                    // Every added unit is recorded here, encoders included; RefreshMonitorService
                    // uses this list to re-add units after a restart.
                    AllDevices.Add(obj.Snapshot);
                    break;
                case UnitSnapshotProgressType.Removed:
                    break;
                case UnitSnapshotProgressType.Polled:
                    break;
                case UnitSnapshotProgressType.Depolled:
                    break;
        }
    }

    /// <summary>
    /// Accepts a unit only when its settings are EncoderSettingsData and the EDID parsed from
    /// HdmiInEdid reports the manufacturer string "TVO"; any other settings type or manufacturer
    /// gives false.
    /// </summary>
    private bool CheckValidEncoder100Encoder(UnitSnapshot snapshot)
    {
        var settings = (snapshot.Context as ContextData).Settings;

        if (settings is EncoderSettingsData encoderSettingsData)
        {
            if (Edid.FromByteArray(encoderSettingsData.HdmiInEdid).Manufacturer == "TVO")
            {
                return true;
            }
        }

        return false;
    }
    
    public List<Encoder100> AllEncoders => _allEncoders;
    
    /// <summary>
    /// Value becomes Success only when every returned item succeeded. On partial failure Value
    /// stays as created and each failed item is appended to Details; for example, source Video with
    /// value Error adds "Video[Error]." and a line break. An exception is logged and swallowed, so
    /// the caller gets the result as built so far. The 30-second token starts before
    /// SetEnvironment, so that call's time counts toward the limit.
    /// </summary>
    private async Task<Encoder100Result> SendSettingsToEncoder(UnitSnapshot encoder, EncoderSettingsData encoderSettingsData)
    {
        var result = new Encoder100Result();
        UnitAccess.Instance.GarvevikPassword = _environment;
        using var timeoutCancelTokenSource = new CancellationTokenSource(TimeSpan.FromSeconds(30));
        try
        {
            // The return value of SetEnvironment is ignored; settings are sent whether or not the
            // password change ran or succeeded.
            await SetEnvironment(encoder);
            var results = await UnitAccess.Instance.GarvevikController.SetSettingsAsync(encoder.Uuid, encoder.Uri, encoderSettingsData, timeoutCancelTokenSource.Token);
            if(results.Item1.IsCompleteSuccess())
            {
                result.Value = Panther.Core.Model.ResultValue.Success;
            }
            else
            {
                foreach(var r in results.Item1.Where(r => r.IsSuccess == false))
                    result.Details += r.Source + "[" + r.Value +"]." + "\r\n";
            }
        }
        catch(Exception e)
        {
            MvvmCross.MvxOldLog.TaggedError("IPS", $" {this}.SendSettingsToEncoder: {encoder.Uuid} {encoder.Uri} {result.Details}");
        }
        // This check runs after the try block whatever happened inside it, so once 30 seconds have
        // passed, Value becomes Failed and "RequestTimeout" is appended even over an earlier
        // Success.
        if(timeoutCancelTokenSource.Token.IsCancellationRequested)
        {
            result.Value = Panther.Core.Model.ResultValue.Failed;
            result.Details += "RequestTimeout";
        }
       
        return result;
    }

    
    /// <summary>
    /// Reads the unit's privileges with the stored password. When the unit does not report admin,
    /// it changes the unit's password from a default value to the stored one and returns whether
    /// that worked. A unit that already reports admin returns false, so false means either that no
    /// change was needed or that the change failed. Both calls use CancellationToken.None, so no
    /// timeout applies.
    /// </summary>
    public async Task<bool> SetEnvironment(UnitSnapshot encoder)
    {
        UnitAccess.Instance.GarvevikPassword = _environment;
        var privilegesData = await UnitAccess.Instance.GarvevikController.GetUserPrivilegesAsync(encoder.Uuid, encoder.Uri, CancellationToken.None);
        if (!privilegesData.IsAdmin)
        {
            var res = await UnitAccess.Instance.GarvevikController.ChangeDevicePasswordAsync(encoder.Uuid, encoder.Uri, "<DEFAULT_DEVICE_PASSWORD>", _environment, CancellationToken.None);
            return res.IsSuccess;
        }

        return false;
    }

    /// <summary>
    /// Finds the live unit in the monitor by matching its Uuid to the model's SerialNumber; if none
    /// matches, a new Encoder100Result is returned without any device call. Action is set on the
    /// object DeepClone returns, not on the snapshot's own Settings reference, before sending.
    /// </summary>
    public async Task<Encoder100Result> StopEncoding(Encoder100 encoder)
    {
        
        var sv2encoder = UnitAccess.Instance.Monitor.Units.FirstOrDefault(u => u.Uuid == encoder.SerialNumber);
        var encoderResult = new Encoder100Result();

        if(sv2encoder != null)
        {
            var settings = (sv2encoder.Context as ContextData).Settings.DeepClone() as EncoderSettingsData;
            settings.Action = StreamAction.Stop;
            encoderResult = await SendSettingsToEncoder(sv2encoder, settings);
        }
        return encoderResult;
    }

    /// <summary>
    /// Same lookup and send as StopEncoding, with Action set to Start.
    /// </summary>
    public async Task<Encoder100Result> StartEncoding(Encoder100 encoder)
    {
        var sv2encoder = UnitAccess.Instance.Monitor.Units.FirstOrDefault(u => u.Uuid == encoder.SerialNumber);
        var encoderResult = new Encoder100Result();
        if (sv2encoder != null)
        {
            var settings = (sv2encoder.Context as ContextData).Settings.DeepClone() as EncoderSettingsData;
            settings.Action = StreamAction.Start;
            encoderResult = await SendSettingsToEncoder(sv2encoder, settings);
        }
        return encoderResult;
    }

    /// <summary>
    /// Unlike StartEncoding and StopEncoding, this leaves Action as the cloned settings carry it.
    /// Only what Encoder100Helper.UpdateGarvevikEncoderSettings changes from the model is sent.
    /// </summary>
    public async Task<Encoder100Result>UpdateEncoderSettings(Encoder100 encoder)
    {
        var sv2encoder = UnitAccess.Instance.Monitor.Units.FirstOrDefault(u => u.Uuid == encoder.SerialNumber);
        var encoderResult = new Encoder100Result();
        if (sv2encoder != null)
        {
            var settings = (sv2encoder.Context as ContextData).Settings.DeepClone() as EncoderSettingsData;
            Encoder100Helper.UpdateGarvevikEncoderSettings(settings, encoder);
            encoderResult = await SendSettingsToEncoder(sv2encoder, settings);
        }
        return encoderResult;
        
    }

    /// <summary>
    /// Removes the unit from the monitor with a 30-second timeout, then drops it from AllEncoders
    /// and AllDevices. An exception from the removal is rethrown before either list changes, and a
    /// model with no matching monitored unit stays in AllEncoders.
    /// </summary>
    public async Task RemoveDevice(Encoder100 encoder)
    {
        var device = UnitAccess.Instance.Monitor.Units.FirstOrDefault(u => u.Uuid == encoder.SerialNumber);
        
        if (device != null)
        {
            var settings = (device.Context as ContextData).Settings.DeepClone() as EncoderSettingsData;
            settings.Action = StreamAction.Start;

            using var timeoutCancelTokenSource = new CancellationTokenSource(TimeSpan.FromSeconds(30));
            try
            {
                UnitAccess.Instance.GarvevikPassword = _environment;
                await UnitAccess.Instance.Monitor.RemoveUnitAsync(device.Uuid, timeoutCancelTokenSource.Token);
                AllEncoders.Remove(encoder);
                AllDevices.Remove(device);
            }
            catch (Exception ex)
            {
                throw;
            }
            
        }
    }

    /// <summary>
    /// Returns false when no monitored unit matches the serial number; otherwise it returns the
    /// reboot call's IsSuccess, and exceptions pass to the caller.
    /// </summary>
    public async Task<bool> RebootDevice(Encoder100 encoder)
    {
        var device = UnitAccess.Instance.Monitor.Units.FirstOrDefault(u => u.Uuid == encoder.SerialNumber);
        if (device != null)
        {
            using var timeoutCancelTokenSource = new CancellationTokenSource(TimeSpan.FromSeconds(30));
            UnitAccess.Instance.GarvevikPassword = _environment;
            var rebootResult = await UnitAccess.Instance.GarvevikController.RebootAsync(device.Uuid, device.Uri, timeoutCancelTokenSource.Token);
            return rebootResult.IsSuccess;
        }
        return false;
    }

    /// <summary>
    /// The result is only that of StartMonitorService; a unit that fails to be re-added by address
    /// does not change it.
    /// </summary>
    public async Task<bool> RefreshMonitorService()
    {
        if (!_vendorService.Vendor.AllowEncoder100Discovery)
        {
            return false;
        }

        // Terminate disposes UnitAccess.Instance and unregisters progress before monitoring starts
        // again; the new monitor holds only units added by address, so the units found so far are
        // added to it again.
        var devices = AllDevices.ToList();
        // AllDevices is emptied here, so only Added reports after the restart put units back into
        // it.
        AllDevices.Clear();
        await Terminate();
        
        var started = StartMonitorService();
        foreach (var device in devices)
            await FindByIpAddress(device.Uri.Authority);

        return started;
    }

    /// <summary>
    /// A malformed address makes the Uri constructor throw. That, or any failure inside
    /// TryAddUnitAsync, is returned as false; otherwise the monitor's own answer is returned,
    /// within a 30-second timeout.
    /// </summary>
    public async Task<bool> FindByIpAddress(string ipAddress)
    {
        // TryAddUnitAsync receives the Garvevik1 URN rather than a real serial number. The address
        // is always tried over https.
        var serialNumber = UnitURN.Garvevik1;
        var uText = $"https://{ipAddress}";
        using var timeoutCancelTokenSource = new CancellationTokenSource(TimeSpan.FromSeconds(30));
        try
        {
            var uri = new Uri(uText);
            return await UnitAccess.Instance.Monitor.TryAddUnitAsync(serialNumber, uri, timeoutCancelTokenSource.Token);
        }
        catch(Exception e)
        {
            return false;
        }
    }
    
    /// <summary>
    /// Stops monitoring, unregisters the progress handler, disposes UnitAccess.Instance and kills
    /// any preview before clearing both flags. If StopMonitorService throws, the remaining steps
    /// are skipped and the flags keep their values.
    /// </summary>
    public async Task Terminate()
    {
        if (!_vendorService.Vendor.AllowEncoder100Discovery)
        {
            return;
        }

        await StopMonitorService();
            
        UnitAccess.Instance.Monitor.UnregisterProgress(_progress);
        UnitAccess.Instance.Dispose();
        TerminatePreviewProcess();
        _initialised = false;
        _paused = false;
    }

    public async Task StopMonitorService()
    {
        if (!_vendorService.Vendor.AllowEncoder100Discovery)
        {
            return;
        }

        // Allows five seconds for the monitor to stop. _paused is set only if stopping did not
        // throw, after which Initialise resumes instead of restarting.
        using var timeoutCancelTokenSource = new CancellationTokenSource(TimeSpan.FromSeconds(5));
        await UnitAccess.Instance.StopMonitoringAsync(timeoutCancelTokenSource.Token);
        _paused = true;
    }

    /// <summary>
    /// An exception from StartMonitoringAsync propagates and leaves _paused set;
    /// AttemptResumeMonitor catches it and falls back to a full refresh.
    /// </summary>
    public async Task ResumeMonitorService()
    {
        if (!_vendorService.Vendor.AllowEncoder100Discovery)
        {
            return;
        }

        using var timeoutCancelTokenSource = new CancellationTokenSource(TimeSpan.FromSeconds(30));
        await UnitAccess.Instance.StartMonitoringAsync(timeoutCancelTokenSource.Token);
        _paused = false;
    }

    public void PreviewStream(string streamAddress, string encoderName)
    {
        TerminatePreviewProcess();
        var safeName = encoderName?.Replace("\"", string.Empty);
        var safeAddress = streamAddress?.Replace("\"", string.Empty);
        var process = new ProcessStartInfo(AppDomain.CurrentDomain.BaseDirectory + @"StreamPreviewApp\" + _previewAppName, $" --title=\"{safeName} [{safeAddress}]\" \"{safeAddress}\""){
            WindowStyle = ProcessWindowStyle.Normal,
            UseShellExecute = true
        };
        _previewProcess = Process.Start(process);
    }

    /// <summary>
    /// Only a process that has not exited is killed, and the field still refers to the old process
    /// afterwards.
    /// </summary>
    private void TerminatePreviewProcess()
    {
        if (_previewProcess != null && !_previewProcess.HasExited )
        {
            _previewProcess.Kill();
        }
    }
}
