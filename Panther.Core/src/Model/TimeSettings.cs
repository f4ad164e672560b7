/*
 * Holds the system time settings under FullName "System.Time": a CurrentTime string, a nested
 * NtpSettings object and a flag for whether an RTC is present. DeepCopy round-trips the object
 * through XmlSerializer and copies the XmlIgnore'd NTP settings separately. Change tracking covers
 * the nested object too.
 */
using System.Xml.Linq;
using System.Xml.Serialization;

using Panther.Core.Devices;
using Panther.Core.Providers;

namespace Panther.Core.Model
{
  public class TimeSettings : DeviceModel
  {
    public TimeSettings() : base()
    {
      FullName = "System.Time";

      SetValue( "2018/07/31 12:00:00", "CurrentTime" );

      _ntp = ObjectCreator.Create<NtpSettings>();
    }

    protected override void OnClosed()
    {
      _ntp = null;
      base.OnClosed();
    }

    public TimeSettings DeepCopy()
    {
      var serializer = new XmlSerializer( typeof( TimeSettings ) );
      TimeSettings newSettings = null;
      using ( var ms = new MemoryStream() )
      {
        serializer.Serialize( ms, this );
        // Rewinds the stream so the serializer reads back what it just wrote.
        ms.Position = 0;
        newSettings = ( TimeSettings ) serializer.Deserialize( ms );
      }
      newSettings.NtpSettings = NtpSettings.DeepCopy();
      return newSettings;
    }

    [XmlIgnore]
    public override string Alias { get => base.Alias; set => base.Alias = value; }

    [XmlIgnore]
    public override string FullName { get => base.FullName; set => base.FullName = value; }

    private NtpSettings _ntp;
    [XmlIgnore]
    public NtpSettings NtpSettings { get => _ntp; private set => _ntp = value; }
    /// <summary>
    /// Double quotes are stripped before storing, so a value wrapped in quotes is kept without
    /// them; the change is not tracked for undo.
    /// </summary>
    public string CurrentTime { get => ( string ) GetValue( nameof( CurrentTime ) ); set => SetValueNoTrackUndo( value.Replace( "\"", "" ), nameof( CurrentTime ) ); }

    private bool _sRtcPresent = true;
    /// <summary>
    /// Defaults to true, and OnDeserialise recomputes it from the incoming XML node.
    /// </summary>
    public bool IsRtcPresent { get => _sRtcPresent; set => _sRtcPresent = value; }

    public override void AcceptChanges()
    {
      base.AcceptChanges();

      NtpSettings.AcceptChanges();
    }
    public override bool HasChanges() => base.HasChanges() || NtpSettings.HasChanges();
    public override void OnDeserialise( XElement node, ISerializeManager manager, params object[] parameters )
    {
      // The flag is false when the node has no attributes or its Time attribute is empty. A
      // missing Time attribute yields null, which is not equal to "", so in that case the flag
      // stays true.
      IsRtcPresent = node.HasAttributes && node.Attribute( "Time" )?.Value != "";

      base.OnDeserialise( node, manager, parameters );
    }

  }
}
