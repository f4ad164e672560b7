/*
 * Maps a numeric type key from the protobuf-net runtime to the Read overload for the matching
 * Garvevik or ServiceStack type, and passes that overload the existing value and the ProtoReader.
 * Deserialize is the single entry point. Keys 0 to 120, 157 and 159 cast the incoming value
 * straight to the target type. The other keys call small static helpers, which pass default(T)
 * instead when value is null. Every branch returns its result as object, and a key with no case
 * returns null.
 */
using System.Collections.Generic;

    public sealed partial class GarvevikServiceModelSerializer
        : ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// protobuf-net calls this override with the key it pairs with a type, the existing
        /// instance to read into or null, and the reader. The method reads nothing itself: it picks
        /// a Read overload by key and returns that overload's result. If value's runtime type does
        /// not match the type named for its key, the cast throws InvalidCastException, and Read is
        /// never called.
        /// </summary>
        protected override object Deserialize(int key, object value, global::ProtoBuf.ProtoReader source)
        {
            // The cases cover every key from 0 to 160 with no gaps. Each case must name the same
            // type that the model pairs with that key. Renumbering or reordering cases without
            // changing that pairing would cast value to the wrong type or send the reader to the
            // wrong Read.
            switch (key)
            {
                // Keys 0 to 47 cover the Garvevik.Types models and use a direct cast. For a
                // reference type, a null value passes through such a cast unchanged, so the Read
                // overload is the one that receives null.
                case 0: return Read((Garvevik.Types.DecoderInfoData)value, source);
                case 1: return Read((Garvevik.Types.EncoderInfoData)value, source);
                case 2: return Read((Garvevik.Types.DecoderSettingsData)value, source);
                case 3: return Read((Garvevik.Types.EncoderSettingsData)value, source);
                case 4: return Read((Garvevik.Types.DecoderStatistics)value, source);
                case 5: return Read((Garvevik.Types.EncoderStatistics)value, source);
                case 6: return Read((Garvevik.Types.DeviceResult)value, source);
                case 7: return Read((Garvevik.Types.LowLevelResult)value, source);
                case 8: return Read((Garvevik.Types.LowLevelStreamResult)value, source);
                case 9: return Read((Garvevik.Types.AudioOutData)value, source);
                case 10: return Read((Garvevik.Types.Bounds)value, source);
                case 11: return Read((Garvevik.Types.CaptureAudioData)value, source);
                case 12: return Read((Garvevik.Types.CaptureData)value, source);
                case 13: return Read((Garvevik.Types.ContextData)value, source);
                case 14: return Read((Garvevik.Types.Credentials)value, source);
                case 15: return Read((Garvevik.Types.DecoderFailsafeInfo)value, source);
                case 16: return Read((Garvevik.Types.DeviceInfoData)value, source);
                case 17: return Read((Garvevik.Types.DeviceSettingsData)value, source);
                case 18: return Read((Garvevik.Types.DeviceStatistics)value, source);
                case 19: return Read((Garvevik.Types.DecoderVideoOutData)value, source);
                case 20: return Read((Garvevik.Types.DecodeStreamData)value, source);
                case 21: return Read((Garvevik.Types.DecodeStreamInfo)value, source);
                // DecodeStreamInfoPair has its own key here. It also appears as the Value type of
                // the pair read through key 126, and the two keys select different overloads.
                case 22: return Read((Garvevik.Types.DecodeStreamInfoPair)value, source);
                case 23: return Read((Garvevik.Types.DecodeStreamState)value, source);
                case 24: return Read((Garvevik.Types.DecodingStreamStatistics)value, source);
                case 25: return Read((Garvevik.Types.Result)value, source);
                case 26: return Read((Garvevik.Types.DeviceSettingsExtraData)value, source);
                case 27: return Read((Garvevik.Types.EncoderVideoOutData)value, source);
                case 28: return Read((Garvevik.Types.EncodingData)value, source);
                case 29: return Read((Garvevik.Types.EncodingStreamStatistics)value, source);
                case 30: return Read((Garvevik.Types.GeneralData)value, source);
                case 31: return Read((Garvevik.Types.GroupOfPictures)value, source);
                case 32: return Read((Garvevik.Types.MulticastData)value, source);
                case 33: return Read((Garvevik.Types.NetworkConfigData)value, source);
                // NetworkStatus is read on its own under key 34. It is also the Value type of the
                // NetworkPort pair read through key 128.
                case 34: return Read((Garvevik.Types.NetworkStatus)value, source);
                case 35: return Read((Garvevik.Types.NetworkTimeProtocolData)value, source);
                case 36: return Read((Garvevik.Types.ProcampsData)value, source);
                case 37: return Read((Garvevik.Types.RateControl)value, source);
                case 38: return Read((Garvevik.Types.RecordingData)value, source);
                case 39: return Read((Garvevik.Types.ResultCollection)value, source);
                case 40: return Read((Garvevik.Types.RS232Data)value, source);
                case 41: return Read((Garvevik.Types.RtspData)value, source);
                case 42: return Read((Garvevik.Types.Size)value, source);
                case 43: return Read((Garvevik.Types.SystemTime)value, source);
                case 44: return Read((Garvevik.Types.User)value, source);
                case 45: return Read((Garvevik.Types.VideoMode)value, source);
                case 46: return Read((Garvevik.Types.VideoOutData)value, source);
                case 47: return Read((Garvevik.Types.VideoParameters)value, source);
                // Keys 48 to 120 move to the Garvevik.WebServiceModel types and keep the same
                // direct-cast pattern as the block above.
                case 48: return Read((Garvevik.WebServiceModel.AccessCodeRequestResponse)value, source);
                case 49: return Read((Garvevik.WebServiceModel.AddUserRequest)value, source);
                case 50: return Read((Garvevik.WebServiceModel.AnalogAudioOutRequest)value, source);
                case 51: return Read((Garvevik.WebServiceModel.AnalogAudioOutRequestResponse)value, source);
                case 52: return Read((Garvevik.WebServiceModel.AudioOutRequest)value, source);
                case 53: return Read((Garvevik.WebServiceModel.AudioOutRequestResponse)value, source);
                case 54: return Read((Garvevik.WebServiceModel.BeginFileUpload)value, source);
                case 55: return Read((Garvevik.WebServiceModel.BeginFileUploadResponse)value, source);
                case 56: return Read((Garvevik.WebServiceModel.BootPartitionRequestResponse)value, source);
                case 57: return Read((Garvevik.WebServiceModel.CommandReboot)value, source);
                case 58: return Read((Garvevik.WebServiceModel.CommandStart)value, source);
                case 59: return Read((Garvevik.WebServiceModel.CommandStop)value, source);
                case 60: return Read((Garvevik.WebServiceModel.ContextRequest)value, source);
                case 61: return Read((Garvevik.WebServiceModel.ContextRequestResponse)value, source);
                case 62: return Read((Garvevik.WebServiceModel.DeleteFile)value, source);
                case 63: return Read((Garvevik.WebServiceModel.DeleteFileResponse)value, source);
                case 64: return Read((Garvevik.WebServiceModel.DeleteFiles)value, source);
                case 65: return Read((Garvevik.WebServiceModel.DeleteFilesResponse)value, source);
                case 66: return Read((Garvevik.WebServiceModel.DeleteUserRequest)value, source);
                case 67: return Read((Garvevik.WebServiceModel.EndFileUpload)value, source);
                case 68: return Read((Garvevik.WebServiceModel.EndFileUploadResponse)value, source);
                case 69: return Read((Garvevik.WebServiceModel.FriendlyNameRequestResponse)value, source);
                case 70: return Read((Garvevik.WebServiceModel.GetAllDecodeStreams)value, source);
                case 71: return Read((Garvevik.WebServiceModel.GetAllDecodeStreamsResponse)value, source);
                case 72: return Read((Garvevik.WebServiceModel.GetAllUsersRequest)value, source);
                case 73: return Read((Garvevik.WebServiceModel.GetAudioCapture)value, source);
                case 74: return Read((Garvevik.WebServiceModel.GetAudioCaptureResponse)value, source);
                case 75: return Read((Garvevik.WebServiceModel.GetBootPartitionRequest)value, source);
                case 76: return Read((Garvevik.WebServiceModel.GetCapture)value, source);
                case 77: return Read((Garvevik.WebServiceModel.GetCaptureResponse)value, source);
                case 78: return Read((Garvevik.WebServiceModel.GetDecoderData)value, source);
                case 79: return Read((Garvevik.WebServiceModel.GetDecoderDataResponse)value, source);
                case 80: return Read((Garvevik.WebServiceModel.GetDecodeStream)value, source);
                case 81: return Read((Garvevik.WebServiceModel.GetDecodeStreamResponse)value, source);
                case 82: return Read((Garvevik.WebServiceModel.GetDefaultImage)value, source);
                case 83: return Read((Garvevik.WebServiceModel.GetDefaultImageResponse)value, source);
                case 84: return Read((Garvevik.WebServiceModel.GetDefaultSettingsRequest)value, source);
                case 85: return Read((Garvevik.WebServiceModel.GetDeviceSettingsRequestResponse)value, source);
                case 86: return Read((Garvevik.WebServiceModel.GetEncoderData)value, source);
                case 87: return Read((Garvevik.WebServiceModel.GetEncoderDataResponse)value, source);
                case 88: return Read((Garvevik.WebServiceModel.GetEncoderVideoOutput)value, source);
                case 89: return Read((Garvevik.WebServiceModel.GetEncoderVideoOutputResponse)value, source);
                case 90: return Read((Garvevik.WebServiceModel.GetEncoding)value, source);
                case 91: return Read((Garvevik.WebServiceModel.GetEncodingResponse)value, source);
                case 92: return Read((Garvevik.WebServiceModel.GetFriendlyNameRequest)value, source);
                case 93: return Read((Garvevik.WebServiceModel.GetHdmiEdid)value, source);
                case 94: return Read((Garvevik.WebServiceModel.GetHdmiEdidResponse)value, source);
                case 95: return Read((Garvevik.WebServiceModel.GetMultiCast)value, source);
                case 96: return Read((Garvevik.WebServiceModel.GetMultiCastResponse)value, source);
                case 97: return Read((Garvevik.WebServiceModel.GetNetworkRequest)value, source);
                case 98: return Read((Garvevik.WebServiceModel.GetSettingsRequest)value, source);
                case 99: return Read((Garvevik.WebServiceModel.GetUserRoleRequest)value, source);
                case 100: return Read((Garvevik.WebServiceModel.GetUserRoleRequestResponse)value, source);
                case 101: return Read((Garvevik.WebServiceModel.GetVideoCapture)value, source);
                case 102: return Read((Garvevik.WebServiceModel.GetVideoCaptureResponse)value, source);
                case 103: return Read((Garvevik.WebServiceModel.HdmiAudioOutRequest)value, source);
                case 104: return Read((Garvevik.WebServiceModel.HdmiAudioOutRequestResponse)value, source);
                case 105: return Read((Garvevik.WebServiceModel.InfoRequest)value, source);
                case 106: return Read((Garvevik.WebServiceModel.InfoRequestResponse)value, source);
                case 107: return Read((Garvevik.WebServiceModel.MonitorEdidRequest)value, source);
                case 108: return Read((Garvevik.WebServiceModel.MonitorEdidRequestResponse)value, source);
                case 109: return Read((Garvevik.WebServiceModel.NetworkRequestResponse)value, source);
                case 110: return Read((Garvevik.WebServiceModel.ProcampsRequest)value, source);
                case 111: return Read((Garvevik.WebServiceModel.ProcampsRequestResponse)value, source);
                case 112: return Read((Garvevik.WebServiceModel.SetBootPartitionRequest)value, source);
                case 113: return Read((Garvevik.WebServiceModel.SetFriendlyNameRequest)value, source);
                case 114: return Read((Garvevik.WebServiceModel.SetNetworkRequest)value, source);
                case 115: return Read((Garvevik.WebServiceModel.SetSettingsRequest)value, source);
                case 116: return Read((Garvevik.WebServiceModel.SetSettingsRequestResponse)value, source);
                case 117: return Read((Garvevik.WebServiceModel.SetUserAccessCodeRequest)value, source);
                case 118: return Read((Garvevik.WebServiceModel.TimeRequest)value, source);
                case 119: return Read((Garvevik.WebServiceModel.VideoOutRequest)value, source);
                case 120: return Read((Garvevik.WebServiceModel.VideoOutRequestResponse)value, source);
                // From key 121 on, cases go through a helper instead of an inline cast, except
                // keys 157 and 159. The helper tests value for null before any cast, so the Read
                // overload gets default(T) and never sees null.
                case 121: return _121(value, source);
                case 122: return _122(value, source);
                case 123: return _123(value, source);
                case 124: return _124(value, source);
                case 125: return _125(value, source);
                case 126: return _126(value, source);
                case 127: return _127(value, source);
                case 128: return _128(value, source);
                case 129: return _129(value, source);
                case 130: return _130(value, source);
                case 131: return _131(value, source);
                case 132: return _132(value, source);
                case 133: return _133(value, source);
                case 134: return _134(value, source);
                case 135: return _135(value, source);
                case 136: return _136(value, source);
                case 137: return _137(value, source);
                case 138: return _138(value, source);
                case 139: return _139(value, source);
                case 140: return _140(value, source);
                case 141: return _141(value, source);
                case 142: return _142(value, source);
                case 143: return _143(value, source);
                case 144: return _144(value, source);
                case 145: return _145(value, source);
                case 146: return _146(value, source);
                case 147: return _147(value, source);
                case 148: return _148(value, source);
                case 149: return _149(value, source);
                case 150: return _150(value, source);
                case 151: return _151(value, source);
                case 152: return _152(value, source);
                case 153: return _153(value, source);
                case 154: return _154(value, source);
                case 155: return _155(value, source);
                case 156: return _156(value, source);
                // ServiceStack.ResponseStatus goes back to the direct cast used for keys 0 to 120,
                // so a null value reaches its Read overload as null.
                case 157: return Read((ServiceStack.ResponseStatus)value, source);
                // Key 158 uses the helper route again, for NetworkPort. NetworkPort is also the
                // Key type of the pair read through key 128.
                case 158: return _158(value, source);
                // ResponseError, like ResponseStatus, is cast directly, so a null value reaches
                // Read as null.
                case 159: return Read((ServiceStack.ResponseError)value, source);
                case 160: return _160(value, source);
                // An unrecognised key, such as -1 or 161, returns null without any call on source.
                // The caller gets no object, and this method does not move the reader.
                default: return default(object);
            }
        }
    
        /// <summary>
        /// Helper for key 121. Like every numbered helper below, it takes value as object so the
        /// switch can call all of them the same way. It returns the Read result as object.
        /// </summary>
        internal static object _121(object value, global::ProtoBuf.ProtoReader source)
        {
            // Both branches call the same Read overload, because both arguments have the static
            // type AudioBitrate; only the argument differs. If AudioBitrate is a value type,
            // casting a null object to it throws NullReferenceException. The null test avoids this
            // by passing default(AudioBitrate) instead.
            return (value == null) ? Read(default(Garvevik.Types.AudioBitrate), source) : Read((Garvevik.Types.AudioBitrate)value, source);
        }
        
        internal static object _122(object value, global::ProtoBuf.ProtoReader source)
        {
            // A non-null value must already be an AudioSamplingRate at run time, or the cast
            // throws InvalidCastException before Read is called.
            return (value == null) ? Read(default(Garvevik.Types.AudioSamplingRate), source) : Read((Garvevik.Types.AudioSamplingRate)value, source);
        }
        
        internal static object _123(object value, global::ProtoBuf.ProtoReader source)
        {
            return (value == null) ? Read(default(Garvevik.Types.AudioInPort), source) : Read((Garvevik.Types.AudioInPort)value, source);
        }
        
        internal static object _124(object value, global::ProtoBuf.ProtoReader source)
        {
            // If value is null, Read gets default(CaptureFpsDivider) instead of a cast of null.
            return (value == null) ? Read(default(Garvevik.Types.CaptureFpsDivider), source) : Read((Garvevik.Types.CaptureFpsDivider)value, source);
        }
        
        internal static object _125(object value, global::ProtoBuf.ProtoReader source)
        {
            return (value == null) ? Read(default(Garvevik.Types.DecoderState), source) : Read((Garvevik.Types.DecoderState)value, source);
        }
        
        internal static object _126(object value, global::ProtoBuf.ProtoReader source)
        {
            // KeyValuePair is a struct, so without the null test, casting null to
            // KeyValuePair<DecodeStreamId, DecodeStreamInfoPair> would throw
            // NullReferenceException. With the test, a null value becomes a pair with Key =
            // default(DecodeStreamId) and Value = default(DecodeStreamInfoPair).
            return (value == null) ? Read(default(System.Collections.Generic.KeyValuePair<Garvevik.Types.DecodeStreamId, Garvevik.Types.DecodeStreamInfoPair>), source) : Read((System.Collections.Generic.KeyValuePair<Garvevik.Types.DecodeStreamId, Garvevik.Types.DecodeStreamInfoPair>)value, source);
        }
        
        internal static object _127(object value, global::ProtoBuf.ProtoReader source)
        {
            return (value == null) ? Read(default(Garvevik.Types.DeviceType), source) : Read((Garvevik.Types.DeviceType)value, source);
        }
        
        internal static object _128(object value, global::ProtoBuf.ProtoReader source)
        {
            // This key selects the overload for the NetworkPort-to-NetworkStatus pair, not the
            // standalone overloads reached through keys 158 and 34. The type arguments alone
            // decide which overload the compiler binds.
            return (value == null) ? Read(default(System.Collections.Generic.KeyValuePair<Garvevik.Types.NetworkPort, Garvevik.Types.NetworkStatus>), source) : Read((System.Collections.Generic.KeyValuePair<Garvevik.Types.NetworkPort, Garvevik.Types.NetworkStatus>)value, source);
        }
        
        internal static object _129(object value, global::ProtoBuf.ProtoReader source)
        {
            // If value is null, Read gets default(EncoderState); otherwise value is cast to
            // EncoderState.
            return (value == null) ? Read(default(Garvevik.Types.EncoderState), source) : Read((Garvevik.Types.EncoderState)value, source);
        }
        
        internal static object _130(object value, global::ProtoBuf.ProtoReader source)
        {
            // Keys 126, 130, 131 and 135 all take pairs keyed by DecodeStreamId, each with a
            // different Value type. Changing one type argument here would bind a different
            // overload, or fail to compile if none matches.
            return (value == null) ? Read(default(System.Collections.Generic.KeyValuePair<Garvevik.Types.DecodeStreamId, Garvevik.Types.DecodeStreamData>), source) : Read((System.Collections.Generic.KeyValuePair<Garvevik.Types.DecodeStreamId, Garvevik.Types.DecodeStreamData>)value, source);
        }
        
        internal static object _131(object value, global::ProtoBuf.ProtoReader source)
        {
            // The Value type here is StreamAction, which key 134 also reads on its own. This case
            // still needs its own helper, because the cast target is the whole pair.
            return (value == null) ? Read(default(System.Collections.Generic.KeyValuePair<Garvevik.Types.DecodeStreamId, Garvevik.Types.StreamAction>), source) : Read((System.Collections.Generic.KeyValuePair<Garvevik.Types.DecodeStreamId, Garvevik.Types.StreamAction>)value, source);
        }
        
        internal static object _132(object value, global::ProtoBuf.ProtoReader source)
        {
            // For a null value, the substituted pair has a null Key, since default(string) is
            // null, and its Value is default(NetworkConfigData). NetworkConfigData on its own is
            // key 33.
            return (value == null) ? Read(default(System.Collections.Generic.KeyValuePair<string, Garvevik.Types.NetworkConfigData>), source) : Read((System.Collections.Generic.KeyValuePair<string, Garvevik.Types.NetworkConfigData>)value, source);
        }
        
        internal static object _133(object value, global::ProtoBuf.ProtoReader source)
        {
            // If value is null, Read gets default(DeviceTimeZone); otherwise value is cast to
            // DeviceTimeZone.
            return (value == null) ? Read(default(Garvevik.Types.DeviceTimeZone), source) : Read((Garvevik.Types.DeviceTimeZone)value, source);
        }
        
        internal static object _134(object value, global::ProtoBuf.ProtoReader source)
        {
            // Standalone StreamAction. If value is null, the helper passes default(StreamAction),
            // and this is the value Read receives.
            return (value == null) ? Read(default(Garvevik.Types.StreamAction), source) : Read((Garvevik.Types.StreamAction)value, source);
        }
        
        internal static object _135(object value, global::ProtoBuf.ProtoReader source)
        {
            // Pair of DecodeStreamId and DecodingStreamStatistics. A null value becomes a pair of
            // the two defaults, and DecodingStreamStatistics on its own is key 24.
            return (value == null) ? Read(default(System.Collections.Generic.KeyValuePair<Garvevik.Types.DecodeStreamId, Garvevik.Types.DecodingStreamStatistics>), source) : Read((System.Collections.Generic.KeyValuePair<Garvevik.Types.DecodeStreamId, Garvevik.Types.DecodingStreamStatistics>)value, source);
        }
        
        internal static object _136(object value, global::ProtoBuf.ProtoReader source)
        {
            // If value is null, Read gets default(StreamingProtocol); otherwise value is cast to
            // StreamingProtocol.
            return (value == null) ? Read(default(Garvevik.Types.StreamingProtocol), source) : Read((Garvevik.Types.StreamingProtocol)value, source);
        }
        
        internal static object _137(object value, global::ProtoBuf.ProtoReader source)
        {
            // DecodeStreamId on its own. This is the same type used as the pair Key in keys 126,
            // 130, 131 and 135.
            return (value == null) ? Read(default(Garvevik.Types.DecodeStreamId), source) : Read((Garvevik.Types.DecodeStreamId)value, source);
        }
        
        internal static object _138(object value, global::ProtoBuf.ProtoReader source)
        {
            // Keys 138 and 139 handle ResultValue and ResultSource separately. Each gets its own
            // default when value is null.
            return (value == null) ? Read(default(Garvevik.Types.ResultValue), source) : Read((Garvevik.Types.ResultValue)value, source);
        }
        
        internal static object _139(object value, global::ProtoBuf.ProtoReader source)
        {
            return (value == null) ? Read(default(Garvevik.Types.ResultSource), source) : Read((Garvevik.Types.ResultSource)value, source);
        }
        
        internal static object _140(object value, global::ProtoBuf.ProtoReader source)
        {
            // If value is null, Read gets default(LowLevelErrorCode); otherwise value is cast to
            // LowLevelErrorCode.
            return (value == null) ? Read(default(Garvevik.Types.LowLevelErrorCode), source) : Read((Garvevik.Types.LowLevelErrorCode)value, source);
        }
        
        internal static object _141(object value, global::ProtoBuf.ProtoReader source)
        {
            // If value is null, Read gets default(HdmiSignalPath); otherwise value is cast to
            // HdmiSignalPath.
            return (value == null) ? Read(default(Garvevik.Types.HdmiSignalPath), source) : Read((Garvevik.Types.HdmiSignalPath)value, source);
        }
        
        internal static object _142(object value, global::ProtoBuf.ProtoReader source)
        {
            return (value == null) ? Read(default(Garvevik.Types.FrameSizeOrigin), source) : Read((Garvevik.Types.FrameSizeOrigin)value, source);
        }
        
        internal static object _143(object value, global::ProtoBuf.ProtoReader source)
        {
            // If value is null, Read gets default(EncodingPreset); otherwise value is cast to
            // EncodingPreset.
            return (value == null) ? Read(default(Garvevik.Types.EncodingPreset), source) : Read((Garvevik.Types.EncodingPreset)value, source);
        }
        
        internal static object _144(object value, global::ProtoBuf.ProtoReader source)
        {
            // If value is null, Read gets default(PartitionSelect); otherwise value is cast to
            // PartitionSelect.
            return (value == null) ? Read(default(Garvevik.Types.PartitionSelect), source) : Read((Garvevik.Types.PartitionSelect)value, source);
        }
        
        internal static object _145(object value, global::ProtoBuf.ProtoReader source)
        {
            // Keys 145 and 146 follow the same pattern for NetworkLinkConfiguration and
            // NetworkDuplex.
            return (value == null) ? Read(default(Garvevik.Types.NetworkLinkConfiguration), source) : Read((Garvevik.Types.NetworkLinkConfiguration)value, source);
        }
        
        internal static object _146(object value, global::ProtoBuf.ProtoReader source)
        {
            return (value == null) ? Read(default(Garvevik.Types.NetworkDuplex), source) : Read((Garvevik.Types.NetworkDuplex)value, source);
        }
        
        internal static object _147(object value, global::ProtoBuf.ProtoReader source)
        {
            // Keys 147 to 153 cover the RS232 settings types, one helper each. Each cast target
            // must match its key exactly, because a value of a neighbouring RS232 type fails the
            // cast.
            return (value == null) ? Read(default(Garvevik.Types.RS232BaudRate), source) : Read((Garvevik.Types.RS232BaudRate)value, source);
        }
        
        internal static object _148(object value, global::ProtoBuf.ProtoReader source)
        {
            // If value is null, Read gets default(RS232ParityCheck); otherwise value is cast to
            // RS232ParityCheck.
            return (value == null) ? Read(default(Garvevik.Types.RS232ParityCheck), source) : Read((Garvevik.Types.RS232ParityCheck)value, source);
        }
        
        internal static object _149(object value, global::ProtoBuf.ProtoReader source)
        {
            // If value is null, Read gets default(RS232DataBitCount); otherwise value is cast to
            // RS232DataBitCount.
            return (value == null) ? Read(default(Garvevik.Types.RS232DataBitCount), source) : Read((Garvevik.Types.RS232DataBitCount)value, source);
        }
        
        internal static object _150(object value, global::ProtoBuf.ProtoReader source)
        {
            // If value is null, Read gets default(RS232StopBitCount); otherwise value is cast to
            // RS232StopBitCount.
            return (value == null) ? Read(default(Garvevik.Types.RS232StopBitCount), source) : Read((Garvevik.Types.RS232StopBitCount)value, source);
        }
        
        internal static object _151(object value, global::ProtoBuf.ProtoReader source)
        {
            // If value is null, Read gets default(RS232FlowControl); otherwise value is cast to
            // RS232FlowControl.
            return (value == null) ? Read(default(Garvevik.Types.RS232FlowControl), source) : Read((Garvevik.Types.RS232FlowControl)value, source);
        }
        
        internal static object _152(object value, global::ProtoBuf.ProtoReader source)
        {
            // Keys 152 and 153 are separate types, RS232Mode and RS232TcpMode, with separate
            // overloads. Swapping the two keys in the switch would send each value to the wrong
            // cast.
            return (value == null) ? Read(default(Garvevik.Types.RS232Mode), source) : Read((Garvevik.Types.RS232Mode)value, source);
        }
        
        internal static object _153(object value, global::ProtoBuf.ProtoReader source)
        {
            return (value == null) ? Read(default(Garvevik.Types.RS232TcpMode), source) : Read((Garvevik.Types.RS232TcpMode)value, source);
        }
        
        internal static object _154(object value, global::ProtoBuf.ProtoReader source)
        {
            // If value is null, Read gets default(UserRole); otherwise value is cast to UserRole.
            return (value == null) ? Read(default(Garvevik.Types.UserRole), source) : Read((Garvevik.Types.UserRole)value, source);
        }
        
        internal static object _155(object value, global::ProtoBuf.ProtoReader source)
        {
            // If value is null, Read gets default(DisplayModeOrigin); otherwise value is cast to
            // DisplayModeOrigin.
            return (value == null) ? Read(default(Garvevik.Types.DisplayModeOrigin), source) : Read((Garvevik.Types.DisplayModeOrigin)value, source);
        }
        
        internal static object _156(object value, global::ProtoBuf.ProtoReader source)
        {
            // Key 156 is the last helper in the continuous run. Key 157 uses a direct cast, so the
            // next helper is for key 158.
            return (value == null) ? Read(default(Garvevik.Types.DisplayScaling), source) : Read((Garvevik.Types.DisplayScaling)value, source);
        }
        
        internal static object _158(object value, global::ProtoBuf.ProtoReader source)
        {
            // Standalone NetworkPort, reached through key 158. If value is null, Read gets
            // default(NetworkPort).
            return (value == null) ? Read(default(Garvevik.Types.NetworkPort), source) : Read((Garvevik.Types.NetworkPort)value, source);
        }
        
        internal static object _160(object value, global::ProtoBuf.ProtoReader source)
        {
            // default(KeyValuePair<string, string>) has both Key and Value null, so a null value
            // becomes a pair of two nulls, not a null object. A non-null pair with other type
            // arguments fails the cast with InvalidCastException.
            return (value == null) ? Read(default(System.Collections.Generic.KeyValuePair<string, string>), source) : Read((System.Collections.Generic.KeyValuePair<string, string>)value, source);
        }
    }
