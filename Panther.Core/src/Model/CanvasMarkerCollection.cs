/*
 * Holds a canvas's markers. Create only stores the configuration in the inherited Configuration
 * property.
 */
using Panther.Core.Devices;
using Panther.Core.Extensions;
using Panther.Core.Model.Markers;

namespace Panther.Core.Model
{
    public class CanvasMarkerCollection : VersionedObservableNotifiableCollection<Markers.Marker>
    {
        public void Create(DeviceConfiguration configuration)
        {
            Configuration = configuration;
        }
    }
}
