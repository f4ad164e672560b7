using System.Xml.Linq;
using Panther.Core.Model;

namespace Panther.Core.Devices.XmlSerializers
{
    /// <summary>
    /// Each label is rebuilt as the class its LabelType names.
    /// </summary>
    public class LabelsXmlSerializer : XmlSerializerBase
    {
        public string LabelsNodeName = "Labels";
        public string LabelNodeName = "Label";

        private readonly LabelFactory _labelFactory = new();

        public override int SerialiseOrder => 850;
        /// <summary>
        /// Before the windows, whose inputs may be labels.
        /// </summary>
        public override int DeserialiseOrder => 850;

        protected override async Task OnSerialiseAsync(XElement xParent)
        {
            var xLabels = xParent.CreateAndAddWithPrefix(LabelsNodeName);
            foreach (var label in this.Configuration.Labels)
            {
                label.Serialise(xLabels.CreateAndAdd(LabelNodeName), this.SerializerManager);
            }
        }

        protected override async Task OnDeserialiseAsync(XElement xParent)
        {
            this.Configuration.Labels.Clear();

            foreach (var xLabel in xParent.ElementWithPrefix(LabelsNodeName).Elements(LabelNodeName))
            {
                // A label type this program does not know is left out.
                var label = _labelFactory.Create(this.Configuration.ModelBuilder, xLabel.Attribute(nameof(Label.LabelType))?.Value,
                    new { configuration = this.Configuration, number = 0 });
                if (label == null)
                {
                    continue;
                }

                label.Deserialise(xLabel, this.SerializerManager, this.Configuration);
                this.Configuration.Labels.Add(label);
            }
        }
    }
}
