/*
 * Holds the current device configuration and loads it blank, from an object, or from a file while
 * reporting string progress; saves to a file; exposes editor size settings.
 */
using Panther.Core.Devices;
using System;
using System.Threading.Tasks;

namespace Panther.Core.Services
{
    public interface IConfigurationService
    {
        DeviceConfiguration Configuration { get; }
        Task LoadBlankAsync();
        Task LoadAsync(DeviceConfiguration configuration);
        Task LoadAsync(string filename, IProgress<string> progress);
        Task SaveAsync(string filename);
        int CenterCrossWidth { get; }
        int CenterCrossHeight { get; }
        /// <summary>
        /// Centre-cross sizes and the text zoom limit are get-only ints.
        /// </summary>
        int EditorMaxTextZoom { get; }
    }
}
