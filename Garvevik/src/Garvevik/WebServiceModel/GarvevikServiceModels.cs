/*
 * Declares the message shapes the service exchanges. Each is marked for both the DataContract
 * serializer and protobuf-net, and each member's Order matches its protobuf field number. Requests
 * such as DeleteFiles, GetAllDecodeStreams, GetAllUsersRequest and GetAudioCapture carry no
 * members, so only the message type itself is sent. Responses pair context or status data with one
 * result or a collection of results. GarvevikServiceModelSerializer writes and reads these classes
 * by hand with fixed field numbers, so renumbering a ProtoMember here does not change the wire
 * format that serializer produces.
 */
namespace Garvevik.WebServiceModel
{
	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"DeleteFileResponse", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"DeleteFileResponse")]
	public partial class DeleteFileResponse
	{
		
		/// <summary>
		/// ContextData is nested sub-message field 1. When reading, the handwritten reader keeps
		/// the current instance if reading the field yields null.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"ContextData", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"ContextData")]
		public Garvevik.Types.ContextData ContextData { get; set; }
		
		/// <summary>
		/// Results goes on the wire as repeated field 2, one length-delimited Result per element. A
		/// null collection and an empty one both emit nothing, so both read back as null. Items
		/// read from the wire are appended to an existing collection instead of replacing it.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"Results", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired=false, Name=@"Results", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public Garvevik.Types.ResultCollection Results { get; set; }
	}
	
	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"DeleteFiles", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"DeleteFiles")]
	public partial class DeleteFiles
	{
	}
	
	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"DeleteFilesResponse", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"DeleteFilesResponse")]
	public partial class DeleteFilesResponse
	{
		
		/// <summary>
		/// Same layout and field numbers as DeleteFileResponse: context as field 1, results as
		/// field 2.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"ContextData", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"ContextData")]
		public Garvevik.Types.ContextData ContextData { get; set; }
		
		/// <summary>
		/// Repeated field 2. Runs of field 2 that are split apart on the wire are appended to the
		/// one collection.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"Results", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired=false, Name=@"Results", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public Garvevik.Types.ResultCollection Results { get; set; }
	}
	
	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"DeleteUserRequest", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"DeleteUserRequest")]
	public partial class DeleteUserRequest
	{
		
		/// <summary>
		/// Username is written as string field 1 only when non-null. A null Username and a message
		/// without field 1 therefore read back the same way.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"Username", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=false, Name=@"Username", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public string Username { get; set; }
	}
	
	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"EndFileUpload", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"EndFileUpload")]
	public partial class EndFileUpload
	{
		
		/// <summary>
		/// SessionKey is string field 1. A null key is not written, and reading an empty
		/// EndFileUpload leaves SessionKey null.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"SessionKey", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=false, Name=@"SessionKey", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public string SessionKey { get; set; }
	}
	
	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"EndFileUploadResponse", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"EndFileUploadResponse")]
	public partial class EndFileUploadResponse
	{
		
		/// <summary>
		/// ContextData is nested field 1 and is omitted when null.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"ContextData", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"ContextData")]
		public Garvevik.Types.ContextData ContextData { get; set; }
		
		/// <summary>
		/// Results is repeated field 2 and is read the same way as in DeleteFileResponse.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"Results", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired=false, Name=@"Results", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public Garvevik.Types.ResultCollection Results { get; set; }
	}
	
	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"FriendlyNameRequestResponse", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"FriendlyNameRequestResponse")]
	public partial class FriendlyNameRequestResponse
	{
		
		/// <summary>
		/// ResponseStatus is a ServiceStack type nested as sub-message field 1. It is written and
		/// read through its own overloads on GarvevikServiceModelSerializer.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"ResponseStatus", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"ResponseStatus")]
		public ServiceStack.ResponseStatus ResponseStatus { get; set; }
		
		/// <summary>
		/// This response carries a single Result as field 2, not a ResultCollection. When read, the
		/// Result reader is handed the current Result object.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"Result", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, Name=@"Result")]
		public Garvevik.Types.Result Result { get; set; }
		
		/// <summary>
		/// FriendlyName is string field 3 and is not written when null.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3, Name=@"FriendlyName", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired=false, Name=@"FriendlyName", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public string FriendlyName { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"GetAllDecodeStreams", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"GetAllDecodeStreams")]
	public partial class GetAllDecodeStreams
	{
	}
	
	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"GetAllDecodeStreamsResponse", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"GetAllDecodeStreamsResponse")]
	public partial class GetAllDecodeStreamsResponse
	{
		
		/// <summary>
		/// EmitDefaultValue=false makes the DataContract serializer omit Streams when it is null.
		/// In protobuf each entry is a separate field-1 sub-message holding one key/value pair. An
		/// empty dictionary writes nothing and reads back as null. A key that appears twice on the
		/// wire makes reading throw.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"Streams", EmitDefaultValue=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=false, Name=@"Streams", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.Dictionary<Garvevik.Types.DecodeStreamId, Garvevik.Types.DecodeStreamData> Streams { get; set; }
		
		/// <summary>
		/// Result is declared as DeviceResult, but it is read through the base Result reader and
		/// then cast back.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"Result", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, Name=@"Result")]
		public Garvevik.Types.DeviceResult Result { get; set; }
	}
	
	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"GetAllUsersRequest", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"GetAllUsersRequest")]
	public partial class GetAllUsersRequest
	{
	}
	
	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"GetAudioCapture", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"GetAudioCapture")]
	public partial class GetAudioCapture
	{
	}
	
	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"GetAudioCaptureResponse", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"GetAudioCaptureResponse")]
	public partial class GetAudioCaptureResponse
	{
		
		/// <summary>
		/// Data is nested sub-message field 1 and is omitted when null.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"Data", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"Data")]
		public Garvevik.Types.CaptureAudioData Data { get; set; }
		
		/// <summary>
		/// Result is field 2, written through the shared Result helper.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"Result", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, Name=@"Result")]
		public Garvevik.Types.DeviceResult Result { get; set; }
	}
}
