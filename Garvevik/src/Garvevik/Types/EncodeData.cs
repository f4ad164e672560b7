/*
 * Declares the encoder-side contracts: capture input options, video output routing, encoding
 * parameters with their group-of-pictures and rate-control blocks, multicast, recording and RTSP
 * settings, and per-stream encoding statistics. EncoderSettingsData and EncoderStatistics nest
 * them, and each is marked for both DataContractSerializer and protobuf-net with matching Order
 * and tag numbers. The shown members are plain auto-properties, so setting them checks nothing.
 * After a read, nested objects are null when absent, while numbers and bools fall back to zero or
 * false.
 */
namespace Garvevik.Types
{
	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"CaptureAudioData", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.Types")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"CaptureAudioData")]
	public partial class CaptureAudioData
	{
		/// <summary>
		/// Enum-typed members such as these three are written as varints; protobuf-net leaves out a
		/// non-required member whose value is the default, so an unset enum reads back as its zero
		/// value.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"Bitrate", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=false, Name=@"Bitrate", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public AudioBitrate Bitrate { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"SamplingRate", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired=false, Name=@"SamplingRate", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public AudioSamplingRate SamplingRate { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3, Name=@"Port", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired=false, Name=@"Port", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public AudioInPort Port { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"CaptureData", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.Types")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"CaptureData")]
	public partial class CaptureData
	{
		/// <summary>
		/// The only nested message here, so it comes back null when omitted while the three members
		/// below default to zero or false.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"AudioIn", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"AudioIn")]
		public CaptureAudioData AudioIn { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"HdmiVideoInFpsDivider", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired=false, Name=@"HdmiVideoInFpsDivider", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public CaptureFpsDivider HdmiVideoInFpsDivider { get; set; }

		/// <summary>
		/// A plain int with no range check; written as a varint, and negative values take ten
		/// bytes.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3, Name=@"NoSignalDelay", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired=false, Name=@"NoSignalDelay", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public int NoSignalDelay { get; set; }

		/// <summary>
		/// Left out of the protobuf stream when false, which reads back false.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=4, Name=@"StopCaptureOnInputSignalLoss", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired=false, Name=@"StopCaptureOnInputSignalLoss", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public bool StopCaptureOnInputSignalLoss { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"EncoderVideoOutData", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.Types")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"EncoderVideoOutData")]
	public partial class EncoderVideoOutData
	{
		/// <summary>
		/// Enum routing choice; its zero value is what a reader sees when the member was not sent.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"HdmiSignalPath", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=false, Name=@"HdmiSignalPath", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public HdmiSignalPath HdmiSignalPath { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"EnableVgaOut", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired=false, Name=@"EnableVgaOut", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public bool EnableVgaOut { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"EncodingData", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.Types")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"EncodingData")]
	public partial class EncodingData
	{
		/// <summary>
		/// FrameSize below is a separate nested value; nothing here ties it to FrameSizeOrigin, so
		/// readers decide which one applies.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"FrameSizeOrigin", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=false, Name=@"FrameSizeOrigin", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public FrameSizeOrigin FrameSizeOrigin { get; set; }

		/// <summary>
		/// Nested message, null when absent.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"FrameSize", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, Name=@"FrameSize")]
		public Size FrameSize { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3, Name=@"Preset", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired=false, Name=@"Preset", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public EncodingPreset Preset { get; set; }

		/// <summary>
		/// Nested GroupOfPictures block; null when absent, so code reading IFrameInterval through
		/// it must null-check first.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=4, Name=@"Gop", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(4, Name=@"Gop")]
		public GroupOfPictures Gop { get; set; }

		/// <summary>
		/// Nested RateControl block holding the skip and fill flags and the QP bounds; null when
		/// absent.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=5, Name=@"RateControl", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(5, Name=@"RateControl")]
		public RateControl RateControl { get; set; }

		/// <summary>
		/// An int varint with no range check; zero is both the unset and the default value.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=6, Name=@"TargetBitrate", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(6, IsRequired=false, Name=@"TargetBitrate", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public int TargetBitrate { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"EncodingStreamStatistics", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.Types")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"EncodingStreamStatistics")]
	public partial class EncodingStreamStatistics
	{
		/// <summary>
		/// Reuses the EncoderState enum that EncoderInfoData.State also uses.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"CurrentState", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=false, Name=@"CurrentState", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public EncoderState CurrentState { get; set; }

		/// <summary>
		/// Counters here are longs written as varints; each is left out when zero and independent
		/// of the others, so nothing checks that a per-second count stays within its total.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"ElapsedTime", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired=false, Name=@"ElapsedTime", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public long ElapsedTime { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3, Name=@"BitCountInLastSecond", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired=false, Name=@"BitCountInLastSecond", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public long BitCountInLastSecond { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=4, Name=@"FrameCountInLastSecond", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired=false, Name=@"FrameCountInLastSecond", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public long FrameCountInLastSecond { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=5, Name=@"TotalBitCount", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(5, IsRequired=false, Name=@"TotalBitCount", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public long TotalBitCount { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=6, Name=@"TotalFrameCount", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(6, IsRequired=false, Name=@"TotalFrameCount", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public long TotalFrameCount { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"GroupOfPictures", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.Types")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"GroupOfPictures")]
	public partial class GroupOfPictures
	{
		/// <summary>
		/// Two ints, each zero when unset; the setters accept any value, including zero or negative
		/// ones.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"IFrameInterval", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=false, Name=@"IFrameInterval", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public int IFrameInterval { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"PFrameInterval", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired=false, Name=@"PFrameInterval", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public int PFrameInterval { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"MulticastData", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.Types")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"MulticastData")]
	public partial class MulticastData
	{
		/// <summary>
		/// Held as a string, so the address is not parsed or validated by this contract.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"MulticastIPAddress", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=false, Name=@"MulticastIPAddress", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public string MulticastIPAddress { get; set; }

		/// <summary>
		/// An int varint; the setter accepts any value.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"MulticastTimeToLive", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired=false, Name=@"MulticastTimeToLive", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public int MulticastTimeToLive { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"RateControl", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.Types")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"RateControl")]
	public partial class RateControl
	{
		/// <summary>
		/// Two flags followed by three min/max QP pairs, one pair each for I, P and B frames.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"AllowFrameSkipping", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=false, Name=@"AllowFrameSkipping", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public bool AllowFrameSkipping { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"AllowFillingBits", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired=false, Name=@"AllowFillingBits", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public bool AllowFillingBits { get; set; }

		/// <summary>
		/// Each bound is an independent int; nothing in these declarations requires the minimum to
		/// be at most its maximum, and each reads back zero when unset.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3, Name=@"QPMinI", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired=false, Name=@"QPMinI", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public int QPMinI { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=4, Name=@"QPMaxI", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired=false, Name=@"QPMaxI", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public int QPMaxI { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=5, Name=@"QPMinP", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(5, IsRequired=false, Name=@"QPMinP", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public int QPMinP { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=6, Name=@"QPMaxP", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(6, IsRequired=false, Name=@"QPMaxP", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public int QPMaxP { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=7, Name=@"QPMinB", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(7, IsRequired=false, Name=@"QPMinB", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public int QPMinB { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=8, Name=@"QPMaxB", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(8, IsRequired=false, Name=@"QPMaxB", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public int QPMaxB { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"RecordingData", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.Types")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"RecordingData")]
	public partial class RecordingData
	{
		/// <summary>
		/// Zero-valued members here are not written to protobuf, so a disabled recording with no
		/// times set is sent as an almost empty message.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"Enable", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=false, Name=@"Enable", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public bool Enable { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"BaseName", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired=false, Name=@"BaseName", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public string BaseName { get; set; }

		/// <summary>
		/// Shares its name and tag number with RtspData.Path, but the two are separate contracts
		/// with no link.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3, Name=@"Path", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired=false, Name=@"Path", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public string Path { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=4, Name=@"IsDelayed", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired=false, Name=@"IsDelayed", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public bool IsDelayed { get; set; }

		/// <summary>
		/// Nested SystemTime, null when absent even when IsDelayed is true, so readers of a delayed
		/// recording must null-check it.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=5, Name=@"DelayedStartTime", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(5, Name=@"DelayedStartTime")]
		public SystemTime DelayedStartTime { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=6, Name=@"DelayedDuration", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(6, IsRequired=false, Name=@"DelayedDuration", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public int DelayedDuration { get; set; }

		/// <summary>
		/// An int with no range check, zero when unset.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=7, Name=@"MaxFileDuration", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(7, IsRequired=false, Name=@"MaxFileDuration", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public int MaxFileDuration { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"RtspData", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.Types")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"RtspData")]
	public partial class RtspData
	{
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"Path", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=false, Name=@"Path", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public string Path { get; set; }

		/// <summary>
		/// Stored as an int, so the setter accepts values outside the 0 to 65535 port range; zero
		/// is also what an absent member reads back as.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"Port", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired=false, Name=@"Port", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public int Port { get; set; }
	}
}
