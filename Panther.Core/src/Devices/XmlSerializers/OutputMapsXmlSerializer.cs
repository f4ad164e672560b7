/*
 * Occupies serialise order 1100 and deserialise order 900; both overrides leave the XML and the
 * configuration as they are.
 */
using Panther.Core.Services;
using System.Xml.Linq;

namespace Panther.Core.Devices.XmlSerializers;

public class OutputMapsXmlSerializer : XmlSerializerBase
{

    public override int SerialiseOrder => 1100;
    public override int DeserialiseOrder => 900;

    protected override async Task OnSerialiseAsync(XElement xParent)
    {           
    }

    protected override async Task OnDeserialiseAsync(XElement xParent)
    {           
    }
}
