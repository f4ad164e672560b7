/*
 * Manages a set of encoders: initialise and terminate, start, stop or update encoding with an
 * Encoder100Result, remove or reboot a device, find one by IP address, control a monitor service,
 * and preview a stream by address. AllEncoders is a get-only List.
 */
using Panther.Core.Model;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Panther.Core.Services
{
    public interface IEncoder100Service
    {
        Task<bool> Initialise();
        Task Terminate();
        Task<Encoder100Result> StopEncoding(Encoder100 encoder);
        Task<Encoder100Result> StartEncoding(Encoder100 encoder);
        Task<Encoder100Result> UpdateEncoderSettings(Encoder100 encoder);
        Task RemoveDevice(Encoder100 encoder);
        Task<bool> RebootDevice(Encoder100 encoder);
        List<Encoder100> AllEncoders { get; }
        Task<bool> RefreshMonitorService();
        Task<bool> FindByIpAddress(string ipAddress);
        /// <summary>
        /// StopMonitorService pairs with ResumeMonitorService; RefreshMonitorService reports its
        /// outcome as a bool.
        /// </summary>
        Task StopMonitorService();
        Task ResumeMonitorService();
        void PreviewStream(string streamAddress, string encoderName);
    }
}
