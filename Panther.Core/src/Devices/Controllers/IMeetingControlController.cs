/*
 * Asynchronous meeting control: lobby, preset recall, presenter thumbnail and fullscreen views,
 * and customising a preset with presenter letters.
 */
using System.Threading.Tasks;

namespace Panther.Core.Devices.Controllers
{
    public interface IMeetingControlController : IController, IPushable, IPullable, IPushableConfiguration
    {
        Task LobbyAsync();
        Task PresetAsync(int preset);
        Task PresentThumbnailsAsync(string presenterLetter);
        Task PresentFullscreenAsync(string presenterLetter);
        Task CustomizePresetAsync(int preset, string[] presenterLetters);
    }
}
