/*
 * Declares the contracts that carry a device's info, settings, statistics and general values, each
 * marked for both DataContractSerializer and protobuf-net so one object model travels as XML or as
 * protobuf. ContextData is the root: it holds one info object, one settings object, one
 * GeneralData block and an array of statistics. The info, settings and statistics bases each name
 * a decoder and an encoder subtype through KnownType and ProtoInclude, so a reader gets the
 * concrete subtype back and must type-test it to reach that subtype's members. Every member's
 * DataMember Order equals its ProtoMember tag, so the two formats stay numbered alike.
 */
namespace Garvevik.Types
{
	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"ContextData", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.Types")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"ContextData")]
	public partial class ContextData
	{
		/// <summary>
		/// Typed as the base class, but the object read back is a DecoderInfoData or
		/// EncoderInfoData when one of those was written, because the base contract lists both
		/// subtypes for each serializer. Like the other nested objects here, it is null when the
		/// sender left it out, so readers must null-check before use.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"Info", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"Info")]
		public DeviceInfoData Info { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"Settings", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, Name=@"Settings")]
		public DeviceSettingsData Settings { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3, Name=@"General", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(3, Name=@"General")]
		public GeneralData General { get; set; }

		/// <summary>
		/// protobuf-net writes an array as a repeated field and writes nothing for an empty one, so
		/// an empty array and a null one both come back null. Each element keeps its concrete
		/// subtype through the includes on DeviceStatistics.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=4, Name=@"Statistics", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired=false, Name=@"Statistics", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public DeviceStatistics[] Statistics { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"DeviceInfoData", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.Types")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"DeviceInfoData")]
	[global::System.Runtime.Serialization.KnownTypeAttribute(typeof(DecoderInfoData))]
	[global::ProtoBuf.ProtoIncludeAttribute(1, typeof(DecoderInfoData))]
	[global::System.Runtime.Serialization.KnownTypeAttribute(typeof(EncoderInfoData))]
	[global::ProtoBuf.ProtoIncludeAttribute(2, typeof(EncoderInfoData))]
	public partial class DeviceInfoData
	{
		/// <summary>
		/// Base members start at tag 3 because the ProtoInclude attributes above take field numbers
		/// 1 and 2 in this message for the decoder and encoder subtype payloads; reusing 1 or 2
		/// here would clash with them. The same layout repeats in DeviceSettingsData and
		/// DeviceStatistics.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3, Name=@"DeviceType", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired=false, Name=@"DeviceType", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public DeviceType DeviceType { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=4, Name=@"FirmwareRevision", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired=false, Name=@"FirmwareRevision", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public string FirmwareRevision { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=5, Name=@"SerialNumber", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(5, IsRequired=false, Name=@"SerialNumber", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public string SerialNumber { get; set; }

		/// <summary>
		/// Sent as a length-delimited bytes field in protobuf and as base64 text in XML; absent
		/// means null, not an empty array.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=6, Name=@"HdmiOutEdid", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(6, IsRequired=false, Name=@"HdmiOutEdid", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public byte[] HdmiOutEdid { get; set; }

		/// <summary>
		/// EmitDefaultValue=false only drops the member from XML when it is null, so an empty
		/// dictionary is still written. DataContractSerializer does not run constructors or
		/// property initializers on deserialization, so after an XML read without this element the
		/// property can be null despite the initializer; protobuf-net writes each entry as a
		/// key/value pair.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=7, Name=@"NetworkStatusByPort", EmitDefaultValue=false)]
		[global::ProtoBuf.ProtoMemberAttribute(7, IsRequired=false, Name=@"NetworkStatusByPort", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.Dictionary<NetworkPort, NetworkStatus> NetworkStatusByPort { get; set; } = new System.Collections.Generic.Dictionary<NetworkPort, NetworkStatus>();
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"DecoderInfoData", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.Types")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"DecoderInfoData")]
	public partial class DecoderInfoData : DeviceInfoData
	{
		/// <summary>
		/// Subtype tags start again at 1 because protobuf-net writes a subtype's members in their
		/// own nested message under the include tag, so they never meet the base's numbers. In XML,
		/// DataContractSerializer writes base members before derived ones, so this Order 1 element
		/// follows the base's Order 3 to 7.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"State", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=false, Name=@"State", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public DecoderState State { get; set; }

		/// <summary>
		/// One entry per stream id; the initializer and EmitDefaultValue rules of
		/// NetworkStatusByPort apply here and to every dictionary below.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"InfoByStreamId", EmitDefaultValue=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired=false, Name=@"InfoByStreamId", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.Dictionary<DecodeStreamId, DecodeStreamInfoPair> InfoByStreamId { get; set; } = new System.Collections.Generic.Dictionary<DecodeStreamId, DecodeStreamInfoPair>();

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3, Name=@"FailsafeInfo", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(3, Name=@"FailsafeInfo")]
		public DecoderFailsafeInfo FailsafeInfo { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"EncoderInfoData", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.Types")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"EncoderInfoData")]
	public partial class EncoderInfoData : DeviceInfoData
	{
		/// <summary>
		/// Same tag and name as DecoderInfoData.State but a different enum type; this works because
		/// each subtype has its own nested message and its own XML contract.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"State", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=false, Name=@"State", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public EncoderState State { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"StreamAddress", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired=false, Name=@"StreamAddress", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public string StreamAddress { get; set; }

		/// <summary>
		/// protobuf-net does not write false, zero or other default values for members that are not
		/// required, so this and the other bools read back false when absent, which matches the
		/// value before sending.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3, Name=@"HdmiInVideoPresent", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired=false, Name=@"HdmiInVideoPresent", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public bool HdmiInVideoPresent { get; set; }

		/// <summary>
		/// A nested message, so unlike the bools around it this comes back null rather than
		/// defaulted when the sender omitted it.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=4, Name=@"HdmiInVideoMode", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(4, Name=@"HdmiInVideoMode")]
		public VideoMode HdmiInVideoMode { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=5, Name=@"AnalogInAudioPresent", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(5, IsRequired=false, Name=@"AnalogInAudioPresent", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public bool AnalogInAudioPresent { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=6, Name=@"HdmiInAudioPresent", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(6, IsRequired=false, Name=@"HdmiInAudioPresent", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public bool HdmiInAudioPresent { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=7, Name=@"DelayedRecordingInProgress", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(7, IsRequired=false, Name=@"DelayedRecordingInProgress", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public bool DelayedRecordingInProgress { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=8, Name=@"Result", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(8, Name=@"Result")]
		public Result Result { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"DeviceSettingsData", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.Types")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"DeviceSettingsData")]
	[global::System.Runtime.Serialization.KnownTypeAttribute(typeof(DecoderSettingsData))]
	[global::ProtoBuf.ProtoIncludeAttribute(1, typeof(DecoderSettingsData))]
	[global::System.Runtime.Serialization.KnownTypeAttribute(typeof(EncoderSettingsData))]
	[global::ProtoBuf.ProtoIncludeAttribute(2, typeof(EncoderSettingsData))]
	public partial class DeviceSettingsData
	{
		/// <summary>
		/// Again starts at 3 because tags 1 and 2 carry the decoder and encoder settings subtypes.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3, Name=@"FriendlyName", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired=false, Name=@"FriendlyName", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public string FriendlyName { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=4, Name=@"HdmiAudioOut", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(4, Name=@"HdmiAudioOut")]
		public AudioOutData HdmiAudioOut { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=5, Name=@"AnalogAudioOut", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(5, Name=@"AnalogAudioOut")]
		public AudioOutData AnalogAudioOut { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=6, Name=@"HdmiDisplay", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(6, Name=@"HdmiDisplay")]
		public VideoOutData HdmiDisplay { get; set; }

		/// <summary>
		/// Keyed by string with the default comparer, so keys are compared ordinally and
		/// case-sensitively, and adding a null key throws.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=7, Name=@"AllNetworkData", EmitDefaultValue=false)]
		[global::ProtoBuf.ProtoMemberAttribute(7, IsRequired=false, Name=@"AllNetworkData", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.Dictionary<string, NetworkConfigData> AllNetworkData { get; set; } = new System.Collections.Generic.Dictionary<string, NetworkConfigData>();

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=8, Name=@"NetworkTimeProtocolServer", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(8, Name=@"NetworkTimeProtocolServer")]
		public NetworkTimeProtocolData NetworkTimeProtocolServer { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=9, Name=@"TimeZone", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(9, IsRequired=false, Name=@"TimeZone", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public DeviceTimeZone TimeZone { get; set; }

		/// <summary>
		/// A base-class member; EncoderSettingsData declares its own RS232 of the same type at its
		/// tag 10, so an encoder settings object carries both as separate values.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=10, Name=@"RS232Settings", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(10, Name=@"RS232Settings")]
		public RS232Data RS232Settings { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"DecoderSettingsData", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.Types")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"DecoderSettingsData")]
	public partial class DecoderSettingsData : DeviceSettingsData
	{
		/// <summary>
		/// This map and ActionByStreamId share the DecodeStreamId key type but are separate
		/// dictionaries; nothing in these declarations keeps their key sets matched.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"StreamDataByStreamId", EmitDefaultValue=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=false, Name=@"StreamDataByStreamId", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.Dictionary<DecodeStreamId, DecodeStreamData> StreamDataByStreamId { get; set; } = new System.Collections.Generic.Dictionary<DecodeStreamId, DecodeStreamData>();

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"DecoderVideoOut", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, Name=@"DecoderVideoOut")]
		public DecoderVideoOutData DecoderVideoOut { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3, Name=@"ActionByStreamId", EmitDefaultValue=false)]
		[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired=false, Name=@"ActionByStreamId", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.Dictionary<DecodeStreamId, StreamAction> ActionByStreamId { get; set; } = new System.Collections.Generic.Dictionary<DecodeStreamId, StreamAction>();

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=4, Name=@"EnableFailsafe", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired=false, Name=@"EnableFailsafe", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public bool EnableFailsafe { get; set; }

		/// <summary>
		/// An int with the default protobuf format, so it is written as a varint; a negative value
		/// would take ten bytes, and the setter imposes no range.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=5, Name=@"FailsafeDelay", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(5, IsRequired=false, Name=@"FailsafeDelay", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public int FailsafeDelay { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"EncoderSettingsData", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.Types")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"EncoderSettingsData")]
	public partial class EncoderSettingsData : DeviceSettingsData
	{
		/// <summary>
		/// A nested CaptureData block whose own members are declared in EncodeData.cs; null when
		/// absent.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"CaptureData", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"CaptureData")]
		public CaptureData CaptureData { get; set; }

		/// <summary>
		/// Raw bytes in protobuf and base64 in XML, as with HdmiOutEdid on the info side.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"HdmiInEdid", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired=false, Name=@"HdmiInEdid", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public byte[] HdmiInEdid { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3, Name=@"DefaultBitmapPath", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired=false, Name=@"DefaultBitmapPath", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public string DefaultBitmapPath { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=4, Name=@"EncoderVideoOut", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(4, Name=@"EncoderVideoOut")]
		public EncoderVideoOutData EncoderVideoOut { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=5, Name=@"Multicast", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(5, Name=@"Multicast")]
		public MulticastData Multicast { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=6, Name=@"EncodingData", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(6, Name=@"EncodingData")]
		public EncodingData EncodingData { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=7, Name=@"RTSP", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(7, Name=@"RTSP")]
		public RtspData RTSP { get; set; }

		/// <summary>
		/// A single StreamAction for the encoder, unlike the decoder's per-stream ActionByStreamId
		/// map.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=8, Name=@"Action", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(8, IsRequired=false, Name=@"Action", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public StreamAction Action { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=9, Name=@"Recording", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(9, Name=@"Recording")]
		public RecordingData Recording { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=10, Name=@"RS232", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(10, Name=@"RS232")]
		public RS232Data RS232 { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"DeviceSettingsExtraData", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.Types")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"DeviceSettingsExtraData")]
	public partial class DeviceSettingsExtraData
	{
		/// <summary>
		/// Stands apart from the settings hierarchy: neither DeviceSettingsData nor ContextData has
		/// a member of this type, so it is serialized on its own when used.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"NetworkShareCredentials", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"NetworkShareCredentials")]
		public Credentials NetworkShareCredentials { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"DeviceStatistics", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.Types")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"DeviceStatistics")]
	[global::System.Runtime.Serialization.KnownTypeAttribute(typeof(DecoderStatistics))]
	[global::ProtoBuf.ProtoIncludeAttribute(1, typeof(DecoderStatistics))]
	[global::System.Runtime.Serialization.KnownTypeAttribute(typeof(EncoderStatistics))]
	[global::ProtoBuf.ProtoIncludeAttribute(2, typeof(EncoderStatistics))]
	public partial class DeviceStatistics
	{
		/// <summary>
		/// Base statistics members also start at 3, leaving 1 and 2 for the decoder and encoder
		/// statistics subtypes.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3, Name=@"Mark", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired=false, Name=@"Mark", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public long Mark { get; set; }

		/// <summary>
		/// A float with the default format is written as a fixed 32-bit field in protobuf.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=4, Name=@"CpuUsage", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired=false, Name=@"CpuUsage", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public float CpuUsage { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=5, Name=@"ProcessUsage", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(5, IsRequired=false, Name=@"ProcessUsage", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public float ProcessUsage { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"DecoderStatistics", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.Types")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"DecoderStatistics")]
	public partial class DecoderStatistics : DeviceStatistics
	{
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"StatisticsByStreamId", EmitDefaultValue=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=false, Name=@"StatisticsByStreamId", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.Dictionary<DecodeStreamId, DecodingStreamStatistics> StatisticsByStreamId { get; set; } = new System.Collections.Generic.Dictionary<DecodeStreamId, DecodingStreamStatistics>();
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"EncoderStatistics", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.Types")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"EncoderStatistics")]
	public partial class EncoderStatistics : DeviceStatistics
	{
		/// <summary>
		/// A single nested statistics block for the encoder, against the decoder's per-stream
		/// dictionary; null when absent.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"StreamStatistics", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"StreamStatistics")]
		public EncodingStreamStatistics StreamStatistics { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"GeneralData", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.Types")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"GeneralData")]
	public partial class GeneralData
	{
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"BootPartition", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=false, Name=@"BootPartition", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public PartitionSelect BootPartition { get; set; }

		/// <summary>
		/// These long members are written as varints and, being non-required, are left out when
		/// zero, so a zero and a missing value read back the same.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"InfoMark", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired=false, Name=@"InfoMark", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public long InfoMark { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3, Name=@"SettingsMark", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired=false, Name=@"SettingsMark", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public long SettingsMark { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=4, Name=@"StatisticsMark", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired=false, Name=@"StatisticsMark", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public long StatisticsMark { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=5, Name=@"BootMark", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(5, IsRequired=false, Name=@"BootMark", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public long BootMark { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=6, Name=@"GeneralMark", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(6, IsRequired=false, Name=@"GeneralMark", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public long GeneralMark { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=7, Name=@"UserAccountMark", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(7, IsRequired=false, Name=@"UserAccountMark", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public long UserAccountMark { get; set; }

		/// <summary>
		/// A nested SystemTime message; null when absent, unlike the long members above, which
		/// default to zero.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=8, Name=@"Time", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(8, Name=@"Time")]
		public SystemTime Time { get; set; }
	}
}
