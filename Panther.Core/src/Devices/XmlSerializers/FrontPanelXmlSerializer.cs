/*
 * Saves the front panel as a FrontPanel element that holds a Buttons list. On load, it builds a
 * new panel and new buttons from the file, with order value 1400 in both directions.
 */
using System.Xml.Linq;
using Panther.Core.Model.FrontPanels;

namespace Panther.Core.Devices.XmlSerializers
{
    /// <summary>
    /// The front panel with its buttons.
    /// </summary>
    public class FrontPanelXmlSerializer : XmlSerializerBase
    {
        public override int SerialiseOrder => 1400;
        public override int DeserialiseOrder => 1400;

        protected override async Task OnSerialiseAsync(XElement xParent)
        {
            var xFrontPanel = xParent.CreateAndAddWithPrefix("FrontPanel");
            this.Configuration.FrontPanel.Serialise(xFrontPanel, this.SerializerManager);

            var xButtons = xFrontPanel.CreateAndAddWithPrefix("Buttons");
            foreach (var button in this.Configuration.FrontPanel.Buttons)
            {
                button.Serialise(xButtons.CreateAndAdd("Button"), this.SerializerManager);
            }
        }

        protected override async Task OnDeserialiseAsync(XElement xParent)
        {
            var xFrontPanel = xParent.ElementWithPrefix("FrontPanel");
            // Without a FrontPanel element, the current panel is kept unchanged.
            if (xFrontPanel is null)
            {
                return;
            }

            // A new panel replaces the old one before its fields are read, so the buttons read
            // below are added to this new panel, not to the one it replaces.
            this.Configuration.FrontPanel = this.Configuration.ModelBuilder.Create<FrontPanel>(new { this.Configuration });
            this.Configuration.FrontPanel.Deserialise(xFrontPanel, this.SerializerManager, this.Configuration);

            // A missing Buttons element yields an empty sequence through ?. and ?? [], so a panel
            // without buttons loads without error.
            foreach (var xButton in xFrontPanel.ElementWithPrefix("Buttons")?.Elements("Button") ?? [])
            {
                // Each button is built through ModelBuilder and filled from its element before it
                // is added to the panel.
                var button = this.Configuration.ModelBuilder.Create<FrontPanelButton>(new { this.Configuration });
                button.Deserialise(xButton, this.SerializerManager, this.Configuration);
                this.Configuration.FrontPanel.Buttons.Add(button);
            }
        }
    }
}
