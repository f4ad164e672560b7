/*
 * Plain data classes for device settings and readings: audio and video output, network adapter and
 * status, time server, serial port, credentials, users, sizes, rectangles, clock time and video
 * timing. They carry attributes for both DataContractSerializer and protobuf-net, so the same
 * object can be written in either format. Apart from one convenience constructor, the classes hold
 * only auto-properties. Several of them nest: VideoOutData holds VideoParameters and ProcampsData,
 * VideoParameters holds VideoMode, and VideoMode holds Size. In every member the DataMember Order
 * equals the ProtoMember tag, and these numbers and the contract Names, not the C# property names,
 * identify fields in serialized data.
 */
namespace Garvevik.Types
{
	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"AudioOutData", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.Types")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"AudioOutData")]
	public partial class AudioOutData
	{
		/// <summary>
		/// Enable, Mute and Volume are independent, so Mute can be true while Enable is false.
		/// Volume accepts any int, so a caller that needs a range must check it before use. Because
		/// IsRequired is false, a reader that finds a field absent leaves the property at its type
		/// default, false or 0.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"Enable", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=false, Name=@"Enable", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public bool Enable { get; set; }

		/// <summary>
		/// Order 2 and tag 2 are kept equal as everywhere in this file. Changing either number, or
		/// the Name, stops data written under the old number from mapping onto this property.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"Mute", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired=false, Name=@"Mute", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public bool Mute { get; set; }

		/// <summary>
		/// Under protobuf-net's default int encoding (a varint), small non-negative volumes take
		/// one or two bytes, while any negative value takes ten.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3, Name=@"Volume", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired=false, Name=@"Volume", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public int Volume { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"Bounds", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.Types")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"Bounds")]
	public partial class Bounds
	{
		/// <summary>
		/// The rectangle is held as four edge coordinates rather than a position plus a size.
		/// Nothing here checks that Right is at least Left or Bottom at least Top, so an inverted
		/// rectangle round-trips unchanged.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"Left", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=false, Name=@"Left", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public int Left { get; set; }

		/// <summary>
		/// Top is paired with Bottom the same way Left is paired with Right; no edge is derived
		/// from another.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"Top", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired=false, Name=@"Top", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public int Top { get; set; }

		/// <summary>
		/// Right is stored as given, not computed. Any width a caller needs must come from Right
		/// and Left together.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3, Name=@"Right", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired=false, Name=@"Right", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public int Right { get; set; }

		/// <summary>
		/// A Bounds that was never assigned decodes with all four edges 0, which looks the same as
		/// an explicit zero-sized rectangle at the origin.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=4, Name=@"Bottom", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired=false, Name=@"Bottom", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public int Bottom { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"Credentials", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.Types")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"Credentials")]
	public partial class Credentials
	{
		/// <summary>
		/// Both strings default to null. protobuf-net does not write a null string, so after a
		/// round trip an unset value comes back null, while an empty string comes back empty.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"UserName", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=false, Name=@"UserName", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public string UserName { get; set; }

		/// <summary>
		/// Password is a plain string: this class applies no encoding or hashing, and both
		/// serializers write whatever value was assigned.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"Password", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired=false, Name=@"Password", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public string Password { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"NetworkConfigData", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.Types")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"NetworkConfigData")]
	public partial class NetworkConfigData
	{
		/// <summary>
		/// Addresses, masks and gateways in this class are strings rather than IPAddress values, so
		/// no format check happens on assignment or deserialization. A malformed value passes
		/// through to whatever code parses it.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"AdapterName", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=false, Name=@"AdapterName", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public string AdapterName { get; set; }

		/// <summary>
		/// DnsName is an unchecked string and may be null when not supplied.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"DnsName", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired=false, Name=@"DnsName", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public string DnsName { get; set; }

		/// <summary>
		/// No MAC address format (separators, case) is enforced here; the string is carried exactly
		/// as set.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3, Name=@"MacAddress", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired=false, Name=@"MacAddress", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public string MacAddress { get; set; }

		/// <summary>
		/// UseDhcp does not clear the static IPv4 fields below, so one object can hold UseDhcp true
		/// together with static address values.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=4, Name=@"UseDhcp", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired=false, Name=@"UseDhcp", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public bool UseDhcp { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=5, Name=@"Ipv4Address", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(5, IsRequired=false, Name=@"Ipv4Address", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public string Ipv4Address { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=6, Name=@"Ipv4BroadcastAddress", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(6, IsRequired=false, Name=@"Ipv4BroadcastAddress", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public string Ipv4BroadcastAddress { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=7, Name=@"Ipv4Gateway", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(7, IsRequired=false, Name=@"Ipv4Gateway", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public string Ipv4Gateway { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=8, Name=@"Ipv4NetMask", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(8, IsRequired=false, Name=@"Ipv4NetMask", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public string Ipv4NetMask { get; set; }

		/// <summary>
		/// Ipv4Metric is the only integer among the address settings. When absent it decodes as 0,
		/// which cannot be told apart from an explicit 0.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=9, Name=@"Ipv4Metric", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(9, IsRequired=false, Name=@"Ipv4Metric", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public int Ipv4Metric { get; set; }

		/// <summary>
		/// The IPv6 address, mask and gateway follow the same pattern as the IPv4 strings:
		/// free-form, unchecked and null when unset.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=10, Name=@"Ipv6Address", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(10, IsRequired=false, Name=@"Ipv6Address", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public string Ipv6Address { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=11, Name=@"Ipv6NetMask", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(11, IsRequired=false, Name=@"Ipv6NetMask", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public string Ipv6NetMask { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=12, Name=@"Ipv6Gateway", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(12, IsRequired=false, Name=@"Ipv6Gateway", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public string Ipv6Gateway { get; set; }

		/// <summary>
		/// Tag and Order 13 are the highest in this class. A new member needs a number not used
		/// here, with Order and tag kept equal.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=13, Name=@"NetworkLinkConfiguration", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(13, IsRequired=false, Name=@"NetworkLinkConfiguration", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public NetworkLinkConfiguration NetworkLinkConfiguration { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"NetworkStatus", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.Types")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"NetworkStatus")]
	public partial class NetworkStatus
	{
		/// <summary>
		/// An empty message decodes to LinkStatus false and Speed 0, so an absent status and a link
		/// reported as down look the same to a reader.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"LinkStatus", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=false, Name=@"LinkStatus", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public bool LinkStatus { get; set; }

		/// <summary>
		/// Speed is not tied to LinkStatus by this class, so a nonzero speed with LinkStatus false
		/// is representable.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"Speed", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired=false, Name=@"Speed", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public int Speed { get; set; }

		/// <summary>
		/// By default protobuf-net writes an enum by its numeric value, while
		/// DataContractSerializer writes it by member name. Renumbering or renaming NetworkDuplex
		/// members therefore changes how existing data reads.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3, Name=@"Duplex", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired=false, Name=@"Duplex", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public NetworkDuplex Duplex { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"NetworkTimeProtocolData", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.Types")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"NetworkTimeProtocolData")]
	public partial class NetworkTimeProtocolData
	{
		/// <summary>
		/// Enable and ServerAddress are independent, so an enabled entry with a null ServerAddress
		/// is representable.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"Enable", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=false, Name=@"Enable", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public bool Enable { get; set; }

		/// <summary>
		/// ServerAddress is an unchecked string; it may hold a host name or an address in any form.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"ServerAddress", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired=false, Name=@"ServerAddress", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public string ServerAddress { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"ProcampsData", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.Types")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"ProcampsData")]
	public partial class ProcampsData
	{
		/// <summary>
		/// The four picture adjustments are plain ints with no range or neutral value set here. An
		/// absent field decodes as 0.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"Hue", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=false, Name=@"Hue", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public int Hue { get; set; }

		/// <summary>
		/// Brightness, like the other three adjustments, is serialized even when negative, at ten
		/// bytes under the default protobuf encoding.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"Brightness", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired=false, Name=@"Brightness", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public int Brightness { get; set; }

		/// <summary>
		/// Contrast has no relationship to the other adjustments enforced by this class.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3, Name=@"Contrast", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired=false, Name=@"Contrast", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public int Contrast { get; set; }

		/// <summary>
		/// Saturation is the last of the four; tags 1 to 4 run in declaration order.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=4, Name=@"Saturation", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired=false, Name=@"Saturation", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public int Saturation { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"RS232Data", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.Types")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"RS232Data")]
	public partial class RS232Data
	{
		/// <summary>
		/// Most of the serial line settings are enum-typed, but a C# enum property accepts
		/// undefined underlying values, so the enum types do not by themselves stop out-of-range
		/// settings.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"Enable", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=false, Name=@"Enable", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public bool Enable { get; set; }

		/// <summary>
		/// BaudRate is an enum rather than a number, so the rate is whatever the RS232BaudRate
		/// member maps to, not a literal bits-per-second value stored here.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"BaudRate", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired=false, Name=@"BaudRate", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public RS232BaudRate BaudRate { get; set; }

		/// <summary>
		/// Parity, DataBits and StopBits are separate enum fields. Nothing here rejects a
		/// combination that the port cannot use.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3, Name=@"Parity", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired=false, Name=@"Parity", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public RS232ParityCheck Parity { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=4, Name=@"DataBits", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired=false, Name=@"DataBits", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public RS232DataBitCount DataBits { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=5, Name=@"StopBits", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(5, IsRequired=false, Name=@"StopBits", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public RS232StopBitCount StopBits { get; set; }

		/// <summary>
		/// FlowControl defaults to the enum's zero member when absent.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=6, Name=@"FlowControl", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(6, IsRequired=false, Name=@"FlowControl", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public RS232FlowControl FlowControl { get; set; }

		/// <summary>
		/// TargetDeviceAddress is an unchecked string and is null when not supplied.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=7, Name=@"TargetDeviceAddress", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(7, IsRequired=false, Name=@"TargetDeviceAddress", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public string TargetDeviceAddress { get; set; }

		/// <summary>
		/// Mode and TcpMode are stored independently; setting one does not change the other.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=8, Name=@"Mode", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(8, IsRequired=false, Name=@"Mode", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public RS232Mode Mode { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=9, Name=@"TcpMode", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(9, IsRequired=false, Name=@"TcpMode", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public RS232TcpMode TcpMode { get; set; }

		/// <summary>
		/// TcpPort is an int, so values outside 0 to 65535 are accepted and serialized; nothing
		/// here clamps them.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=10, Name=@"TcpPort", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(10, IsRequired=false, Name=@"TcpPort", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public int TcpPort { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"Size", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.Types")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"Size")]
	public partial class Size
	{
		/// <summary>
		/// Width and Height carry no sign check, so a negative size round-trips unchanged.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"Width", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=false, Name=@"Width", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public int Width { get; set; }

		/// <summary>
		/// Height is independent of Width; no aspect ratio is kept.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"Height", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired=false, Name=@"Height", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public int Height { get; set; }

		/// <summary>
		/// Declaring the two-argument constructor removes C#'s implicit parameterless one. This
		/// explicit empty constructor restores it for callers and for protobuf-net, which by
		/// default creates objects through a parameterless constructor.
		/// </summary>
		public Size()
		{
		}

		/// <summary>
		/// Copies both values as given with no validation; for example, new Size(1920, 1080) yields
		/// Width 1920 and Height 1080.
		/// </summary>
		public Size(int width, int height)
		{
			Width = width;
			Height = height;
		}
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"SystemTime", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.Types")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"SystemTime")]
	public partial class SystemTime
	{
		/// <summary>
		/// The time is held as six separate ints rather than a DateTime, so no validation happens.
		/// Month 13 or Day 31 in February serializes without error, and no time zone or sub-second
		/// field is carried.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"Year", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=false, Name=@"Year", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public int Year { get; set; }

		/// <summary>
		/// Month is stored as a number with no base (0 or 1) fixed by this class.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"Month", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired=false, Name=@"Month", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public int Month { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3, Name=@"Day", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired=false, Name=@"Day", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public int Day { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=4, Name=@"Hour", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired=false, Name=@"Hour", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public int Hour { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=5, Name=@"Minute", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(5, IsRequired=false, Name=@"Minute", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public int Minute { get; set; }

		/// <summary>
		/// Second is the finest unit here; any fraction of a second is lost.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=6, Name=@"Second", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(6, IsRequired=false, Name=@"Second", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public int Second { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"User", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.Types")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"User")]
	public partial class User
	{
		/// <summary>
		/// User carries a name and a role but no password; Credentials is the separate type that
		/// pairs a name with a password.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"Username", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=false, Name=@"Username", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public string Username { get; set; }

		/// <summary>
		/// Role is an enum and defaults to its zero member when absent, so a missing role reads as
		/// that member, not as "no role".
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"Role", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired=false, Name=@"Role", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public UserRole Role { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"VideoMode", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.Types")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"VideoMode")]
	public partial class VideoMode
	{
		/// <summary>
		/// FrameSize is a nested Size message declared in the short ProtoMember form. Left null, it
		/// is not written and reads back null, so code reading FrameSize.Width must check for null
		/// first.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"FrameSize", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"FrameSize")]
		public Size FrameSize { get; set; }

		/// <summary>
		/// protobuf-net writes a double as a fixed 64-bit value, so a rate such as 29.97 comes back
		/// as exactly the same double that was stored.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"FrameRate", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired=false, Name=@"FrameRate", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public double FrameRate { get; set; }

		/// <summary>
		/// IsInterlaced defaults to false when absent, so a missing flag reads as progressive.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3, Name=@"IsInterlaced", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired=false, Name=@"IsInterlaced", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public bool IsInterlaced { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"VideoOutData", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.Types")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"VideoOutData")]
	public partial class VideoOutData
	{
		/// <summary>
		/// Enable, ModeOrigin and Scaling are value types that default to false or their enum's
		/// zero member. VideoParameters and Procamps are nested objects that stay null unless
		/// assigned.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"Enable", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=false, Name=@"Enable", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public bool Enable { get; set; }

		/// <summary>
		/// ModeOrigin is an enum, so renumbering DisplayModeOrigin members changes the meaning of
		/// protobuf data, and renaming them changes DataContract data.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"ModeOrigin", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired=false, Name=@"ModeOrigin", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public DisplayModeOrigin ModeOrigin { get; set; }

		/// <summary>
		/// VideoParameters is itself nested two levels deep: VideoParameters holds Mode, which
		/// holds FrameSize. Each link may be null after deserialization.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3, Name=@"VideoParameters", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(3, Name=@"VideoParameters")]
		public VideoParameters VideoParameters { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=4, Name=@"Scaling", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired=false, Name=@"Scaling", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public DisplayScaling Scaling { get; set; }

		/// <summary>
		/// Procamps is optional. When null it is omitted from protobuf output rather than written
		/// as four zeros.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=5, Name=@"Procamps", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(5, Name=@"Procamps")]
		public ProcampsData Procamps { get; set; }
	}

	[global::System.Runtime.Serialization.DataContractAttribute(Name=@"VideoParameters", Namespace=@"http://schemas.datacontract.org/2004/07/Garvevik.Types")]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"VideoParameters")]
	public partial class VideoParameters
	{
		/// <summary>
		/// The full resolution sits at Mode.FrameSize.Width and Mode.FrameSize.Height. Mode and
		/// FrameSize may each be null, so readers walk the chain with checks.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1, Name=@"Mode", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"Mode")]
		public VideoMode Mode { get; set; }

		/// <summary>
		/// PixelClock is a plain int with no unit fixed by this class, and 0 when absent.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, Name=@"PixelClock", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired=false, Name=@"PixelClock", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public int PixelClock { get; set; }

		/// <summary>
		/// The horizontal and vertical porch and sync values are independent ints. Nothing here
		/// checks that they agree with the frame size or pixel clock.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3, Name=@"HorizontalFrontPorch", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired=false, Name=@"HorizontalFrontPorch", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public int HorizontalFrontPorch { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=4, Name=@"HorizontalBackPorch", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired=false, Name=@"HorizontalBackPorch", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public int HorizontalBackPorch { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=5, Name=@"HorizontalSync", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(5, IsRequired=false, Name=@"HorizontalSync", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public int HorizontalSync { get; set; }

		/// <summary>
		/// The vertical timing fields mirror the horizontal ones at tags 6 to 8, after the three
		/// horizontal ones at tags 3 to 5.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=6, Name=@"VerticalFrontPorch", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(6, IsRequired=false, Name=@"VerticalFrontPorch", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public int VerticalFrontPorch { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=7, Name=@"VerticalBackPorch", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(7, IsRequired=false, Name=@"VerticalBackPorch", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public int VerticalBackPorch { get; set; }

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=8, Name=@"VerticalSync", IsRequired=false)]
		[global::ProtoBuf.ProtoMemberAttribute(8, IsRequired=false, Name=@"VerticalSync", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public int VerticalSync { get; set; }
	}
}
