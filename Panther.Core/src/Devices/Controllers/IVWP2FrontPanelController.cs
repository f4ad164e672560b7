/*
 * Front panel controller contract with save and put operations; PutAsync defaults autoAccept to
 * false.
 */
using System.Threading.Tasks;

namespace Panther.Core.Devices.Controllers
{
    // VW PRO2 ONLY...
    public interface IVWP2FrontPanelController : IController, IPushable, IPullableSettings, IPullable, IPushableConfiguration
    {
        Task Save();
        Task PutAsync(bool autoAccept = false);
    }
}
