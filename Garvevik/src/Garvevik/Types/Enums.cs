// Each member's value is its wire value: the pieces that write or read an enum by number
// ((int)member, (Enum)n) and those that map names case by case agree on it.
namespace Garvevik.Types
{
	/// <summary>
	/// At192K is the zero value, so an AudioBitrate that is never set, or that protobuf-net leaves
	/// out because it is zero, reads as At192K. The other members are not in rate order: At96K is 1
	/// and At128K is 2.
	/// </summary>
	public enum AudioBitrate
	{
		At192K = 0,
		At96K = 1,
		At128K = 2,
		At256K = 3
	}

	/// <summary>
	/// At48000HZ is the zero value and so the default; At32000HZ and At44100HZ follow at 1 and 2,
	/// out of numeric rate order.
	/// </summary>
	public enum AudioSamplingRate
	{
		At48000HZ = 0,
		At32000HZ = 1,
		At44100HZ = 2
	}

	public enum AudioInPort
	{
		None = 0,
		Analog = 1,
		Hdmi = 2
	}

	/// <summary>
	/// From Divider_2 on, the suffix in each name is not its stored value: Divider_2 is 1,
	/// Divider_6 is 3 and Divider_16 is 7. So (int)member gives the position in this list, not the
	/// number in the name.
	/// </summary>
	public enum CaptureFpsDivider
	{
		Divider_1 = 0,
		Divider_2 = 1,
		Divider_4 = 2,
		Divider_6 = 3,
		Divider_8 = 4,
		Divider_10 = 5,
		Divider_12 = 6,
		Divider_16 = 7
	}

	public enum DecoderState
	{
		Idle = 0,
		Open = 1,
		Closed = 2,
		Connecting = 3,
		Connected = 4,
		Disconnected = 5
	}

	/// <summary>
	/// None is 2, not 0, so a DeviceType that is never assigned reads as Decoder.
	/// </summary>
	public enum DeviceType
	{
		Decoder = 0,
		Encoder = 1,
		None = 2
	}

	public enum EncoderState
	{
		Initializing = 0,
		Ready = 1,
		AwaitingConnection = 2,
		Encoding = 3,
		Recording = 4
	}

	/// <summary>
	/// PAC is the zero value, so an unset DeviceTimeZone reads as PAC rather than UTC, which is 63.
	/// Values run without gaps from 0 to 89, and names ending in 2 (WIT2, IST2, KST2) are members
	/// of their own with separate values.
	/// </summary>
	public enum DeviceTimeZone
	{
		PAC = 0,
		ADT = 1,
		AKDT = 2,
		AKST = 3,
		AST = 4,
		BST = 5,
		ChST = 6,
		EDT = 7,
		EST = 8,
		HST = 9,
		MDT = 10,
		MST = 11,
		NDT = 12,
		NST = 13,
		PDT = 14,
		PST = 15,
		SAST = 16,
		WAT = 17,
		ACST = 18,
		ACDT = 19,
		AEST = 20,
		AEDT = 21,
		AWST = 22,
		BDT = 23,
		CAT = 24,
		CCT = 25,
		CDT = 26,
		CEDT = 27,
		CET = 28,
		CIST = 29,
		CST = 30,
		CWST = 31,
		EAST = 32,
		EEDT = 33,
		EET = 34,
		EGST = 35,
		EGT = 36,
		FET = 37,
		HKT = 38,
		HMT = 39,
		IRST = 40,
		IST = 41,
		JST = 42,
		KST = 43,
		MEST = 44,
		MET = 45,
		MSD = 46,
		MSK = 47,
		MYT = 48,
		NPT = 49,
		NZDT = 50,
		NZST = 51,
		PKT = 52,
		QYZT = 53,
		ROTT = 54,
		SGT = 55,
		SYOT = 56,
		TJT = 57,
		TLT = 58,
		TMST = 59,
		TRT = 60,
		TVT = 61,
		ULAT = 62,
		UTC = 63,
		UYST = 64,
		UZT = 65,
		VET = 66,
		VLAT = 67,
		VOLT = 68,
		VUT = 69,
		WAST = 70,
		WEDT = 71,
		WEST = 72,
		WET = 73,
		WFT = 74,
		WGST = 75,
		WGT = 76,
		WIB = 77,
		WIT = 78,
		WIT2 = 79,
		WITA = 80,
		WST = 81,
		YEKT = 82,
		YERST = 83,
		YERT = 84,
		IST2 = 85,
		IDT = 86,
		KST2 = 87,
		KDT = 88,
		ART = 89
	}

	public enum StreamAction
	{
		Start = 0,
		Stop = 1,
		PlayStaticImage = 2
	}

	public enum StreamingProtocol
	{
		Garvevik = 0,
		RTSP = 1
	}

	public enum DecodeStreamId
	{
		None = 0,
		AudioBalance = 1,
		AudioErrorConcealment = 2,
		AudioRecovery = 3,
		BufferUsageMeasuring = 4,
		LoadingMeasuring = 5,
		StatusChanges = 6,
		ScalingHistoryEdit = 7,
		ScalingHistoryLog = 8
	}

	/// <summary>
	/// Unknown is the zero value and Success is 1, so a Result whose Value was never assigned is
	/// not a success.
	/// </summary>
	public enum ResultValue
	{
		Unknown = 0,
		Success = 1,
		Fail = 2,
		InvalidArgument = 3,
		InvalidState = 4,
		ServiceMalfunction = 5,
		NotImplemented = 6,
		NotFound = 7,
		Busy = 8,
		NoFrame = 9,
		NotReady = 10,
		RequestTimeout = 11,
		Pending = 12,
		OutOfRange = 13,
		NotInitialized = 14,
		Cancelled = 15,
		NotConnected = 16,
		InvalidCredentials = 17
	}

	/// <summary>
	/// Values fall in separate bands: 0 to 8, 100 to 114, 200 to 203, 300 to 312, and 400. Code
	/// must not treat the range as contiguous or loop from 0 to the highest member.
	/// </summary>
	public enum ResultSource
	{
		Success = 0,
		NotAuthenticated = 1,
		NotAuthorized = 2,
		NotAvailable = 3,
		FailureBadRequest = 4,
		FailureParamsError = 5,
		FailureBadCodec = 6,
		FailureBadResource = 7,
		FailureInternalError = 8,
		LowLevelCreateError = 100,
		LowLevelInitializeError = 101,
		LowLevelSendError = 102,
		LowLevelReceiveError = 103,
		LowLevelRequestError = 104,
		LowLevelStatusError = 105,
		LowLevelDataLengthError = 106,
		LowLevelSessionLimitReachedError = 107,
		LowLevelDiscardFrame = 108,
		LowLevelRegisterMemoryError = 109,
		LowLevelVideoStandardNotSupported = 110,
		LowLevelFrameSizeNotSupported = 111,
		LowLevelCoreNotSupported = 112,
		LowLevelCorePackagingError = 113,
		LowLevelCoreTaggingError = 114,
		AVPathUnlicensed = 200,
		AVPathInUse = 201,
		AVPathBadPath = 202,
		AVPathBadIndex = 203,
		AVOpBadParameters = 300,
		AVOpProcessingError = 301,
		AVOpCreateError = 302,
		AVOpStartError = 303,
		AVOpStopError = 304,
		AVOpModifyError = 305,
		AVOpStateError = 306,
		AVOpFileNotOpenError = 307,
		AVOpTooManyFilesOpenError = 308,
		AVOpBadAVMapError = 309,
		AVOpDriveFullError = 310,
		AVOpFileOperationError = 311,
		AVOpBadSavedFileFormatError = 312,
		VNOpNotOpenError = 400
	}

	/// <summary>
	/// Ok is the zero value, so a LowLevelResult whose Error field is absent on the wire reads as
	/// Ok.
	/// </summary>
	public enum LowLevelErrorCode
	{
		Ok = 0,
		Failed = 1,
		NoData = 2,
		PushbackBufferOverflowed = 3,
		WrongInputTimingDetected = 4,
		PacketDropAfterRestoringFailedDetected = 5,
		AudioOutputBufferSizeExceeded = 6,
		VideoOptimizationProfileFailed = 7,
		ChecksumsDontMatch = 8,
		InvalidVideoOutMode = 9,
		TargetBufferTooSmallForCopying = 10,
		UnknownFile = 11,
		InvalidEdidBinTableFile = 12,
		InvalidEdidListTableFile = 13,
		InvalidAudioOptimizationProfileFile = 14,
		InvalidVideoOutDeviceTableFile = 15,
		InvalidVideoOutModeTableFile = 16,
		InvalidScalingHistoryFile = 17,
		StreamOpenFailed = 18,
		UnknownCallbackId = 19,
		BadState = 20,
		Timeout = 21,
		NotSupported = 22,
		InvalidArgument = 23
	}

	public enum HdmiSignalPath
	{
		Hdmi0 = 0,
		Hdmi1 = 1
	}

	public enum FrameSizeOrigin
	{
		UseInputFrame = 0,
		UseExplicit = 1
	}

	public enum EncodingPreset
	{
		BetterSpeed = 0,
		BetterQuality = 1
	}

	public enum PartitionSelect
	{
		Running = 0,
		Restore = 1
	}

	public enum NetworkLinkConfiguration
	{
		Single = 0,
		DualLink = 1,
		Quad = 2
	}

	public enum NetworkDuplex
	{
		Unknown = 0,
		Half = 1,
		Full = 2
	}

	/// <summary>
	/// Each member's value equals the rate in its name (Baud9600 is 9600), so (int)member yields
	/// the rate itself; Baud000 is the zero value.
	/// </summary>
	public enum RS232BaudRate
	{
		Baud000 = 0,
		Baud075 = 75,
		Baud110 = 110,
		Baud300 = 300,
		Baud1200 = 1200,
		Baud2400 = 2400,
		Baud4800 = 4800,
		Baud9600 = 9600,
		Baud19200 = 19200,
		Baud38400 = 38400,
		Baud57600 = 57600,
		Baud115200 = 115200
	}

	public enum RS232ParityCheck
	{
		None = 0,
		Odd = 1,
		Even = 2
	}

	/// <summary>
	/// As with RS232BaudRate, values equal the count in the name, and DataBits000 is the zero
	/// value.
	/// </summary>
	public enum RS232DataBitCount
	{
		DataBits000 = 0,
		DataBits005 = 5,
		DataBits006 = 6,
		DataBits007 = 7,
		DataBits008 = 8
	}

	/// <summary>
	/// Unlike the data-bit enum, suffixes differ from values: Stopbits010 is 1 and Stopbits020 is
	/// 2, with Default at 0.
	/// </summary>
	public enum RS232StopBitCount
	{
		Default = 0,
		Stopbits010 = 1,
		Stopbits020 = 2
	}

	public enum RS232FlowControl
	{
		None = 0,
		XonXoff = 1
	}

	public enum RS232Mode
	{
		SerialPort = 0,
		Tcp = 1,
		TcpOverHttp = 2
	}

	public enum RS232TcpMode
	{
		Client = 0,
		Server = 1,
		MDXRS232Proxy = 2
	}

	public enum UserRole
	{
		Administrator = 0,
		Operator = 1,
		User = 2,
		NotLogged = 3
	}

	public enum DisplayModeOrigin
	{
		FromFrameGrabber = 0,
		FromParameters = 1
	}

	public enum DisplayScaling
	{
		Unscaled = 0,
		ScaleToOutputMode = 1,
		ScaleToFrameSize = 2
	}

	public enum NetworkPort
	{
		Port1 = 0,
		Port2 = 1
	}
}
