/*
 * Defines the request messages sent to the device service. Each is a plain class marked for both
 * DataContractSerializer and protobuf-net, so one object can travel either way. Most classes have
 * no members and carry nothing but their type; the rest wrap one or a few values, often a data
 * type from Garvevik.Types such as AudioOutData, NetworkConfigData or DeviceSettingsData. Every
 * member pins its wire Name, and its data-contract Order matches its protobuf field number.
 * Renaming a C# property therefore leaves both wire forms unchanged, but renumbering a member
 * makes it unreadable to peers that still use the old number.
 */
namespace Garvevik.WebServiceModel
{
	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"AddUserRequest", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"AddUserRequest")]
	public partial class AddUserRequest
	{
		/// <summary>
		/// Username is a plain string. protobuf-net writes nothing for a null string, so a reader
		/// gets null back.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"Username", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=false, Name=@"Username", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public string Username { get; set; }

		/// <summary>
		/// AccessCode has no special DataFormat, so both serializers write it as ordinary text,
		/// next to Username in the same message.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"AccessCode", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired=false, Name=@"AccessCode", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public string AccessCode { get; set; }

		/// <summary>
		/// Role is an enum sent by number under protobuf-net but by member name under
		/// DataContractSerializer. Renaming a UserRole member alters the data-contract form, while
		/// renumbering it alters the protobuf form.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3, Name=@"Role", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired=false, Name=@"Role", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public Garvevik.Types.UserRole Role { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"AnalogAudioOutRequest", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"AnalogAudioOutRequest")]
	public partial class AnalogAudioOutRequest
	{
		/// <summary>
		/// AudioOut is a nested message with no DataFormat given. A null value is left out and
		/// reads back as null.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"AudioOut", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"AudioOut")]
		public Garvevik.Types.AudioOutData AudioOut { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"AudioOutRequest", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"AudioOutRequest")]
	public partial class AudioOutRequest
	{
		/// <summary>
		/// The two outputs are separate members at fields 1 and 2, so a request may fill either,
		/// both or neither. Any left null is absent on the wire.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"AnalogAudioOut", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"AnalogAudioOut")]
		public Garvevik.Types.AudioOutData AnalogAudioOut { get; set; }

		/// <summary>
		/// Field 2 holds the HDMI side. AnalogAudioOutRequest and HdmiAudioOutRequest each carry
		/// the same AudioOutData type at field 1, under the member name AudioOut.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"HdmiAudioOut", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, Name=@"HdmiAudioOut")]
		public Garvevik.Types.AudioOutData HdmiAudioOut { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"BeginFileUpload", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"BeginFileUpload")]
	public partial class BeginFileUpload
	{
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"CommandReboot", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"CommandReboot")]
	public partial class CommandReboot
	{
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"CommandStart", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"CommandStart")]
	public partial class CommandStart
	{
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"CommandStop", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"CommandStop")]
	public partial class CommandStop
	{
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"ContextRequest", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"ContextRequest")]
	public partial class ContextRequest
	{
		/// <summary>
		/// The five marks are 64-bit values with IsRequired false. protobuf-net omits each one that
		/// is zero, so on that path a reader cannot tell a zero mark from one that was never sent.
		/// DataContractSerializer writes zeros out.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"InfoMark", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=false, Name=@"InfoMark", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public long InfoMark { get; set; }

		/// <summary>
		/// For example, a SettingsMark of 0 with the other four marks set produces a protobuf
		/// message holding only fields 1, 3, 4 and 5.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"SettingsMark", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired=false, Name=@"SettingsMark", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public long SettingsMark { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3, Name=@"StatisticsMark", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired=false, Name=@"StatisticsMark", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public long StatisticsMark { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=4, Name=@"BootMark", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired=false, Name=@"BootMark", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public long BootMark { get; set; }

		/// <summary>
		/// GeneralMark is the last mark, at 5. A sixth mark would take 6 in both attributes to keep
		/// Order and field number in step.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=5, Name=@"GeneralMark", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(5, IsRequired=false, Name=@"GeneralMark", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public long GeneralMark { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"DeleteFile", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"DeleteFile")]
	public partial class DeleteFile
	{
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"GetBootPartitionRequest", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"GetBootPartitionRequest")]
	public partial class GetBootPartitionRequest
	{
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"GetCapture", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"GetCapture")]
	public partial class GetCapture
	{
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"GetDecodeStream", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"GetDecodeStream")]
	public partial class GetDecodeStream
	{
		/// <summary>
		/// Id selects one DecodeStreamId. None is 0, so a GetDecodeStream whose Id is never set
		/// carries None, and protobuf-net sends no field for it.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"Id", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=false, Name=@"Id", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public Garvevik.Types.DecodeStreamId Id { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"GetDecoderData", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"GetDecoderData")]
	public partial class GetDecoderData
	{
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"GetDefaultImage", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"GetDefaultImage")]
	public partial class GetDefaultImage
	{
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"GetDefaultSettingsRequest", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"GetDefaultSettingsRequest")]
	public partial class GetDefaultSettingsRequest
	{
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"GetEncoderData", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"GetEncoderData")]
	public partial class GetEncoderData
	{
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"GetEncoderVideoOutput", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"GetEncoderVideoOutput")]
	public partial class GetEncoderVideoOutput
	{
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"GetEncoding", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"GetEncoding")]
	public partial class GetEncoding
	{
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"GetFriendlyNameRequest", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"GetFriendlyNameRequest")]
	public partial class GetFriendlyNameRequest
	{
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"GetHdmiEdid", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"GetHdmiEdid")]
	public partial class GetHdmiEdid
	{
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"GetMultiCast", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"GetMultiCast")]
	public partial class GetMultiCast
	{
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"GetNetworkRequest", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"GetNetworkRequest")]
	public partial class GetNetworkRequest
	{
		/// <summary>
		/// Interfaces maps a string key to NetworkConfigData, and protobuf-net writes it as
		/// repeated key/value entries. The initializer gives new objects an empty map, and
		/// protobuf-net runs the constructor by default, so an absent member stays empty on that
		/// path. DataContractSerializer builds objects without running initializers, so after a
		/// data-contract read without this member, Interfaces is null. EmitDefaultValue false drops
		/// only a null map from the data-contract form, not an empty one.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"Interfaces", EmitDefaultValue=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=false, Name=@"Interfaces", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.Dictionary<string, Garvevik.Types.NetworkConfigData> Interfaces { get; set; } = new System.Collections.Generic.Dictionary<string, Garvevik.Types.NetworkConfigData>();
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"GetSettingsRequest", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"GetSettingsRequest")]
	public partial class GetSettingsRequest
	{
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"GetUserRoleRequest", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"GetUserRoleRequest")]
	public partial class GetUserRoleRequest
	{
		/// <summary>
		/// Username is the only member. A null Username is not written by protobuf-net, and the
		/// message then reads back with no fields.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"Username", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=false, Name=@"Username", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public string Username { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"GetVideoCapture", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"GetVideoCapture")]
	public partial class GetVideoCapture
	{
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"HdmiAudioOutRequest", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"HdmiAudioOutRequest")]
	public partial class HdmiAudioOutRequest
	{
		/// <summary>
		/// Same shape as AnalogAudioOutRequest: one AudioOutData at field 1 named AudioOut. Only
		/// the message type distinguishes the two.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"AudioOut", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"AudioOut")]
		public Garvevik.Types.AudioOutData AudioOut { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"InfoRequest", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"InfoRequest")]
	public partial class InfoRequest
	{
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"MonitorEdidRequest", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"MonitorEdidRequest")]
	public partial class MonitorEdidRequest
	{
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"ProcampsRequest", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"ProcampsRequest")]
	public partial class ProcampsRequest
	{
		/// <summary>
		/// Procamps is the sole nested payload. When it is null the message has no fields at all
		/// and reads back like an empty request.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"Procamps", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"Procamps")]
		public Garvevik.Types.ProcampsData Procamps { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"SetBootPartitionRequest", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"SetBootPartitionRequest")]
	public partial class SetBootPartitionRequest
	{
		/// <summary>
		/// Running is the zero value. protobuf-net never writes it, and a request left at its
		/// default selects Running; Restore is sent as 1.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"Partition", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=false, Name=@"Partition", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public Garvevik.Types.PartitionSelect Partition { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"SetFriendlyNameRequest", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"SetFriendlyNameRequest")]
	public partial class SetFriendlyNameRequest
	{
		/// <summary>
		/// FriendlyName travels as a string, with no length or content limit set in this type.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"FriendlyName", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=false, Name=@"FriendlyName", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public string FriendlyName { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"SetNetworkRequest", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"SetNetworkRequest")]
	public partial class SetNetworkRequest
	{
		/// <summary>
		/// Same map shape and same null-versus-empty rules as GetNetworkRequest.Interfaces: empty
		/// after construction, null after a data-contract read where it is absent, and left out by
		/// DataContractSerializer only when null.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"Interfaces", EmitDefaultValue=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=false, Name=@"Interfaces", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.Dictionary<string, Garvevik.Types.NetworkConfigData> Interfaces { get; set; } = new System.Collections.Generic.Dictionary<string, Garvevik.Types.NetworkConfigData>();
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"SetSettingsRequest", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"SetSettingsRequest")]
	public partial class SetSettingsRequest
	{
		/// <summary>
		/// UnitSettings and ExtraData are independent nested messages at fields 1 and 2. Either may
		/// be null, and is then left out.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"UnitSettings", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"UnitSettings")]
		public Garvevik.Types.DeviceSettingsData UnitSettings { get; set; }

		/// <summary>
		/// ExtraData has its own type, DeviceSettingsExtraData, and is not part of UnitSettings, so
		/// it can be sent or omitted on its own.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"ExtraData", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, Name=@"ExtraData")]
		public Garvevik.Types.DeviceSettingsExtraData ExtraData { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"SetUserAccessCodeRequest", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"SetUserAccessCodeRequest")]
	public partial class SetUserAccessCodeRequest
	{
		/// <summary>
		/// Uses the same field numbers as AddUserRequest (Username 1, AccessCode 2) but has no
		/// Role.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"Username", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=false, Name=@"Username", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public string Username { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"AccessCode", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired=false, Name=@"AccessCode", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public string AccessCode { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"TimeRequest", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"TimeRequest")]
	public partial class TimeRequest
	{
		/// <summary>
		/// Time is a SystemTime nested message. A null Time sends a TimeRequest with no fields.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"Time", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"Time")]
		public Garvevik.Types.SystemTime Time { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"VideoOutRequest", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.WebServiceModel")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"VideoOutRequest")]
	public partial class VideoOutRequest
	{
		/// <summary>
		/// VideoOut is the only member. VideoOutRequestResponse has the same VideoOutData type at
		/// field 1.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"VideoOut", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"VideoOut")]
		public Garvevik.Types.VideoOutData VideoOut { get; set; }
	}
}
