/*
 * Implements IEncoder100Service without discovering or contacting any device. Initialise creates
 * an empty AllEncoders list, and Terminate sets it back to null. The encoding calls return null
 * results, RebootDevice and RefreshMonitorService return false, and FindByIpAddress returns true.
 */
using Panther.Core.Model;
using Panther.Core.MVVM;
using Panther.Core.Services;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Panther.WPF.Services;

public class FakeEncoder100Service : ObservableObject, IEncoder100Service
{

    /// <summary>
    /// Null until Initialise runs and again after Terminate, so callers reading AllEncoders at
    /// those times get null.
    /// </summary>
    List<Encoder100> _allEncoders;
    public FakeEncoder100Service()
    {
    }
    
    public List<Encoder100> AllEncoders => _allEncoders;

    /// <summary>
    /// Completes with a null result rather than an Encoder100Result, as do StartEncoding and
    /// UpdateEncoderSettings.
    /// </summary>
    public async Task<Encoder100Result> StopEncoding(Encoder100 encoder)
    {
        return null;
    }

    public async Task<Encoder100Result> StartEncoding(Encoder100 encoder)
    {
        return null;
    }

    public async Task<Encoder100Result> UpdateEncoderSettings(Encoder100 encoder)
    {
        return null;
    }

    public async Task RemoveDevice(Encoder100 encoder)
    {
        
    }

    public async Task<bool> RebootDevice(Encoder100 encoder)
    {
        return false;
    }

    public async Task<bool> Initialise()
    {
        AddFakeEncodersToDeviceList();
        _allEncoders = new List<Encoder100>();
        return true;
    }

    /// <summary>
    /// The info and settings objects built here stay in local variables. Nothing reaches
    /// AllEncoders, which Initialise then sets to a new empty list.
    /// </summary>
    private void AddFakeEncodersToDeviceList()
    {
        var encoderInfo = new Garvevik.Types.EncoderInfoData()
        {
            DeviceType = Garvevik.Types.DeviceType.Encoder,
            StreamAddress = @"rtsp://192.168.0.151/"
        };
        var encoderSettings = new Garvevik.Types.EncoderSettingsData()
        {
            FriendlyName = @"My Encoder"
        };
    }

    public async Task Terminate()
    {
        _allEncoders = null;
    }

    public async Task<bool> RefreshMonitorService()
    {
        return false;
    }

    public async Task<bool> FindByIpAddress(string ipAddress)
    {
        return true;
    }

    public async Task StopMonitorService()
    {
    }

    public async Task ResumeMonitorService()
    {
    }

    public void PreviewStream(string streamAddress, string encoderName)
    {
        
    }
}
