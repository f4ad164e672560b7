/*
 * Writes the markers of every canvas into one section and, on reading, rebuilds them and puts each
 * back on its own canvas. Deserialising empties every canvas's marker list, then builds one marker
 * per element through the factory, chosen by the MarkerType attribute. Each marker reads itself,
 * takes its canvas's pixel scale and is then added to that canvas.
 */
using System.Xml.Linq;
using Panther.Core.Model.Markers;

namespace Panther.Core.Devices.XmlSerializers
{
    /// <summary>
    /// The markers of every canvas in one list; each goes back onto the canvas it names.
    /// </summary>
    public class MarkersXmlSerializer : XmlSerializerBase
    {
        public string MarkersNodeName = "Markers";
        public string MarkerNodeName = "Marker";

        private readonly MarkerFactory _markerFactory = new();

        public override int SerialiseOrder => 1050;
        public override int DeserialiseOrder => 1050;

        protected override async Task OnSerialiseAsync(XElement xParent)
        {
            var xMarkers = xParent.CreateAndAddWithPrefix(MarkersNodeName);
            foreach (var marker in this.Configuration.AllMarkers)
            {
                marker.Serialise(xMarkers.CreateAndAdd(MarkerNodeName), this.SerializerManager);
            }
        }

        protected override async Task OnDeserialiseAsync(XElement xParent)
        {
            // Markers are cleared on all canvases before the section is checked, so a file without
            // markers leaves every canvas with none.
            foreach (var canvas in this.Configuration.Canvases)
            {
                canvas.Markers.Clear();
            }

            var xMarkers = xParent.ElementWithPrefix(MarkersNodeName);
            if (xMarkers is null)
            {
                return;
            }

            foreach (var xMarker in xMarkers.Elements(MarkerNodeName))
            {
                // An unknown or missing MarkerType makes the factory return null, and that element
                // is skipped.
                var marker = _markerFactory.Create(this.Configuration.ModelBuilder, xMarker.Attribute(nameof(Marker.MarkerType))?.Value,
                    new { configuration = this.Configuration, number = 0 });
                if (marker == null)
                {
                    continue;
                }

                marker.Deserialise(xMarker, this.SerializerManager, this.Configuration);
                // The pixel sizes are set after Deserialise because the marker's canvas is only
                // known once it has read itself; they come from the canvas, not from the file.
                marker.PhysicalXPixelSize = marker.Canvas.PixelScaleX;
                marker.PhysicalYPixelSize = marker.Canvas.PixelScaleY;
                marker.Canvas.Markers.Add(marker);
            }
        }
    }
}
