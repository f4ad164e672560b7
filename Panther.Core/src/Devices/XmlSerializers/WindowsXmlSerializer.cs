/*
 * Serialises every window as an unprefixed Window child of a prefixed Windows element at order
 * 1100. On load, at order 900, it clears Configuration.Windows and rebuilds it in document order
 * from those children.
 */
using System.Xml.Linq;
using Panther.Core.Model;
using Panther.Core.Services;

namespace Panther.Core.Devices.XmlSerializers
{
    public class WindowsXmlSerializer : XmlSerializerBase
    {
        public override int SerialiseOrder => 1100;
        public override int DeserialiseOrder => 900;

        protected override async Task OnSerialiseAsync(XElement xParent)
        {
            var xWindows = xParent.CreateAndAddWithPrefix("Windows");
            foreach (var window in this.Configuration.Windows)
            {
                var xWindow = xWindows.CreateAndAdd("Window");
                window.Serialise(xWindow, this.SerializerManager);
            }
        }

        protected override async Task OnDeserialiseAsync(XElement xParent)
        {
            // Cleared before the element lookup, so a file missing Windows empties the list and
            // then throws NullReferenceException on the next access.
            this.Configuration.Windows.Clear();

            var xWindows = xParent.ElementWithPrefix("Windows");
            // Only children named exactly Window are read, which matches the unprefixed name
            // CreateAndAdd writes.
            var xWindow = xWindows.Elements("Window");
            foreach (var windowNode in xWindow)
            {
                // Each window starts with id 0 and takes its real id from the XML during
                // Deserialise.
                var window = this.Configuration.ModelBuilder.Create<Window>(new { configuration = this.Configuration, id = 0 });
                window.Deserialise(windowNode, this.SerializerManager, this.Configuration);
                this.Configuration.Windows.Add(window);
            }

            
        }
    }
}
