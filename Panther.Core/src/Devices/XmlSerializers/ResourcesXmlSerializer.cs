using System.Xml.Linq;

namespace Panther.Core.Devices.XmlSerializers
{
    /// <summary>
    /// Resolutions, IP streams, playlists, fonts and test patterns. The element is named
    /// "Resources" without the parent prefix, since the resources name their own children
    /// "Resources.*" (the embedded default resolution files share that layout).
    /// </summary>
    public class ResourcesXmlSerializer : XmlSerializerBase
    {
        public string ResourcesNodeName = "Resources";

        public override int SerialiseOrder => 700;
        /// <summary>
        /// Read before the slots, whose connectors refer to resolutions by name.
        /// </summary>
        public override int DeserialiseOrder => 700;

        protected override async Task OnSerialiseAsync(XElement xParent)
        {
            var xResources = xParent.CreateAndAdd(ResourcesNodeName);
            this.Configuration.Resources.Serialise(xResources, this.SerializerManager);
        }

        protected override async Task OnDeserialiseAsync(XElement xParent)
        {
            var resources = this.Configuration.Resources;
            resources.Resolutions.Clear();
            resources.IPStreams.Clear();
            resources.Playlists.Clear();
            resources.Fonts.Clear();
            resources.TPGs.Clear();

            resources.Deserialise(xParent.Element(ResourcesNodeName), this.SerializerManager, this.Configuration);
        }
    }
}
