/*
 * Writes the configuration's shared canvas options as one CanvasOptions element under the parent
 * and reads them back into the existing options object, with order value 1160 in both directions.
 */
using System.Xml.Linq;

namespace Panther.Core.Devices.XmlSerializers
{
    /// <summary>
    /// The options shared by all canvases.
    /// </summary>
    public class CanvasOptionsXmlSerializer : XmlSerializerBase
    {
        public override int SerialiseOrder => 1160;
        public override int DeserialiseOrder => 1160;

        protected override async Task OnSerialiseAsync(XElement xParent)
        {
            var xCanvasOptions = xParent.CreateAndAddWithPrefix("CanvasOptions");
            this.Configuration.Canvases.CanvasOptions.Serialise(xCanvasOptions, this.SerializerManager);
        }

        protected override async Task OnDeserialiseAsync(XElement xParent)
        {
            // A file without the element leaves the current options untouched. The options object
            // is loaded in place, not rebuilt as canvases are.
            if (xParent.ElementWithPrefix("CanvasOptions") is { } xCanvasOptions)
            {
                this.Configuration.Canvases.CanvasOptions.Deserialise(xCanvasOptions, this.SerializerManager, this.Configuration);
            }
        }
    }
}
