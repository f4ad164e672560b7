using System.Xml.Linq;

namespace Panther.Core.Devices.XmlSerializers
{
    /// <summary>
    /// How the outputs lock their frames, shared by all layouts.
    /// </summary>
    public class OutputsSyncXmlSerializer : XmlSerializerBase
    {
        public override int SerialiseOrder => 1150;
        /// <summary>
        /// After the slots, since the lock source is an input.
        /// </summary>
        public override int DeserialiseOrder => 1150;

        protected override async Task OnSerialiseAsync(XElement xParent)
        {
            var xOutputsSync = xParent.CreateAndAddWithPrefix("OutputsSync");
            this.Configuration.Layouts.OutputsSync.Serialise(xOutputsSync, this.SerializerManager);
        }

        protected override async Task OnDeserialiseAsync(XElement xParent)
        {
            if (xParent.ElementWithPrefix("OutputsSync") is { } xOutputsSync)
            {
                this.Configuration.Layouts.OutputsSync.Deserialise(xOutputsSync, this.SerializerManager, this.Configuration);
            }
        }
    }
}
