/*
 * Saves each canvas as a Canvas element inside one Canvases element. On load, it replaces the
 * configuration's canvases with new ones read from the file.
 */
using System.Xml.Linq;
using Panther.Core.Model;

namespace Panther.Core.Devices.XmlSerializers
{
    public class CanvasesXmlSerializer : XmlSerializerBase
    {
        public string CanvasesNodeName = "Canvases";
        public string CanvasNodeName = "Canvas";

        public override int SerialiseOrder => 1000;
        /// <summary>
        /// After the windows and layouts, which a canvas lists by name.
        /// </summary>
        public override int DeserialiseOrder => 1000;

        protected override async Task OnSerialiseAsync(XElement xParent)
        {
            var xCanvases = xParent.CreateAndAddWithPrefix(CanvasesNodeName);
            foreach (var canvas in this.Configuration.Canvases)
            {
                canvas.Serialise(xCanvases.CreateAndAdd(CanvasNodeName), this.SerializerManager);
            }
        }

        protected override async Task OnDeserialiseAsync(XElement xParent)
        {
            // Clearing first makes a load replace the canvases rather than add to those already
            // present.
            this.Configuration.Canvases.Clear();

            foreach (var xCanvas in xParent.ElementWithPrefix(CanvasesNodeName).Elements(CanvasNodeName))
            {
                // Built through ModelBuilder so the unit's builder can supply its own Canvas
                // class; it is created with number 0, and its fields are then filled from the
                // element.
                var canvas = this.Configuration.ModelBuilder.Create<Canvas>(new { configuration = this.Configuration, number = 0 });
                canvas.Deserialise(xCanvas, this.SerializerManager, this.Configuration);
                // Added only after deserialising, so the collection receives canvases that are
                // already filled in.
                this.Configuration.Canvases.Add(canvas);
            }
        }
    }
}
