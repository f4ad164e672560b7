using System.Xml.Linq;

namespace Panther.Core.Devices.XmlSerializers
{
    /// <summary>
    /// The meeting control: the view shown and the current preset and presenter.
    /// </summary>
    public class MWPMControlXmlSerializer : XmlSerializerBase
    {
        public override int SerialiseOrder => 1350;
        /// <summary>
        /// After the storyboards, since the current preset is one of them.
        /// </summary>
        public override int DeserialiseOrder => 1350;

        protected override async Task OnSerialiseAsync(XElement xParent)
        {
            var xControl = xParent.CreateAndAddWithPrefix("Control");
            this.Configuration.Control.Serialise(xControl, this.SerializerManager);
        }

        protected override async Task OnDeserialiseAsync(XElement xParent)
        {
            if (xParent.ElementWithPrefix("Control") is { } xControl)
            {
                this.Configuration.Control.Deserialise(xControl, this.SerializerManager, this.Configuration);
            }
        }
    }
}
