/*
 * Writes the front panel into a "FrontPanel" section, with its backlight and display in
 * "Backlight" and "Display" children. On reading, it always replaces the front panel with a new
 * one from the model builder, then fills it from the section when there is one. Unlike the other
 * sections, these Deserialise calls are not given the configuration.
 */
using Panther.Core.Model;
using Panther.Core.Model.FrontPanels;
using Panther.Core.Services;
using System.Xml.Linq;

namespace Panther.Core.Devices.XmlSerializers;

public class VWP2FrontPanelXmlSerializer : XmlSerializerBase
{
    public override int SerialiseOrder => 1400;
    public override int DeserialiseOrder => 1400;

    protected override async Task OnSerialiseAsync(XElement xParent)
    {
        var xFrontPanel = xParent.CreateAndAddWithPrefix("FrontPanel");
        this.Configuration.VWP2FrontPanel.Serialise(xFrontPanel, this.SerializerManager);
        
        var xBacklight = xFrontPanel.CreateAndAddWithPrefix("Backlight");
        this.Configuration.VWP2FrontPanel.Backlight.Serialise(xBacklight, this.SerializerManager);

        var xDisplay = xFrontPanel.CreateAndAddWithPrefix("Display");
        this.Configuration.VWP2FrontPanel.Display.Serialise(xDisplay, this.SerializerManager);
    }

    protected override async Task OnDeserialiseAsync(XElement xParent)
    {
        // The new front panel replaces the old one before the section is checked, so a file
        // without FrontPanel leaves the newly built panel rather than keeping the loaded values.
        this.Configuration.VWP2FrontPanel = this.Configuration.ModelBuilder.Create<VWP2FrontPanel>(new { configuration = this.Configuration });
        var xFrontPanel = xParent.ElementWithPrefix("FrontPanel");
        if (xFrontPanel is null)
        {
            return;
        }

        this.Configuration.VWP2FrontPanel.Deserialise(xFrontPanel, this.SerializerManager);
   
        // Backlight and Display are read from the children written by OnSerialiseAsync, under the
        // same names.
        var xBacklight = xFrontPanel.ElementWithPrefix("Backlight");
        this.Configuration.VWP2FrontPanel.Backlight.Deserialise(xBacklight, this.SerializerManager);

        var xDisplay = xFrontPanel.ElementWithPrefix("Display");
        this.Configuration.VWP2FrontPanel.Display.Deserialise(xDisplay, this.SerializerManager);
    }
}
