/*
 * Saves the configuration's layouts as one child element each, and on reading replaces the whole
 * list with layouts built from the file. Each layout is created through the model builder with
 * number 0 and is then filled by its own Deserialise, which is given the configuration.
 */
using System.Xml.Linq;
using Panther.Core.Model;

namespace Panther.Core.Devices.XmlSerializers
{
    public class LayoutsXmlSerializer : XmlSerializerBase
    {
        public string LayoutsNodeName = "Layouts";
        public string LayoutNodeName = "Layout";

        public override int SerialiseOrder => 950;
        /// <summary>
        /// After the slots, since a layout lists the outputs it holds, and before the canvases,
        /// which list their layouts.
        /// </summary>
        public override int DeserialiseOrder => 950;

        protected override async Task OnSerialiseAsync(XElement xParent)
        {
            var xLayouts = xParent.CreateAndAddWithPrefix(LayoutsNodeName);
            foreach (var layout in this.Configuration.Layouts)
            {
                layout.Serialise(xLayouts.CreateAndAdd(LayoutNodeName), this.SerializerManager);
            }
        }

        protected override async Task OnDeserialiseAsync(XElement xParent)
        {
            // The list is cleared first, so loaded layouts are never merged with ones already
            // present.
            this.Configuration.Layouts.Clear();

            foreach (var xLayout in xParent.ElementWithPrefix(LayoutsNodeName).Elements(LayoutNodeName))
            {
                // Layouts have a single class, so unlike labels or guide lines there is no factory
                // and no type attribute, and no element is skipped.
                var layout = this.Configuration.ModelBuilder.Create<Layout>(new { configuration = this.Configuration, number = 0 });
                layout.Deserialise(xLayout, this.SerializerManager, this.Configuration);
                this.Configuration.Layouts.Add(layout);
            }
        }
    }
}
