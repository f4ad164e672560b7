/*
 * Collects canvases for a configuration. Create stores the configuration first, because the shared
 * CanvasOptions is then built through that configuration's model builder.
 */
using Panther.Core.Devices;

namespace Panther.Core.Model
{
    public class CanvasCollection : ObservableNotifiableCollection<Canvas>
    {
        public DeviceConfiguration Configuration { get; set; }

        public CanvasOptions CanvasOptions { get; set; }

        public void Create(DeviceConfiguration configuration)
        {
            Configuration = configuration;
            CanvasOptions = Configuration.ModelBuilder.Create<CanvasOptions>(new { Configuration });
        }
    }
}
