/*
 * Serializable messages for a stream decoder. DecodeStreamData describes what to decode and where
 * to show it; DecodeStreamInfo and DecodeStreamState report a stream's properties and state, and
 * DecodeStreamInfoPair bundles the two. DecodingStreamStatistics carries running counters,
 * DecoderFailsafeInfo carries a file name and three sizes, and DecoderVideoOutData carries a
 * canvas size. They reuse Size and Bounds and the same contract namespace as the common types, so
 * all of them serialize as one family under both DataContractSerializer and protobuf-net. Each
 * DataMember Order equals its ProtoMember tag, and those numbers identify the fields in serialized
 * data.
 */
namespace Garvevik.Types
{
	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"DecoderFailsafeInfo", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.Types")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"DecoderFailsafeInfo")]
	public partial class DecoderFailsafeInfo
	{
		/// <summary>
		/// Active defaults to false when absent, so an empty message reads as inactive.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"Active", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=false, Name=@"Active", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public bool Active { get; set; }

		/// <summary>
		/// FileName is null when not supplied; protobuf-net omits a null string entirely.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"FileName", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired=false, Name=@"FileName", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public string FileName { get; set; }

		/// <summary>
		/// The three sizes are longs, so values above int's 2,147,483,647 limit fit. No unit is
		/// fixed here, and nothing checks that FreeSpaceSize or FileSize stays at or below
		/// TotalSize.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3, Name=@"FileSize", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired=false, Name=@"FileSize", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public long FileSize { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=4, Name=@"FreeSpaceSize", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired=false, Name=@"FreeSpaceSize", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public long FreeSpaceSize { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=5, Name=@"TotalSize", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(5, IsRequired=false, Name=@"TotalSize", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public long TotalSize { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"DecoderVideoOutData", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.Types")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"DecoderVideoOutData")]
	public partial class DecoderVideoOutData
	{
		/// <summary>
		/// CanvasSize is the only member. When it is null the object serializes to an empty
		/// protobuf message, and it reads back with CanvasSize null.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"CanvasSize", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"CanvasSize")]
		public Size CanvasSize { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"DecodeStreamData", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.Types")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"DecodeStreamData")]
	public partial class DecodeStreamData
	{
		/// <summary>
		/// EnableViewport and Viewport are independent: setting the flag neither creates nor clears
		/// the Bounds, so the flag can be true while Viewport is null.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"EnableViewport", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=false, Name=@"EnableViewport", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public bool EnableViewport { get; set; }

		/// <summary>
		/// Viewport is a nested Bounds and is null unless assigned; its edges are not checked
		/// against any frame size.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"Viewport", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, Name=@"Viewport")]
		public Bounds Viewport { get; set; }

		/// <summary>
		/// StreamingProtocol is an enum that defaults to its zero member when absent.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3, Name=@"StreamingProtocol", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired=false, Name=@"StreamingProtocol", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public StreamingProtocol StreamingProtocol { get; set; }

		/// <summary>
		/// StreamAddress is an unchecked string; its form is not validated here.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=4, Name=@"StreamAddress", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired=false, Name=@"StreamAddress", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public string StreamAddress { get; set; }

		/// <summary>
		/// UseDisplayWindow and DisplayWindow follow the same flag-plus-optional-Bounds pattern as
		/// EnableViewport and Viewport.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=5, Name=@"UseDisplayWindow", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(5, IsRequired=false, Name=@"UseDisplayWindow", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public bool UseDisplayWindow { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=6, Name=@"DisplayWindow", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(6, Name=@"DisplayWindow")]
		public Bounds DisplayWindow { get; set; }

		/// <summary>
		/// AudioOn defaults to false, so a message without it reads as audio off.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=7, Name=@"AudioOn", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(7, IsRequired=false, Name=@"AudioOn", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public bool AudioOn { get; set; }

		/// <summary>
		/// Latency, MaxLateness and RenderDelay are ints with no unit fixed by this class; each
		/// decodes as 0 when absent.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=8, Name=@"Latency", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(8, IsRequired=false, Name=@"Latency", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public int Latency { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=9, Name=@"MaxLateness", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(9, IsRequired=false, Name=@"MaxLateness", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public int MaxLateness { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=10, Name=@"RenderDelay", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(10, IsRequired=false, Name=@"RenderDelay", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public int RenderDelay { get; set; }

		/// <summary>
		/// ZOrder is a plain int with no range; two streams can hold the same value.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=11, Name=@"ZOrder", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(11, IsRequired=false, Name=@"ZOrder", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public int ZOrder { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"DecodeStreamInfo", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.Types")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"DecodeStreamInfo")]
	public partial class DecodeStreamInfo
	{
		/// <summary>
		/// FrameSize reuses the shared Size type and is null when not reported.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"FrameSize", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"FrameSize")]
		public Size FrameSize { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"AudioOn", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired=false, Name=@"AudioOn", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public bool AudioOn { get; set; }

		/// <summary>
		/// Address is an unchecked string and may be null.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3, Name=@"Address", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired=false, Name=@"Address", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public string Address { get; set; }

		/// <summary>
		/// FrameRate uses Order and tag 5, and this class assigns no member to 4. A new member must
		/// take a number not already used here, with Order and tag kept equal.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=5, Name=@"FrameRate", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(5, IsRequired=false, Name=@"FrameRate", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public double FrameRate { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"DecodeStreamInfoPair", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.Types")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"DecodeStreamInfoPair")]
	public partial class DecodeStreamInfoPair
	{
		/// <summary>
		/// Information and State are nested objects, and either may be null after deserialization,
		/// so readers check each before use.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"Information", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"Information")]
		public DecodeStreamInfo Information { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"State", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, Name=@"State")]
		public DecodeStreamState State { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"DecodeStreamState", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.Types")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"DecodeStreamState")]
	public partial class DecodeStreamState
	{
		/// <summary>
		/// State is an enum and defaults to its zero member when absent, so a missing state reads
		/// as that member.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"State", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=false, Name=@"State", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public DecoderState State { get; set; }

		/// <summary>
		/// Result is a nested object, null unless set.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"Result", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, Name=@"Result")]
		public Result Result { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"DecodingStreamStatistics", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.Types")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"DecodingStreamStatistics")]
	public partial class DecodingStreamStatistics
	{
		/// <summary>
		/// Every counter here is a long, so totals can pass int's 2,147,483,647 limit. Ratios are
		/// left to the reader: for example, DroppedPacketCount 5 with TotalPacketCount 1000 gives
		/// 0.5 percent, and a zero total must be guarded before dividing.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"CurrentState", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=false, Name=@"CurrentState", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public DecoderState CurrentState { get; set; }

		/// <summary>
		/// StreamId is declared with the scalar-style ProtoMember form, like the enum and number
		/// fields.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"StreamId", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired=false, Name=@"StreamId", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public DecodeStreamId StreamId { get; set; }

		/// <summary>
		/// ElapsedTime has no unit fixed by this class and decodes as 0 when absent.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3, Name=@"ElapsedTime", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired=false, Name=@"ElapsedTime", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public long ElapsedTime { get; set; }

		/// <summary>
		/// TotalBitCount is stored as a running total, not as a rate; a rate needs ElapsedTime as
		/// well.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=4, Name=@"TotalBitCount", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired=false, Name=@"TotalBitCount", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public long TotalBitCount { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=5, Name=@"TotalFrameCount", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(5, IsRequired=false, Name=@"TotalFrameCount", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public long TotalFrameCount { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=6, Name=@"TotalPacketCount", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(6, IsRequired=false, Name=@"TotalPacketCount", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public long TotalPacketCount { get; set; }

		/// <summary>
		/// DroppedPacketCount is stored separately from TotalPacketCount; this class does not
		/// compute either from the other.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=7, Name=@"DroppedPacketCount", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(7, IsRequired=false, Name=@"DroppedPacketCount", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public long DroppedPacketCount { get; set; }

		/// <summary>
		/// IncompleteFrameCount and LateFrameCount are separate counters, and nothing here ties
		/// them to TotalFrameCount or requires them to be smaller.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=8, Name=@"IncompleteFrameCount", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(8, IsRequired=false, Name=@"IncompleteFrameCount", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public long IncompleteFrameCount { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=9, Name=@"LateFrameCount", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(9, IsRequired=false, Name=@"LateFrameCount", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public long LateFrameCount { get; set; }
	}
}
