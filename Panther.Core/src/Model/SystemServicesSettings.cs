/*
 * Holds system service settings under the fixed FullName "System.Services" and owns a nested
 * SNMPSettings object that XML serialization skips. DeepCopy round-trips the object through
 * XmlSerializer in memory, then attaches a separate deep copy of the SNMP settings. AcceptChanges
 * and HasChanges extend to that nested object as well.
 */
using System.Xml.Serialization;

using Panther.Core.Devices;
using Panther.Core.Providers;

namespace Panther.Core.Model
{
  public class SystemServicesSettings : DeviceModel
  {
    public SystemServicesSettings()
      : base()
    {
      FullName = "System.Services";
      _snmpSettings = ObjectCreator.Create<SNMPSettings>();
    }
    protected override void OnClosed()
    {
      // Drops the nested settings when the model closes.
      _snmpSettings = null;
      base.OnClosed();
    }

    public SystemServicesSettings DeepCopy()
    {
      var serializer = new XmlSerializer( typeof( SystemServicesSettings ) );
      SystemServicesSettings newSettings = null;
      using ( var ms = new MemoryStream() )
      {
        serializer.Serialize( ms, this );
        // Rewinds the stream so deserialization reads from the start of what was just written.
        ms.Position = 0;
        newSettings = ( SystemServicesSettings ) serializer.Deserialize( ms );
      }
      newSettings.SNMPSettings = SNMPSettings.DeepCopy();
      return newSettings;
    }

    [XmlIgnore]
    public override string Alias { get => base.Alias; set => base.Alias = value; }

    [XmlIgnore]
    public override string FullName { get => base.FullName; set => base.FullName = value; }

    private SNMPSettings _snmpSettings;

    [XmlIgnore]
    public SNMPSettings SNMPSettings { get => _snmpSettings; private set => _snmpSettings = value; }

    public override void AcceptChanges()
    {
      base.AcceptChanges();

      SNMPSettings.AcceptChanges();
    }
    public override bool HasChanges() => base.HasChanges() || SNMPSettings.HasChanges();
  }
}
