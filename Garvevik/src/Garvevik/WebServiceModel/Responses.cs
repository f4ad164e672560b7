/*
 * Defines the reply messages of the device service. Each is marked for both DataContractSerializer
 * and protobuf-net, with pinned member names and numbers. Most replies carry a payload from
 * Garvevik.Types plus a Result. A member typed Result may hold any Result subclass. A member typed
 * DeviceResult may hold DeviceResult, LowLevelResult or LowLevelStreamResult, because the
 * KnownType and ProtoInclude lists on those classes let both serializers record the concrete type.
 * Some replies add ServiceStack's ResponseStatus at field 1. Two, BeginFileUploadResponse and
 * SetSettingsRequestResponse, carry a ResultCollection instead of a single Result.
 */
namespace Garvevik.WebServiceModel
{
	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"AccessCodeRequestResponse", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"AccessCodeRequestResponse")]
	public partial class AccessCodeRequestResponse
	{
		/// <summary>
		/// ResponseStatus is ServiceStack's status type and is separate from Result. Either may be
		/// null, and is then not written.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"ResponseStatus", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"ResponseStatus")]
		public ServiceStack.ResponseStatus ResponseStatus { get; set; }

		/// <summary>
		/// Result is typed as the base class, so it may arrive as any subclass down to
		/// LowLevelStreamResult.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"Result", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, Name=@"Result")]
		public Garvevik.Types.Result Result { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"AnalogAudioOutRequestResponse", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"AnalogAudioOutRequestResponse")]
	public partial class AnalogAudioOutRequestResponse
	{
		/// <summary>
		/// The field order here is ResponseStatus, then Result, then the AudioOutData payload,
		/// unlike replies that put the payload first.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"ResponseStatus", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"ResponseStatus")]
		public ServiceStack.ResponseStatus ResponseStatus { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"Result", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, Name=@"Result")]
		public Garvevik.Types.Result Result { get; set; }

		/// <summary>
		/// The AudioOut payload at field 3 has the same type and name as
		/// AnalogAudioOutRequest.AudioOut, which sits at field 1 there.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3, Name=@"AudioOut", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(3, Name=@"AudioOut")]
		public Garvevik.Types.AudioOutData AudioOut { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"AudioOutRequestResponse", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"AudioOutRequestResponse")]
	public partial class AudioOutRequestResponse
	{
		/// <summary>
		/// Mirrors AudioOutRequest: the analog output is at field 1 and HDMI at 2, with Result
		/// pushed to field 3.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"AnalogAudioOut", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"AnalogAudioOut")]
		public Garvevik.Types.AudioOutData AnalogAudioOut { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"HdmiAudioOut", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, Name=@"HdmiAudioOut")]
		public Garvevik.Types.AudioOutData HdmiAudioOut { get; set; }

		/// <summary>
		/// Result sits at 3 here, not 2, so code that reads by field number cannot assume one fixed
		/// Result position across replies.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3, Name=@"Result", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(3, Name=@"Result")]
		public Garvevik.Types.Result Result { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"BeginFileUploadResponse", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"BeginFileUploadResponse")]
	public partial class BeginFileUploadResponse
	{
		/// <summary>
		/// SessionKey and UploadFolder are plain strings. protobuf-net does not write null values,
		/// and they read back as null.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"SessionKey", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=false, Name=@"SessionKey", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public string SessionKey { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"UploadFolder", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired=false, Name=@"UploadFolder", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public string UploadFolder { get; set; }

		/// <summary>
		/// Results is a ResultCollection, a List&lt;Result&gt;. protobuf-net writes it as a
		/// repeated field whose entries each keep their own subclass. With no initializer, an
		/// absent list reads back as null, not empty.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3, Name=@"Results", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired=false, Name=@"Results", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public Garvevik.Types.ResultCollection Results { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"BootPartitionRequestResponse", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"BootPartitionRequestResponse")]
	public partial class BootPartitionRequestResponse
	{
		/// <summary>
		/// Running, the zero value, is left out by protobuf-net, so a reply reporting Running
		/// carries no Partition field.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"Partition", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=false, Name=@"Partition", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public Garvevik.Types.PartitionSelect Partition { get; set; }

		/// <summary>
		/// Result at field 2 follows the payload, the layout most replies here share.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"Result", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, Name=@"Result")]
		public Garvevik.Types.Result Result { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"ContextRequestResponse", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"ContextRequestResponse")]
	public partial class ContextRequestResponse
	{
		/// <summary>
		/// ContextData is the payload at field 1. The same type appears in
		/// SetSettingsRequestResponse at field 2.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"ContextData", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"ContextData")]
		public Garvevik.Types.ContextData ContextData { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"Result", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, Name=@"Result")]
		public Garvevik.Types.Result Result { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"GetCaptureResponse", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"GetCaptureResponse")]
	public partial class GetCaptureResponse
	{
		/// <summary>
		/// From this reply on, several getters narrow Result to DeviceResult, keeping the payload
		/// at 1 and Result at 2.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"Data", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"Data")]
		public Garvevik.Types.CaptureData Data { get; set; }

		/// <summary>
		/// Typed DeviceResult, so a plain Result cannot be assigned here. The value can still be a
		/// LowLevelResult or LowLevelStreamResult, and it carries SerialNumber.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"Result", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, Name=@"Result")]
		public Garvevik.Types.DeviceResult Result { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"GetDecodeStreamResponse", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"GetDecodeStreamResponse")]
	public partial class GetDecodeStreamResponse
	{
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"Stream", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"Stream")]
		public Garvevik.Types.DecodeStreamData Stream { get; set; }

		/// <summary>
		/// A LowLevelStreamResult assigned here keeps its StreamId through both serializers,
		/// because DeviceResult lists LowLevelResult and LowLevelResult lists LowLevelStreamResult.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"Result", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, Name=@"Result")]
		public Garvevik.Types.DeviceResult Result { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"GetDecoderDataResponse", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"GetDecoderDataResponse")]
	public partial class GetDecoderDataResponse
	{
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"Data", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"Data")]
		public Garvevik.Types.DecoderSettingsData Data { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"Result", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, Name=@"Result")]
		public Garvevik.Types.DeviceResult Result { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"GetDefaultImageResponse", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"GetDefaultImageResponse")]
	public partial class GetDefaultImageResponse
	{
		/// <summary>
		/// DefaultImagePath is a string. A null path is omitted and reads back as null.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"DefaultImagePath", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=false, Name=@"DefaultImagePath", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public string DefaultImagePath { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"Result", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, Name=@"Result")]
		public Garvevik.Types.DeviceResult Result { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"GetDeviceSettingsRequestResponse", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"GetDeviceSettingsRequestResponse")]
	public partial class GetDeviceSettingsRequestResponse
	{
		/// <summary>
		/// Unlike the neighbouring getters, this reply's Result is the base Result type, not
		/// DeviceResult.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"Settings", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"Settings")]
		public Garvevik.Types.DeviceSettingsData Settings { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"Result", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, Name=@"Result")]
		public Garvevik.Types.Result Result { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"GetEncoderDataResponse", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"GetEncoderDataResponse")]
	public partial class GetEncoderDataResponse
	{
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"Data", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"Data")]
		public Garvevik.Types.EncoderSettingsData Data { get; set; }

		/// <summary>
		/// DeviceResult again, holding the outcome for the EncoderSettingsData payload at field 1.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"Result", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, Name=@"Result")]
		public Garvevik.Types.DeviceResult Result { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"GetEncoderVideoOutputResponse", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"GetEncoderVideoOutputResponse")]
	public partial class GetEncoderVideoOutputResponse
	{
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"Data", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"Data")]
		public Garvevik.Types.EncoderVideoOutData Data { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"Result", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, Name=@"Result")]
		public Garvevik.Types.DeviceResult Result { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"GetEncodingResponse", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"GetEncodingResponse")]
	public partial class GetEncodingResponse
	{
		/// <summary>
		/// EncodingData at field 1 with a DeviceResult at 2, the same pattern as the other encoder
		/// getters.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"Data", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"Data")]
		public Garvevik.Types.EncodingData Data { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"Result", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, Name=@"Result")]
		public Garvevik.Types.DeviceResult Result { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"GetHdmiEdidResponse", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"GetHdmiEdidResponse")]
	public partial class GetHdmiEdidResponse
	{
		/// <summary>
		/// HdmiEdid is a byte array. protobuf-net writes it as one length-prefixed bytes field, and
		/// DataContractSerializer writes it as base64 text. A null array is left out of the
		/// protobuf form.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"HdmiEdid", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=false, Name=@"HdmiEdid", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public byte[] HdmiEdid { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"Result", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, Name=@"Result")]
		public Garvevik.Types.DeviceResult Result { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"GetMultiCastResponse", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"GetMultiCastResponse")]
	public partial class GetMultiCastResponse
	{
		/// <summary>
		/// MulticastData payload at field 1. If it is null, only the Result can be present.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"Data", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"Data")]
		public Garvevik.Types.MulticastData Data { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"Result", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, Name=@"Result")]
		public Garvevik.Types.DeviceResult Result { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"GetUserRoleRequestResponse", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"GetUserRoleRequestResponse")]
	public partial class GetUserRoleRequestResponse
	{
		/// <summary>
		/// Role is the only member; this reply has no Result and no ResponseStatus.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"Role", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=false, Name=@"Role", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public Garvevik.Types.UserRole Role { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"GetVideoCaptureResponse", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"GetVideoCaptureResponse")]
	public partial class GetVideoCaptureResponse
	{
		/// <summary>
		/// CaptureFpsDivider travels by its position value, so Divider_1 (0) is not written and
		/// Divider_16 arrives as 7.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"FpsDivider", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=false, Name=@"FpsDivider", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public Garvevik.Types.CaptureFpsDivider FpsDivider { get; set; }

		/// <summary>
		/// Result sits between the two payload fields, at 2.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"Result", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, Name=@"Result")]
		public Garvevik.Types.DeviceResult Result { get; set; }

		/// <summary>
		/// NoSignalDelay is an int at field 3. A zero delay is omitted by protobuf-net and reads
		/// back as 0.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3, Name=@"NoSignalDelay", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired=false, Name=@"NoSignalDelay", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public int NoSignalDelay { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"HdmiAudioOutRequestResponse", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"HdmiAudioOutRequestResponse")]
	public partial class HdmiAudioOutRequestResponse
	{
		/// <summary>
		/// Same layout as AnalogAudioOutRequestResponse, so only the message type tells the two
		/// apart.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"ResponseStatus", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"ResponseStatus")]
		public ServiceStack.ResponseStatus ResponseStatus { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"Result", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, Name=@"Result")]
		public Garvevik.Types.Result Result { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3, Name=@"AudioOut", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(3, Name=@"AudioOut")]
		public Garvevik.Types.AudioOutData AudioOut { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"InfoRequestResponse", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"InfoRequestResponse")]
	public partial class InfoRequestResponse
	{
		/// <summary>
		/// Info is the DeviceInfoData payload, and Result here is the base type, not DeviceResult.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"Info", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"Info")]
		public Garvevik.Types.DeviceInfoData Info { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"Result", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, Name=@"Result")]
		public Garvevik.Types.Result Result { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"MonitorEdidRequestResponse", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"MonitorEdidRequestResponse")]
	public partial class MonitorEdidRequestResponse
	{
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"ResponseStatus", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"ResponseStatus")]
		public ServiceStack.ResponseStatus ResponseStatus { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"Result", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, Name=@"Result")]
		public Garvevik.Types.Result Result { get; set; }

		/// <summary>
		/// EDID comes last, at field 3 after ResponseStatus and Result. It uses the same byte-array
		/// encoding as GetHdmiEdidResponse.HdmiEdid.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3, Name=@"EDID", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired=false, Name=@"EDID", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public byte[] EDID { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"NetworkRequestResponse", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"NetworkRequestResponse")]
	public partial class NetworkRequestResponse
	{
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"ResponseStatus", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"ResponseStatus")]
		public ServiceStack.ResponseStatus ResponseStatus { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"Result", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, Name=@"Result")]
		public Garvevik.Types.Result Result { get; set; }

		/// <summary>
		/// Interfaces at field 3 follows the same map rules as the request classes. It is empty
		/// after construction and null after DataContractSerializer reads a message without it. The
		/// data-contract form drops it only when it is null.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3, Name=@"Interfaces", EmitDefaultValue=false)]
		[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired=false, Name=@"Interfaces", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.Dictionary<string, Garvevik.Types.NetworkConfigData> Interfaces { get; set; } = new System.Collections.Generic.Dictionary<string, Garvevik.Types.NetworkConfigData>();
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"ProcampsRequestResponse", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"ProcampsRequestResponse")]
	public partial class ProcampsRequestResponse
	{
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"ResponseStatus", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"ResponseStatus")]
		public ServiceStack.ResponseStatus ResponseStatus { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"Result", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, Name=@"Result")]
		public Garvevik.Types.Result Result { get; set; }

		/// <summary>
		/// Procamps at field 3 mirrors ProcampsRequest.Procamps, which is field 1 there.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3, Name=@"Procamps", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(3, Name=@"Procamps")]
		public Garvevik.Types.ProcampsData Procamps { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"SetSettingsRequestResponse", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"SetSettingsRequestResponse")]
	public partial class SetSettingsRequestResponse
	{
		/// <summary>
		/// Results is field 1 here, not 3 as in BeginFileUploadResponse. Each entry may be a
		/// different Result subclass, and list order is kept.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"Results", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=false, Name=@"Results", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public Garvevik.Types.ResultCollection Results { get; set; }

		/// <summary>
		/// ContextData is at field 2 here, against 1 in ContextRequestResponse.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"ContextData", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, Name=@"ContextData")]
		public Garvevik.Types.ContextData ContextData { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"VideoOutRequestResponse", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"VideoOutRequestResponse")]
	public partial class VideoOutRequestResponse
	{
		/// <summary>
		/// VideoOut at field 1 and Result at 2 follow the payload-first layout.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"VideoOut", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"VideoOut")]
		public Garvevik.Types.VideoOutData VideoOut { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"Result", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, Name=@"Result")]
		public Garvevik.Types.Result Result { get; set; }
	}
}
