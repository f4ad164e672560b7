/*
 * Controller contract that asynchronously exchanges one region for another.
 */
using System.Threading.Tasks;
using Panther.Core.Model;

namespace Panther.Core.Devices.Controllers
{
    public interface IRegionController : IController, IPushable, IPullable
    {
        Task ExchangedRegions(Region currentRegion, Region newRegion);
    }
}
