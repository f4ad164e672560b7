/*
 * Writes the guide lines of every canvas into one section and, on reading, rebuilds them and puts
 * each back on its own canvas. Serialising walks Configuration.AllGuideLines and lets each guide
 * line fill its own child element. Deserialising first empties every canvas's list, then builds
 * one guide line per element through the factory, chosen by the GuideLineType attribute, and lets
 * it read itself.
 */
using System.Xml.Linq;
using Panther.Core.Model;

namespace Panther.Core.Devices.XmlSerializers
{
    /// <summary>
    /// The guide lines of every canvas in one list; each goes back onto the canvas it names.
    /// </summary>
    public class GuideLinesXmlSerializer : XmlSerializerBase
    {
        public string GuideLinesNodeName = "GuideLines";
        public string GuideLineNodeName = "GuideLine";

        private readonly GuideLineFactory _guideLineFactory = new();

        public override int SerialiseOrder => 1060;
        public override int DeserialiseOrder => 1060;

        protected override async Task OnSerialiseAsync(XElement xParent)
        {
            var xGuideLines = xParent.CreateAndAddWithPrefix(GuideLinesNodeName);
            foreach (var guideLine in this.Configuration.AllGuideLines)
            {
                guideLine.Serialise(xGuideLines.CreateAndAdd(GuideLineNodeName), this.SerializerManager);
            }
        }

        protected override async Task OnDeserialiseAsync(XElement xParent)
        {
            // Every canvas is emptied before the section is looked for, so a file without guide
            // lines leaves all canvases with none rather than keeping the old ones.
            foreach (var canvas in this.Configuration.Canvases)
            {
                canvas.GuideLines.Clear();
            }

            var xGuideLines = xParent.ElementWithPrefix(GuideLinesNodeName);
            if (xGuideLines is null)
            {
                return;
            }

            foreach (var xGuideLine in xGuideLines.Elements(GuideLineNodeName))
            {
                // The factory picks the class from the GuideLineType attribute (null when it is
                // absent); when it returns null the element is skipped.
                var guideLine = _guideLineFactory.Create(this.Configuration.ModelBuilder, xGuideLine.Attribute(nameof(GuideLine.GuideLineType))?.Value,
                    new { configuration = this.Configuration, number = 0 });
                if (guideLine == null)
                {
                    continue;
                }

                guideLine.Deserialise(xGuideLine, this.SerializerManager, this.Configuration);
                // Canvas is read only after Deserialise, which is given the configuration, so the
                // guide line is added to the canvas its element names.
                guideLine.Canvas.GuideLines.Add(guideLine);
            }
        }
    }
}
