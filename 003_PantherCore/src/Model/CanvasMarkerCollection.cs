using Panther.Core.Devices;
using Panther.Core.Extensions;
using Panther.Core.Interfaces;
using Panther.Core.Messengers.Messages.Models;
using Panther.Core.Messengers.Payloads.Models;
using Panther.Core.Messengers.Subscriptions;
using Panther.Core.Model.Markers;

namespace Panther.Core.Model
{
    /// <summary>
    /// Markers for a canvas; it only needs the configuration.
    /// </summary>
    public class CanvasMarkerCollection : VersionedObservableNotifiableCollection<Markers.Marker>
    {
        public void Create(DeviceConfiguration configuration)
        {
            Configuration = configuration;
        }
    }
}
