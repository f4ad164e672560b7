/*
 * Holds a device's identification strings, which XmlSerializer writes as attributes of a root
 * element named Device; each one defaults to an empty string rather than null.
 */
using System.Xml.Serialization;

namespace Panther.Core.Model
{
  [XmlRoot( ElementName = "Device" )]
  public class SystemInfo
  {
    [XmlAttribute( "SerialNumber" )]
    public String SerialNumber { get; set; } = "";

    [XmlAttribute( "ModelName" )]
    public String ModelName { get; set; } = "";

    [XmlAttribute( "ModelNumber" )]
    public String ModelNumber { get; set; } = "";

    [XmlAttribute( "SoftwareVersion" )]
    public String SoftwareVersion { get; set; } = "";
  }
}
