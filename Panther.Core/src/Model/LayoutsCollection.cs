/*
 * Holds the layouts of one device configuration; Create stores that configuration, then builds an
 * OutputsSync from it through the configuration's model builder.
 */
using Panther.Core.Devices;

namespace Panther.Core.Model
{
    public class LayoutsCollection : ObservableNotifiableCollection<Layout>
    {
        public DeviceConfiguration Configuration { get; set; }
        public OutputsSync OutputsSync { get; set; }
        /// <summary>
        /// A null configuration throws here, because its ModelBuilder is read straight after
        /// storing it.
        /// </summary>
        public void Create(DeviceConfiguration configuration)
        {
            Configuration = configuration;
            // Reads Configuration, so it must stay after the assignment above.
            OutputsSync = Configuration.ModelBuilder.Create<OutputsSync>(new { configuration = Configuration });
        }
    }
}
