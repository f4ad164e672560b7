/*
 * Describes the outcome of a device operation as one serializable tree. Result holds Value,
 * Source, Details and an optional InnerResult of the same type, and each subclass adds one more
 * level of detail: a serial number, then a low-level error code, then a stream id.
 * DataContractSerializer and protobuf-net can both write it. KnownType and ProtoInclude list each
 * subclass, so a member typed as Result can carry any of them and be read back as that subclass.
 * IsSuccess is computed from Value on each read, so a fresh Result, whose Value is Unknown,
 * reports false.
 */
namespace Garvevik.Types
{
	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"Result", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.Types")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"Result")]
	[global::System.Runtime.Serialization.KnownTypeAttribute(typeof(DeviceResult))]
	[global::ProtoBuf.ProtoIncludeAttribute(1, typeof(DeviceResult))]
	public partial class Result
	{
		/// <summary>
		/// In protobuf-net each class in the chain is its own nested message, so field numbers only
		/// need to be unique within one class. Field 1 is taken here by the ProtoInclude for
		/// DeviceResult, so members start at 2, and DeviceResult's own field 2 does not clash with
		/// this one.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"Value", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired=false, Name=@"Value", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public ResultValue Value { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3, Name=@"Source", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired=false, Name=@"Source", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public ResultSource Source { get; set; }

		/// <summary>
		/// InnerResult nests a further Result, possibly a subclass, to any depth. When it is null,
		/// protobuf-net writes nothing for it and a reader leaves it null.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=4, Name=@"InnerResult", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(4, Name=@"InnerResult")]
		public Result InnerResult { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=5, Name=@"Details", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(5, IsRequired=false, Name=@"Details", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public string Details { get; set; }

		/// <summary>
		/// Not sent: true when Value is Success.
		/// </summary>
		public bool IsSuccess { get { return Value == ResultValue.Success; } }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"DeviceResult", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.Types")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"DeviceResult")]
	[global::System.Runtime.Serialization.KnownTypeAttribute(typeof(LowLevelResult))]
	[global::ProtoBuf.ProtoIncludeAttribute(1, typeof(LowLevelResult))]
	public partial class DeviceResult : Result
	{
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"SerialNumber", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired=false, Name=@"SerialNumber", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public string SerialNumber { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"LowLevelResult", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.Types")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"LowLevelResult")]
	[global::System.Runtime.Serialization.KnownTypeAttribute(typeof(LowLevelStreamResult))]
	[global::ProtoBuf.ProtoIncludeAttribute(1, typeof(LowLevelStreamResult))]
	public partial class LowLevelResult : DeviceResult
	{
		/// <summary>
		/// Error defaults to Ok (0), and protobuf-net skips a zero field that is not required, so
		/// an Ok error is absent on the wire and reads back as Ok.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"Error", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired=false, Name=@"Error", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public LowLevelErrorCode Error { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"LowLevelStreamResult", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.Types")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"LowLevelStreamResult")]
	public partial class LowLevelStreamResult : LowLevelResult
	{
		/// <summary>
		/// StreamId can use field 1 because this class has no ProtoInclude of its own; adding a
		/// subclass here would need a different number for that include.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"StreamId", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=false, Name=@"StreamId", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public DecodeStreamId StreamId { get; set; }
	}

	[global::System.Runtime.Serialization.CollectionDataContractAttribute(Name=@"ResultCollection", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.Types")]
	public partial class ResultCollection : System.Collections.Generic.List<Result>
	{
	}
}
