/*
 * Writes the configuration's regions under a prefixed "Regions" element with one "Region" child
 * per region, and reads them back. Its serialise and deserialise order values differ, so its place
 * among the serialisers can differ between writing and reading. Both methods are async but contain
 * no awaits, so they finish synchronously.
 */
namespace Panther.Core.Devices.XmlSerializers
{
    using Panther.Core.Extensions;
    using Panther.Core.Model;
    using System.Threading.Tasks;
    using System.Xml.Linq;

    public class RegionsXmlSerializer : XmlSerializerBase
    {
        public override int SerialiseOrder => 1200;

        public override int DeserialiseOrder => 1000;

        protected override async Task OnSerialiseAsync(XElement xParent)
        {
            var xRegionsNode = xParent.CreateAndAddWithPrefix("Regions");
            foreach (var region in Configuration.Regions)
            {
                region.Serialise(xRegionsNode.CreateAndAdd("Region"), SerializerManager);
            }
        }

        protected override async Task OnDeserialiseAsync(XElement xParent)
        {
            var xRegionsNode = xParent.ElementWithPrefix("Regions");
            // If the Regions element is missing, nothing happens. Every child element is read,
            // whatever its name, and existing regions are not cleared. A region is appended only
            // after Deserialise succeeds, so an exception leaves earlier regions in place.
            xRegionsNode?.Elements().ForEach(
                (xRegion) =>
                {
                    var region = Configuration.ModelBuilder.Create<Region>(new { parentConfig = Configuration, windowID = 0 });
                    region.Deserialise(xRegion, SerializerManager, Configuration);
                    Configuration.Regions.Add(region);
                });
        }
    }
}
