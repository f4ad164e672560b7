/*
 * Holds the unit's identity, capacity limits and health models for the "System" device. The
 * constructor seeds stored values into the base property store. Create then attaches a
 * DeviceConfiguration and builds the temperature and sensor child models from its ModelBuilder.
 * Limits come from two sources: some are stored values that are serialised, and the rest are read
 * live from Configuration.Variant, so a ModelNumber change that switches the variant changes them
 * at once. Create must run before DeepCopy, AcceptChanges or the polling list, because these use
 * the two child models.
 */
using System.Xml.Serialization;

using Panther.Core.Devices;
using Panther.Core.Providers;

namespace Panther.Core.Model
{
  /// <summary>
  /// Unit identity, capacity limits and health data for the "System" model.
  /// </summary>
  public class SystemSettings : DeviceModel
  {
    /// <summary>
    /// Defaults hold until the device reports real values; capacities limit storyboards, keyframes
    /// and playlists in the editor.
    /// </summary>
    public SystemSettings() : base()
    {
      // FullName is XmlIgnore and so is not serialised. A copy made by DeepCopy gets "System"
      // because XmlSerializer runs this parameterless constructor before assigning the serialised
      // properties.
      FullName = "System";

      // SetValue takes the value first and the property name second. The names must match the
      // nameof strings used by the getters below, or those getters read a different entry.
      SetValue( string.Empty, "UnitDescription" );
      SetValue( NULL, "ModelName" );
      SetValue( NULL, "ModelNumber" );
      SetValue( "0000000000000", "SerialNumber" );
      SetValue( "0000000000000", "BackplaneNumber" );
      SetValue( NULL, "SoftwareVersion" );
      SetValue( NULL, "SoftwareDate" );
      // Version is a reference type, which is why DeepCopy builds a new one instead of sharing
      // this 0.0 default.
      SetValue( new Version( 0, 0 ), "APIVersion" );
      // These four limits are stored values that can be overwritten through their setters. The
      // variant-based limits are instead recomputed from the configuration on every read.
      SetValue( 500, "MaxStoryboards" );
      SetValue( 4096, "MaxKeyframesPerStoryboard" );
      SetValue( 16, "MaxKeyframesPerProperty" );
      // The Model. qualifier names the enum types, which share their names with properties of this
      // class.
      SetValue( Model.PresetEasing.On, "PresetEasing" );
      SetValue( 20, "MaxPlaylists" );
      SetValue( Model.StandbyMode.Off, "StandbyMode" );
      SetValue( string.Empty, "Alerts" );
    }

    /// <summary>
    /// Must run before use: the temperature and sensor children, CarddataSensors and all
    /// variant-based limits depend on Configuration.
    /// </summary>
    public void Create( DeviceConfiguration configuration )
    {
      // Configuration is assigned first because both child builds read Configuration.ModelBuilder.
      // Calling Create again replaces both children with new instances and discards their state.
      Configuration = configuration;

      _temperatureControlSettings = Configuration.ModelBuilder.Create<VPSystemTemperatureControlSettings>();
      _sensorsSettings = Configuration.ModelBuilder.Create<VPSystemSensorsSettings>();
    }

    /// <summary>
    /// APIVersion and the child settings are not carried by the XML round trip, so they are
    /// assigned after it; Create must already have run or the child copies fail.
    /// </summary>
    public SystemSettings DeepCopy()
    {
      var serializer = new XmlSerializer( typeof( SystemSettings ) );
      SystemSettings newSettings = null;
      using ( var ms = new MemoryStream() )
      {
        serializer.Serialize( ms, this );
        // The stream is rewound so Deserialize reads what Serialize just wrote. Left at the end,
        // it would find no document to read.
        ms.Position = 0;
        newSettings = ( SystemSettings ) serializer.Deserialize( ms );
      }
      // A new Version is built so the copy never shares this instance's object.
      newSettings.APIVersion = new Version( APIVersion.ToString() );
      // The child setters are private, so only this class can attach children. Each child is
      // cloned through its own DeepCopy rather than shared with the original.
      newSettings.TemperatureControlSettings = TemperatureControlSettings.DeepCopy();
      newSettings.SensorsSettings = SensorsSettings.DeepCopy();
      return newSettings;
    }

    /// <summary>
    /// Returns the configuration's own collection, not a copy, so changes made through it show up
    /// in the configuration.
    /// </summary>
    [XmlIgnore]
    public ObservableNotifiableCollection<SystemSensor> CarddataSensors => Configuration.SystemSensors;
    public override void AcceptChanges()
    {
      // The base runs first, then both children are accepted, so after this call the children are
      // marked unchanged as well.
      base.AcceptChanges();

      TemperatureControlSettings.AcceptChanges();
      SensorsSettings.AcceptChanges();
    }

    /// <summary>
    /// Each read allocates a new two-element array, so a caller that edits it affects no other
    /// caller. The property is virtual so derived types can list other scales.
    /// </summary>
    [XmlIgnore]
    public virtual ColourScale[] SupportedColourRanges => new ColourScale[] { Model.ColourScale.SDR_YCCL_709, Model.ColourScale.HLG_YCCL_2020 };

    /// <summary>
    /// Assigned only in Create and, on a copy, in DeepCopy.
    /// </summary>
    private VPSystemTemperatureControlSettings _temperatureControlSettings;
    [XmlIgnore]
    public VPSystemTemperatureControlSettings TemperatureControlSettings { get => _temperatureControlSettings; private set => _temperatureControlSettings = value; }

    private VPSystemSensorsSettings _sensorsSettings;
    [XmlIgnore]
    public VPSystemSensorsSettings SensorsSettings { get => _sensorsSettings; private set => _sensorsSettings = value; }

    /// <summary>
    /// StandbyMode is XmlIgnore, so DeepCopy does not carry it. A copy of a unit in another mode
    /// reads Off, the constructor default.
    /// </summary>
    [XmlIgnore]
    public StandbyMode StandbyMode { get => ( StandbyMode ) GetValue( nameof( StandbyMode ) ); set => SetValueNoTrackUndo( value, nameof( StandbyMode ) ); }

    [XmlIgnore]
    public override string Alias { get => base.Alias; set => base.Alias = value; }

    [XmlIgnore]
    public override string FullName { get => base.FullName; set => base.FullName = value; }
    /// <summary>
    /// Double quotes are stripped from the description; a null value throws.
    /// </summary>
    public string UnitDescription { get => ( string ) GetValue( nameof( UnitDescription ) ); set => SetValueNoTrackUndo( value.Replace( "\"", "" ), nameof( UnitDescription ) ); }
    public PresetEasing PresetEasing { get => ( PresetEasing ) GetValue( nameof( PresetEasing ) ); set => SetValueNoTrackUndo( value, nameof( PresetEasing ) ); }
    public string ModelName { get => ( string ) GetValue( nameof( ModelName ) ); set => SetValueNoTrackUndo( value, nameof( ModelName ) ); }

    public string ModelNumber
    {
      // SetValueNoTrackUndo returns true only when the stored value changes. For example, setting
      // the same number twice calls ChangeVariant once.
      get => ( string ) GetValue( nameof( ModelNumber ) ); set
      {
        // The variant changes only when the model number actually differs, which redefines every
        // variant-based limit below.
        if ( SetValueNoTrackUndo( value, nameof( ModelNumber ) ) )
        {
          // With no Configuration yet, only the number is stored. Create does not call
          // ChangeVariant, so a number set before Create selects no variant through this path.
          Configuration?.ChangeVariant( value );
        }
      }
    }
    public string SerialNumber { get => ( string ) GetValue( nameof( SerialNumber ) ); set => SetValueNoTrackUndo( value, nameof( SerialNumber ) ); }
    public string BackplaneNumber { get => ( string ) GetValue( nameof( BackplaneNumber ) ); set => SetValueNoTrackUndo( value, nameof( BackplaneNumber ) ); }
    public string SoftwareVersion { get => ( string ) GetValue( nameof( SoftwareVersion ) ); set => SetValueNoTrackUndo( value, nameof( SoftwareVersion ) ); }
    public string SoftwareDate { get => ( string ) GetValue( nameof( SoftwareDate ) ); set => SetValueNoTrackUndo( value, nameof( SoftwareDate ) ); }
    public Version APIVersion { get => ( Version ) GetValue( nameof( APIVersion ) ); set => SetValueNoTrackUndo( value, nameof( APIVersion ) ); }
    public string SoftwareName { get => ( string ) GetValue( nameof( SoftwareName ) ); set => SetValueNoTrackUndo( value, nameof( SoftwareName ) ); }
    /// <summary>
    /// MWP: the meeting mode the unit runs in.
    /// </summary>
    public OperatingMode OperatingMode { get => GetValue<OperatingMode>( nameof( OperatingMode ) ); set => SetValueNoTrackUndo( value, nameof( OperatingMode ) ); }
    /// <summary>
    /// Variant-derived limits are read-only; the empty setters let serialisation assign them
    /// without effect. Without a configuration they report 0 or false.
    /// </summary>
    public int MaxInputs { get => Configuration?.Variant.MaxInputs ?? 0; set { } }
    public int MaxOutputs { get => Configuration?.Variant.MaxOutputs ?? 0; set { } }
    public int MaxWindows { get => Configuration?.Variant.MaxWindows ?? 0; set { } }
    public int MaxWindowsOnCanvas { get => Configuration?.Variant.MaxWindowsOnCanvas ?? 0; set { } }
    public int MaxMaximumMemory { get => Configuration?.Variant.MaxMaximumMemory ?? 0; set { } }
    public bool SupportsAudioBar { get => Configuration?.Variant.SupportsAudioBar ?? false; set { } }
    public bool SupportsAudioTab { get => Configuration?.Variant.SupportsAudioTab ?? false; set { } }
    public bool SupportsAudioWindowOutputHintName { get => Configuration?.Variant.SupportsAudioWindowOutputHintName ?? false; set { } }
    public bool SupportsAudioFollowingWindowHint { get => Configuration?.Variant.SupportsAudioFollowingWindowHint ?? false; set { } }
    public bool SupportsAudioEnabled { get => Configuration?.Variant.SupportsAudioEnabled ?? false; set { } }
    public bool SupportsAudio { get => Configuration?.Variant.SupportsAudio ?? false; set { } }

    public bool SupportsKeying { get => Configuration?.Variant.SupportsKeying ?? false; set { } }
    public bool SupportsEnableDisableKeying { get => Configuration?.Variant.SupportsEnableDisableKeying ?? false; set { } }
    public bool HasFrontPanel { get => Configuration?.Variant.HasFrontPanel ?? false; set { } }
    public bool HasFrontPanelDisplay { get => Configuration?.Variant.HasFrontPanelDisplay ?? false; set { } }
    public bool HasFrontPanelBacklight { get => Configuration?.Variant.HasFrontPanelBacklight ?? false; set { } }
    public bool SupportsFrontPanelBrightness { get => Configuration?.Variant.SupportsFrontPanelBrightness ?? false; set { } }
    public bool SupportsStandby { get => Configuration?.Variant.SupportsStandby ?? false; set { } }
    public bool SupportsOneSourcePerDeviceSourceLocking { get => Configuration?.Variant.SupportsOneSourcePerDeviceSourceLocking ?? false; set { } }
    public bool SupportsSystemHealthMonitoring { get => Configuration?.Variant.SupportsSystemHealthMonitoring ?? false; set { } }
    /// <summary>
    /// Unlike the other flags, PSU monitoring defaults to true when no configuration is present.
    /// </summary>
    public bool SupportsPsuHealthMonitoring { get => Configuration?.Variant.SupportsPsuHealthMonitoring ?? true; set { } }
    /// <summary>
    /// Canvas and layout limits are stored values but get no default in the constructor, so they
    /// hold whatever is assigned through their setters.
    /// </summary>
    public int MaxCanvases { get => ( int ) GetValue( nameof( MaxCanvases ) ); set => SetValueNoTrackUndo( value, nameof( MaxCanvases ) ); }
    public int MaxLayouts { get => ( int ) GetValue( nameof( MaxLayouts ) ); set => SetValueNoTrackUndo( value, nameof( MaxLayouts ) ); }

    public int MaxStoryboards { get => ( int ) GetValue( nameof( MaxStoryboards ) ); set => SetValueNoTrackUndo( value, nameof( MaxStoryboards ) ); }
    public int MaxKeyframesPerStoryboard { get => ( int ) GetValue( nameof( MaxKeyframesPerStoryboard ) ); set => SetValueNoTrackUndo( value, nameof( MaxKeyframesPerStoryboard ) ); }
    public int MaxKeyframesPerProperty { get => ( int ) GetValue( nameof( MaxKeyframesPerProperty ) ); set => SetValueNoTrackUndo( value, nameof( MaxKeyframesPerProperty ) ); }
    /// <summary>
    /// MaxIPStreams sits among the stored limits but, like the earlier variant limits, is read from
    /// the variant and ignores assignment.
    /// </summary>
    public int MaxIPStreams { get => Configuration?.Variant.MaxIPStreams ?? 0; set { } }
    public int MaxPlaylists { get => ( int ) GetValue( nameof( MaxPlaylists ) ); set => SetValueNoTrackUndo( value, nameof( MaxPlaylists ) ); }
    public int MaxCustomResolutions { get => Configuration?.Variant.MaxCustomResolutions ?? 0; set { } }
    /// <summary>
    /// Markers and guide lines have a fixed limit of 500 for every variant.
    /// </summary>
    public int MaxMarkers { get => 500; set { } }
    public int MaxGuideLines { get => 500; set { } }
    public int MaxLabels { get => Configuration?.Variant.MaxLabels ?? 0; set { } }
    public int Max4KLabels { get => Configuration?.Variant.Max4KLabels ?? 0; set { } }
    /// <summary>
    /// Alerts is an ordinary stored string that starts empty from the constructor.
    /// </summary>
    public string Alerts { get => ( string ) GetValue( nameof( Alerts ) ); set => SetValueNoTrackUndo( value, nameof( Alerts ) ); }

    /// <summary>
    /// Properties refreshed by periodic polling: fan speed and backplane and PSU temperatures and
    /// fan speeds.
    /// </summary>
    public IEnumerable<UpdatePropertyItem> GetUpdatePollingProperties()
    {
      // This is a lazy iterator, so the child models are read only as the sequence is enumerated.
      // Each item pairs a child model with a property name taken by nameof, which keeps the name
      // in step if the property is renamed. The sequence yields eight items: one from the
      // temperature child and seven from the sensors child.
      yield return new UpdatePropertyItem( TemperatureControlSettings, nameof( TemperatureControlSettings.FanSpeed ) );
      yield return new UpdatePropertyItem( SensorsSettings, nameof( SensorsSettings.BPFPGACore_degC ) );
      yield return new UpdatePropertyItem( SensorsSettings, nameof( SensorsSettings.BPCenterLow_degC ) );
      yield return new UpdatePropertyItem( SensorsSettings, nameof( SensorsSettings.BPTemperature_degC ) );
      yield return new UpdatePropertyItem( SensorsSettings, nameof( SensorsSettings.PSU1_degC ) );
      yield return new UpdatePropertyItem( SensorsSettings, nameof( SensorsSettings.PSU1Fan_RPM ) );
      yield return new UpdatePropertyItem( SensorsSettings, nameof( SensorsSettings.PSU2_degC ) );
      yield return new UpdatePropertyItem( SensorsSettings, nameof( SensorsSettings.PSU2Fan_RPM ) );
    }

    /// <summary>
    /// Returns fixed text whatever the unit's ModelName or SerialNumber.
    /// </summary>
    public override string ToString() => "SystemSettings";
  }
}
