/*
 * Routes one value to a type-specific Write overload, chosen by an integer key from 0 to 160. Each
 * switch section casts value to the single type bound to its key, and the static type of that cast
 * decides which Write overload runs with the shared writer. Most keys name types in the Garvevik
 * namespaces. Seven keys name closed KeyValuePair types, and keys 157 and 159 name unqualified
 * types. Every section ends in return, so one call writes at most one value, and the method keeps
 * no state between calls.
 */
using System.Collections.Generic;
using ProtoBuf.Meta;
using ServiceStack;

public sealed partial class GarvevikServiceModelSerializer : TypeModel
{
   /// <summary>
   /// Writes one value in protocol-buffer format. The layout is chosen by key, not by
   /// value.GetType(), so the key and the runtime type of value must agree. For example, key 42
   /// must come with a Garvevik.Types.Size and key 160 with a KeyValuePair&lt;string, string&gt;. If
   /// the value has another type, the cast throws InvalidCastException before anything reaches
   /// dest, so a mismatch never leaves part of a message written. Nothing here flushes, closes or
   /// disposes dest. The caller keeps ownership of the writer and of its state after the call.
   /// </summary>
   protected override void Serialize(int key, object value, ProtoBuf.ProtoWriter dest)
    {
        // The switch tests key against constant labels only, and value is not looked at until a
        // section has been chosen. C# rejects two equal case labels, so each number from 0 to 160
        // is bound to exactly one type, and a new type needs a number that no label uses yet. The
        // labels run from 0 to 160 with no gaps, which makes 161 valid keys. Negative keys and
        // keys above 160 match no label and reach default.
        switch (key)
        {
            // Every section takes the same two steps. The cast gives the value a static type, and
            // overload resolution works on that static type, not on the runtime type. Calling
            // Write with the uncast object would resolve against object instead of
            // DecoderInfoData, so the declared type of the local is what ties key 0 to its
            // overload.
            case 0:
                        // If DecoderInfoData is a class, this cast also succeeds for any object
                        // derived from it. A subclass instance passed with key 0 is then written
                        // through the DecoderInfoData overload rather than through one for its own
                        // runtime type.
                        Garvevik.Types.DecoderInfoData DecoderInfoData = (Garvevik.Types.DecoderInfoData)value;
                        Write(DecoderInfoData, dest);
                        // Returning straight after Write ends the method, so a caller with several
                        // values calls Serialize once for each value, each with its own key.
                        // Leaving out this return would not fall through into case 1, because C#
                        // rejects a switch section whose end is reachable.
                        return;
            // Keys 0 and 1, 2 and 3, and 4 and 5 each pair a Decoder type with an Encoder type. An
            // off-by-one key, such as an EncoderInfoData passed with key 0, fails at the cast
            // instead of being written with the decoder layout, unless the two types are related
            // by inheritance.
            case 1:
                        Garvevik.Types.EncoderInfoData EncoderInfoData = (Garvevik.Types.EncoderInfoData)value;
                        Write(EncoderInfoData, dest);
                        return;
            case 2:
                        Garvevik.Types.DecoderSettingsData DecoderSettingsData = (Garvevik.Types.DecoderSettingsData)value;
                        Write(DecoderSettingsData, dest);
                        return;
            case 3:
                        Garvevik.Types.EncoderSettingsData EncoderSettingsData = (Garvevik.Types.EncoderSettingsData)value;
                        Write(EncoderSettingsData, dest);
                        return;
            case 4:
                        Garvevik.Types.DecoderStatistics DecoderStatistics = (Garvevik.Types.DecoderStatistics)value;
                        Write(DecoderStatistics, dest);
                        return;
            case 5:
                        Garvevik.Types.EncoderStatistics EncoderStatistics = (Garvevik.Types.EncoderStatistics)value;
                        Write(EncoderStatistics, dest);
                        return;
            case 6:
                        // All case sections share the one block of the switch statement, so a
                        // local declared in any section is in scope across all 161 sections. For
                        // that reason no two sections may declare locals with the same name. A new
                        // case that reused DeviceResult as a local name would not compile, so each
                        // local here carries a name that no other section uses.
                        Garvevik.Types.DeviceResult DeviceResult = (Garvevik.Types.DeviceResult)value;
                        Write(DeviceResult, dest);
                        return;
            case 7:
                        Garvevik.Types.LowLevelResult LowLevelResult = (Garvevik.Types.LowLevelResult)value;
                        Write(LowLevelResult, dest);
                        return;
            case 8:
                        Garvevik.Types.LowLevelStreamResult LowLevelStreamResult = (Garvevik.Types.LowLevelStreamResult)value;
                        Write(LowLevelStreamResult, dest);
                        return;
            case 9:
                        Garvevik.Types.AudioOutData AudioOutData = (Garvevik.Types.AudioOutData)value;
                        Write(AudioOutData, dest);
                        return;
            case 10:
                        Garvevik.Types.Bounds Bounds = (Garvevik.Types.Bounds)value;
                        Write(Bounds, dest);
                        return;
            case 11:
                        // CaptureAudioData at key 11 and CaptureData at key 12 are distinct types
                        // with adjacent keys. Swapping their keys throws at the cast unless one
                        // type derives from the other.
                        Garvevik.Types.CaptureAudioData CaptureAudioData = (Garvevik.Types.CaptureAudioData)value;
                        Write(CaptureAudioData, dest);
                        return;
            case 12:
                        Garvevik.Types.CaptureData CaptureData = (Garvevik.Types.CaptureData)value;
                        Write(CaptureData, dest);
                        return;
            case 13:
                        Garvevik.Types.ContextData ContextData = (Garvevik.Types.ContextData)value;
                        Write(ContextData, dest);
                        return;
            case 14:
                        Garvevik.Types.Credentials Credentials = (Garvevik.Types.Credentials)value;
                        Write(Credentials, dest);
                        return;
            case 15:
                        Garvevik.Types.DecoderFailsafeInfo DecoderFailsafeInfo = (Garvevik.Types.DecoderFailsafeInfo)value;
                        Write(DecoderFailsafeInfo, dest);
                        return;
            case 16:
                        Garvevik.Types.DeviceInfoData DeviceInfoData = (Garvevik.Types.DeviceInfoData)value;
                        Write(DeviceInfoData, dest);
                        return;
            case 17:
                        Garvevik.Types.DeviceSettingsData DeviceSettingsData = (Garvevik.Types.DeviceSettingsData)value;
                        Write(DeviceSettingsData, dest);
                        return;
            case 18:
                        Garvevik.Types.DeviceStatistics DeviceStatistics = (Garvevik.Types.DeviceStatistics)value;
                        Write(DeviceStatistics, dest);
                        return;
            case 19:
                        Garvevik.Types.DecoderVideoOutData DecoderVideoOutData = (Garvevik.Types.DecoderVideoOutData)value;
                        Write(DecoderVideoOutData, dest);
                        return;
            case 20:
                        // DecodeStreamData appears again as the value type of the pair at key 130.
                        // The two keys are not interchangeable: each one accepts only its own
                        // exact shape.
                        Garvevik.Types.DecodeStreamData DecodeStreamData = (Garvevik.Types.DecodeStreamData)value;
                        Write(DecodeStreamData, dest);
                        return;
            case 21:
                        Garvevik.Types.DecodeStreamInfo DecodeStreamInfo = (Garvevik.Types.DecodeStreamInfo)value;
                        Write(DecodeStreamInfo, dest);
                        return;
            case 22:
                        // DecodeStreamInfoPair is also the value type of the pair written under
                        // key 126. Key 22 takes only a bare DecodeStreamInfoPair. A KeyValuePair
                        // that holds one must use key 126, because a boxed pair never casts to its
                        // value type.
                        Garvevik.Types.DecodeStreamInfoPair DecodeStreamInfoPair = (Garvevik.Types.DecodeStreamInfoPair)value;
                        Write(DecodeStreamInfoPair, dest);
                        return;
            case 23:
                        Garvevik.Types.DecodeStreamState DecodeStreamState = (Garvevik.Types.DecodeStreamState)value;
                        Write(DecodeStreamState, dest);
                        return;
            case 24:
                        // DecodingStreamStatistics has key 24 on its own and key 135 when it is
                        // wrapped in a pair with a DecodeStreamId.
                        Garvevik.Types.DecodingStreamStatistics DecodingStreamStatistics = (Garvevik.Types.DecodingStreamStatistics)value;
                        Write(DecodingStreamStatistics, dest);
                        return;
            case 25:
                        Garvevik.Types.Result Result = (Garvevik.Types.Result)value;
                        Write(Result, dest);
                        return;
            case 26:
                        // Related names do not always sit on adjacent keys. DeviceSettingsData is
                        // 17 but DeviceSettingsExtraData is 26, so a key has to be looked up in
                        // this switch, never inferred from its neighbours.
                        Garvevik.Types.DeviceSettingsExtraData DeviceSettingsExtraData = (Garvevik.Types.DeviceSettingsExtraData)value;
                        Write(DeviceSettingsExtraData, dest);
                        return;
            case 27:
                        Garvevik.Types.EncoderVideoOutData EncoderVideoOutData = (Garvevik.Types.EncoderVideoOutData)value;
                        Write(EncoderVideoOutData, dest);
                        return;
            case 28:
                        Garvevik.Types.EncodingData EncodingData = (Garvevik.Types.EncodingData)value;
                        Write(EncodingData, dest);
                        return;
            case 29:
                        Garvevik.Types.EncodingStreamStatistics EncodingStreamStatistics = (Garvevik.Types.EncodingStreamStatistics)value;
                        Write(EncodingStreamStatistics, dest);
                        return;
            case 30:
                        Garvevik.Types.GeneralData GeneralData = (Garvevik.Types.GeneralData)value;
                        Write(GeneralData, dest);
                        return;
            case 31:
                        Garvevik.Types.GroupOfPictures GroupOfPictures = (Garvevik.Types.GroupOfPictures)value;
                        Write(GroupOfPictures, dest);
                        return;
            case 32:
                        Garvevik.Types.MulticastData MulticastData = (Garvevik.Types.MulticastData)value;
                        Write(MulticastData, dest);
                        return;
            case 33:
                        Garvevik.Types.NetworkConfigData NetworkConfigData = (Garvevik.Types.NetworkConfigData)value;
                        Write(NetworkConfigData, dest);
                        return;
            case 34:
                        // NetworkStatus at key 34 is also the value type of the pair at key 128. A
                        // lone NetworkStatus must use 34.
                        Garvevik.Types.NetworkStatus NetworkStatus = (Garvevik.Types.NetworkStatus)value;
                        Write(NetworkStatus, dest);
                        return;
            case 35:
                        Garvevik.Types.NetworkTimeProtocolData NetworkTimeProtocolData = (Garvevik.Types.NetworkTimeProtocolData)value;
                        Write(NetworkTimeProtocolData, dest);
                        return;
            case 36:
                        Garvevik.Types.ProcampsData ProcampsData = (Garvevik.Types.ProcampsData)value;
                        Write(ProcampsData, dest);
                        return;
            case 37:
                        Garvevik.Types.RateControl RateControl = (Garvevik.Types.RateControl)value;
                        Write(RateControl, dest);
                        return;
            case 38:
                        Garvevik.Types.RecordingData RecordingData = (Garvevik.Types.RecordingData)value;
                        Write(RecordingData, dest);
                        return;
            case 39:
                        // Result (25), ResultCollection (39), ResultValue (138), ResultSource
                        // (139) and the results at keys 6 to 8 each have their own key. A
                        // ResultCollection passed under key 25 fails at the cast unless
                        // ResultCollection derives from Result.
                        Garvevik.Types.ResultCollection ResultCollection = (Garvevik.Types.ResultCollection)value;
                        Write(ResultCollection, dest);
                        return;
            case 40:
                        Garvevik.Types.RS232Data RS232Data = (Garvevik.Types.RS232Data)value;
                        Write(RS232Data, dest);
                        return;
            case 41:
                        Garvevik.Types.RtspData RtspData = (Garvevik.Types.RtspData)value;
                        Write(RtspData, dest);
                        return;
            // The type name is written out in full. With only the using directives above, a bare
            // Size would not name Garvevik.Types.Size.
            case 42:
                        Garvevik.Types.Size Size = (Garvevik.Types.Size)value;
                        Write(Size, dest);
                        return;
            case 43:
                        Garvevik.Types.SystemTime SystemTime = (Garvevik.Types.SystemTime)value;
                        Write(SystemTime, dest);
                        return;
            case 44:
                        Garvevik.Types.User User = (Garvevik.Types.User)value;
                        Write(User, dest);
                        return;
            case 45:
                        Garvevik.Types.VideoMode VideoMode = (Garvevik.Types.VideoMode)value;
                        Write(VideoMode, dest);
                        return;
            case 46:
                        Garvevik.Types.VideoOutData VideoOutData = (Garvevik.Types.VideoOutData)value;
                        Write(VideoOutData, dest);
                        return;
            case 47:
                        Garvevik.Types.VideoParameters VideoParameters = (Garvevik.Types.VideoParameters)value;
                        Write(VideoParameters, dest);
                        return;
            // Keys 48 to 120 are the request and response types from Garvevik.WebServiceModel. Keys
            // 0 to 47 are records from Garvevik.Types. The two ranges differ only by number, and
            // both go through the same cast-then-Write pattern.
            case 48:
                        Garvevik.WebServiceModel.AccessCodeRequestResponse AccessCodeRequestResponse = (Garvevik.WebServiceModel.AccessCodeRequestResponse)value;
                        Write(AccessCodeRequestResponse, dest);
                        return;
            case 49:
                        // Where a request and its response share a base name, the response takes
                        // the next number, as with 50 and 51, 54 and 55, and 119 and 120. Some
                        // responses have no request of the same name, for example 48, 56, 69, 85
                        // and 109.
                        Garvevik.WebServiceModel.AddUserRequest AddUserRequest = (Garvevik.WebServiceModel.AddUserRequest)value;
                        Write(AddUserRequest, dest);
                        return;
            case 50:
                        Garvevik.WebServiceModel.AnalogAudioOutRequest AnalogAudioOutRequest = (Garvevik.WebServiceModel.AnalogAudioOutRequest)value;
                        Write(AnalogAudioOutRequest, dest);
                        return;
            case 51:
                        Garvevik.WebServiceModel.AnalogAudioOutRequestResponse AnalogAudioOutRequestResponse = (Garvevik.WebServiceModel.AnalogAudioOutRequestResponse)value;
                        Write(AnalogAudioOutRequestResponse, dest);
                        return;
            case 52:
                        Garvevik.WebServiceModel.AudioOutRequest AudioOutRequest = (Garvevik.WebServiceModel.AudioOutRequest)value;
                        Write(AudioOutRequest, dest);
                        return;
            case 53:
                        Garvevik.WebServiceModel.AudioOutRequestResponse AudioOutRequestResponse = (Garvevik.WebServiceModel.AudioOutRequestResponse)value;
                        Write(AudioOutRequestResponse, dest);
                        return;
            case 54:
                        Garvevik.WebServiceModel.BeginFileUpload BeginFileUpload = (Garvevik.WebServiceModel.BeginFileUpload)value;
                        Write(BeginFileUpload, dest);
                        return;
            case 55:
                        Garvevik.WebServiceModel.BeginFileUploadResponse BeginFileUploadResponse = (Garvevik.WebServiceModel.BeginFileUploadResponse)value;
                        Write(BeginFileUploadResponse, dest);
                        return;
            case 56:
                        Garvevik.WebServiceModel.BootPartitionRequestResponse BootPartitionRequestResponse = (Garvevik.WebServiceModel.BootPartitionRequestResponse)value;
                        Write(BootPartitionRequestResponse, dest);
                        return;
            case 57:
                        Garvevik.WebServiceModel.CommandReboot CommandReboot = (Garvevik.WebServiceModel.CommandReboot)value;
                        Write(CommandReboot, dest);
                        return;
            case 58:
                        Garvevik.WebServiceModel.CommandStart CommandStart = (Garvevik.WebServiceModel.CommandStart)value;
                        Write(CommandStart, dest);
                        return;
            case 59:
                        Garvevik.WebServiceModel.CommandStop CommandStop = (Garvevik.WebServiceModel.CommandStop)value;
                        Write(CommandStop, dest);
                        return;
            case 60:
                        Garvevik.WebServiceModel.ContextRequest ContextRequest = (Garvevik.WebServiceModel.ContextRequest)value;
                        Write(ContextRequest, dest);
                        return;
            case 61:
                        Garvevik.WebServiceModel.ContextRequestResponse ContextRequestResponse = (Garvevik.WebServiceModel.ContextRequestResponse)value;
                        Write(ContextRequestResponse, dest);
                        return;
            case 62:
                        // DeleteFile at key 62 and DeleteFiles at key 64 differ by one letter and
                        // by two keys. Mixing them up throws at the cast unless one type derives
                        // from the other.
                        Garvevik.WebServiceModel.DeleteFile DeleteFile = (Garvevik.WebServiceModel.DeleteFile)value;
                        Write(DeleteFile, dest);
                        return;
            case 63:
                        Garvevik.WebServiceModel.DeleteFileResponse DeleteFileResponse = (Garvevik.WebServiceModel.DeleteFileResponse)value;
                        Write(DeleteFileResponse, dest);
                        return;
            case 64:
                        Garvevik.WebServiceModel.DeleteFiles DeleteFiles = (Garvevik.WebServiceModel.DeleteFiles)value;
                        Write(DeleteFiles, dest);
                        return;
            case 65:
                        Garvevik.WebServiceModel.DeleteFilesResponse DeleteFilesResponse = (Garvevik.WebServiceModel.DeleteFilesResponse)value;
                        Write(DeleteFilesResponse, dest);
                        return;
            case 66:
                        Garvevik.WebServiceModel.DeleteUserRequest DeleteUserRequest = (Garvevik.WebServiceModel.DeleteUserRequest)value;
                        Write(DeleteUserRequest, dest);
                        return;
            case 67:
                        // BeginFileUpload (54) and EndFileUpload (67) are separate keys with no
                        // link in this method. The switch holds no state across calls, so nothing
                        // here checks that an upload was begun before it is ended, or that the
                        // calls come in order.
                        Garvevik.WebServiceModel.EndFileUpload EndFileUpload = (Garvevik.WebServiceModel.EndFileUpload)value;
                        Write(EndFileUpload, dest);
                        return;
            case 68:
                        Garvevik.WebServiceModel.EndFileUploadResponse EndFileUploadResponse = (Garvevik.WebServiceModel.EndFileUploadResponse)value;
                        Write(EndFileUploadResponse, dest);
                        return;
            case 69:
                        Garvevik.WebServiceModel.FriendlyNameRequestResponse FriendlyNameRequestResponse = (Garvevik.WebServiceModel.FriendlyNameRequestResponse)value;
                        Write(FriendlyNameRequestResponse, dest);
                        return;
            case 70:
                        Garvevik.WebServiceModel.GetAllDecodeStreams GetAllDecodeStreams = (Garvevik.WebServiceModel.GetAllDecodeStreams)value;
                        Write(GetAllDecodeStreams, dest);
                        return;
            case 71:
                        Garvevik.WebServiceModel.GetAllDecodeStreamsResponse GetAllDecodeStreamsResponse = (Garvevik.WebServiceModel.GetAllDecodeStreamsResponse)value;
                        Write(GetAllDecodeStreamsResponse, dest);
                        return;
            case 72:
                        Garvevik.WebServiceModel.GetAllUsersRequest GetAllUsersRequest = (Garvevik.WebServiceModel.GetAllUsersRequest)value;
                        Write(GetAllUsersRequest, dest);
                        return;
            case 73:
                        Garvevik.WebServiceModel.GetAudioCapture GetAudioCapture = (Garvevik.WebServiceModel.GetAudioCapture)value;
                        Write(GetAudioCapture, dest);
                        return;
            case 74:
                        Garvevik.WebServiceModel.GetAudioCaptureResponse GetAudioCaptureResponse = (Garvevik.WebServiceModel.GetAudioCaptureResponse)value;
                        Write(GetAudioCaptureResponse, dest);
                        return;
            case 75:
                        Garvevik.WebServiceModel.GetBootPartitionRequest GetBootPartitionRequest = (Garvevik.WebServiceModel.GetBootPartitionRequest)value;
                        Write(GetBootPartitionRequest, dest);
                        return;
            case 76:
                        Garvevik.WebServiceModel.GetCapture GetCapture = (Garvevik.WebServiceModel.GetCapture)value;
                        Write(GetCapture, dest);
                        return;
            case 77:
                        Garvevik.WebServiceModel.GetCaptureResponse GetCaptureResponse = (Garvevik.WebServiceModel.GetCaptureResponse)value;
                        Write(GetCaptureResponse, dest);
                        return;
            case 78:
                        Garvevik.WebServiceModel.GetDecoderData GetDecoderData = (Garvevik.WebServiceModel.GetDecoderData)value;
                        Write(GetDecoderData, dest);
                        return;
            case 79:
                        Garvevik.WebServiceModel.GetDecoderDataResponse GetDecoderDataResponse = (Garvevik.WebServiceModel.GetDecoderDataResponse)value;
                        Write(GetDecoderDataResponse, dest);
                        return;
            case 80:
                        Garvevik.WebServiceModel.GetDecodeStream GetDecodeStream = (Garvevik.WebServiceModel.GetDecodeStream)value;
                        Write(GetDecodeStream, dest);
                        return;
            case 81:
                        Garvevik.WebServiceModel.GetDecodeStreamResponse GetDecodeStreamResponse = (Garvevik.WebServiceModel.GetDecodeStreamResponse)value;
                        Write(GetDecodeStreamResponse, dest);
                        return;
            case 82:
                        Garvevik.WebServiceModel.GetDefaultImage GetDefaultImage = (Garvevik.WebServiceModel.GetDefaultImage)value;
                        Write(GetDefaultImage, dest);
                        return;
            case 83:
                        Garvevik.WebServiceModel.GetDefaultImageResponse GetDefaultImageResponse = (Garvevik.WebServiceModel.GetDefaultImageResponse)value;
                        Write(GetDefaultImageResponse, dest);
                        return;
            case 84:
                        Garvevik.WebServiceModel.GetDefaultSettingsRequest GetDefaultSettingsRequest = (Garvevik.WebServiceModel.GetDefaultSettingsRequest)value;
                        Write(GetDefaultSettingsRequest, dest);
                        return;
            case 85:
                        Garvevik.WebServiceModel.GetDeviceSettingsRequestResponse GetDeviceSettingsRequestResponse = (Garvevik.WebServiceModel.GetDeviceSettingsRequestResponse)value;
                        Write(GetDeviceSettingsRequestResponse, dest);
                        return;
            case 86:
                        Garvevik.WebServiceModel.GetEncoderData GetEncoderData = (Garvevik.WebServiceModel.GetEncoderData)value;
                        Write(GetEncoderData, dest);
                        return;
            case 87:
                        Garvevik.WebServiceModel.GetEncoderDataResponse GetEncoderDataResponse = (Garvevik.WebServiceModel.GetEncoderDataResponse)value;
                        Write(GetEncoderDataResponse, dest);
                        return;
            case 88:
                        Garvevik.WebServiceModel.GetEncoderVideoOutput GetEncoderVideoOutput = (Garvevik.WebServiceModel.GetEncoderVideoOutput)value;
                        Write(GetEncoderVideoOutput, dest);
                        return;
            case 89:
                        Garvevik.WebServiceModel.GetEncoderVideoOutputResponse GetEncoderVideoOutputResponse = (Garvevik.WebServiceModel.GetEncoderVideoOutputResponse)value;
                        Write(GetEncoderVideoOutputResponse, dest);
                        return;
            case 90:
                        Garvevik.WebServiceModel.GetEncoding GetEncoding = (Garvevik.WebServiceModel.GetEncoding)value;
                        Write(GetEncoding, dest);
                        return;
            case 91:
                        Garvevik.WebServiceModel.GetEncodingResponse GetEncodingResponse = (Garvevik.WebServiceModel.GetEncodingResponse)value;
                        Write(GetEncodingResponse, dest);
                        return;
            case 92:
                        Garvevik.WebServiceModel.GetFriendlyNameRequest GetFriendlyNameRequest = (Garvevik.WebServiceModel.GetFriendlyNameRequest)value;
                        Write(GetFriendlyNameRequest, dest);
                        return;
            case 93:
                        Garvevik.WebServiceModel.GetHdmiEdid GetHdmiEdid = (Garvevik.WebServiceModel.GetHdmiEdid)value;
                        Write(GetHdmiEdid, dest);
                        return;
            case 94:
                        Garvevik.WebServiceModel.GetHdmiEdidResponse GetHdmiEdidResponse = (Garvevik.WebServiceModel.GetHdmiEdidResponse)value;
                        Write(GetHdmiEdidResponse, dest);
                        return;
            case 95:
                        // GetMultiCast is spelled with a capital C, while the record at key 32 is
                        // MulticastData. Both names are used exactly as declared, so a search for
                        // one spelling will not find the other.
                        Garvevik.WebServiceModel.GetMultiCast GetMultiCast = (Garvevik.WebServiceModel.GetMultiCast)value;
                        Write(GetMultiCast, dest);
                        return;
            case 96:
                        Garvevik.WebServiceModel.GetMultiCastResponse GetMultiCastResponse = (Garvevik.WebServiceModel.GetMultiCastResponse)value;
                        Write(GetMultiCastResponse, dest);
                        return;
            case 97:
                        Garvevik.WebServiceModel.GetNetworkRequest GetNetworkRequest = (Garvevik.WebServiceModel.GetNetworkRequest)value;
                        Write(GetNetworkRequest, dest);
                        return;
            case 98:
                        // The Get and Set messages for the same settings lie far apart:
                        // GetSettingsRequest is 98, while SetSettingsRequest and its response are
                        // 115 and 116.
                        Garvevik.WebServiceModel.GetSettingsRequest GetSettingsRequest = (Garvevik.WebServiceModel.GetSettingsRequest)value;
                        Write(GetSettingsRequest, dest);
                        return;
            case 99:
                        Garvevik.WebServiceModel.GetUserRoleRequest GetUserRoleRequest = (Garvevik.WebServiceModel.GetUserRoleRequest)value;
                        Write(GetUserRoleRequest, dest);
                        return;
            case 100:
                        Garvevik.WebServiceModel.GetUserRoleRequestResponse GetUserRoleRequestResponse = (Garvevik.WebServiceModel.GetUserRoleRequestResponse)value;
                        Write(GetUserRoleRequestResponse, dest);
                        return;
            case 101:
                        Garvevik.WebServiceModel.GetVideoCapture GetVideoCapture = (Garvevik.WebServiceModel.GetVideoCapture)value;
                        Write(GetVideoCapture, dest);
                        return;
            case 102:
                        Garvevik.WebServiceModel.GetVideoCaptureResponse GetVideoCaptureResponse = (Garvevik.WebServiceModel.GetVideoCaptureResponse)value;
                        Write(GetVideoCaptureResponse, dest);
                        return;
            case 103:
                        Garvevik.WebServiceModel.HdmiAudioOutRequest HdmiAudioOutRequest = (Garvevik.WebServiceModel.HdmiAudioOutRequest)value;
                        Write(HdmiAudioOutRequest, dest);
                        return;
            case 104:
                        Garvevik.WebServiceModel.HdmiAudioOutRequestResponse HdmiAudioOutRequestResponse = (Garvevik.WebServiceModel.HdmiAudioOutRequestResponse)value;
                        Write(HdmiAudioOutRequestResponse, dest);
                        return;
            case 105:
                        Garvevik.WebServiceModel.InfoRequest InfoRequest = (Garvevik.WebServiceModel.InfoRequest)value;
                        Write(InfoRequest, dest);
                        return;
            case 106:
                        Garvevik.WebServiceModel.InfoRequestResponse InfoRequestResponse = (Garvevik.WebServiceModel.InfoRequestResponse)value;
                        Write(InfoRequestResponse, dest);
                        return;
            case 107:
                        Garvevik.WebServiceModel.MonitorEdidRequest MonitorEdidRequest = (Garvevik.WebServiceModel.MonitorEdidRequest)value;
                        Write(MonitorEdidRequest, dest);
                        return;
            case 108:
                        Garvevik.WebServiceModel.MonitorEdidRequestResponse MonitorEdidRequestResponse = (Garvevik.WebServiceModel.MonitorEdidRequestResponse)value;
                        Write(MonitorEdidRequestResponse, dest);
                        return;
            case 109:
                        Garvevik.WebServiceModel.NetworkRequestResponse NetworkRequestResponse = (Garvevik.WebServiceModel.NetworkRequestResponse)value;
                        Write(NetworkRequestResponse, dest);
                        return;
            case 110:
                        Garvevik.WebServiceModel.ProcampsRequest ProcampsRequest = (Garvevik.WebServiceModel.ProcampsRequest)value;
                        Write(ProcampsRequest, dest);
                        return;
            case 111:
                        Garvevik.WebServiceModel.ProcampsRequestResponse ProcampsRequestResponse = (Garvevik.WebServiceModel.ProcampsRequestResponse)value;
                        Write(ProcampsRequestResponse, dest);
                        return;
            case 112:
                        Garvevik.WebServiceModel.SetBootPartitionRequest SetBootPartitionRequest = (Garvevik.WebServiceModel.SetBootPartitionRequest)value;
                        Write(SetBootPartitionRequest, dest);
                        return;
            case 113:
                        Garvevik.WebServiceModel.SetFriendlyNameRequest SetFriendlyNameRequest = (Garvevik.WebServiceModel.SetFriendlyNameRequest)value;
                        Write(SetFriendlyNameRequest, dest);
                        return;
            case 114:
                        Garvevik.WebServiceModel.SetNetworkRequest SetNetworkRequest = (Garvevik.WebServiceModel.SetNetworkRequest)value;
                        Write(SetNetworkRequest, dest);
                        return;
            case 115:
                        Garvevik.WebServiceModel.SetSettingsRequest SetSettingsRequest = (Garvevik.WebServiceModel.SetSettingsRequest)value;
                        Write(SetSettingsRequest, dest);
                        return;
            case 116:
                        Garvevik.WebServiceModel.SetSettingsRequestResponse SetSettingsRequestResponse = (Garvevik.WebServiceModel.SetSettingsRequestResponse)value;
                        Write(SetSettingsRequestResponse, dest);
                        return;
            case 117:
                        Garvevik.WebServiceModel.SetUserAccessCodeRequest SetUserAccessCodeRequest = (Garvevik.WebServiceModel.SetUserAccessCodeRequest)value;
                        Write(SetUserAccessCodeRequest, dest);
                        return;
            case 118:
                        Garvevik.WebServiceModel.TimeRequest TimeRequest = (Garvevik.WebServiceModel.TimeRequest)value;
                        Write(TimeRequest, dest);
                        return;
            case 119:
                        Garvevik.WebServiceModel.VideoOutRequest VideoOutRequest = (Garvevik.WebServiceModel.VideoOutRequest)value;
                        Write(VideoOutRequest, dest);
                        return;
            case 120:
                        Garvevik.WebServiceModel.VideoOutRequestResponse VideoOutRequestResponse = (Garvevik.WebServiceModel.VideoOutRequestResponse)value;
                        Write(VideoOutRequestResponse, dest);
                        return;
            case 121:
                        // After the service messages end at 120, numbering goes back to
                        // Garvevik.Types. A key above 120 therefore does not mean a service
                        // message, and the type behind each key from here to 160 has to be read
                        // from its own cast.
                        Garvevik.Types.AudioBitrate AudioBitrate = (Garvevik.Types.AudioBitrate)value;
                        Write(AudioBitrate, dest);
                        return;
            case 122:
                        Garvevik.Types.AudioSamplingRate AudioSamplingRate = (Garvevik.Types.AudioSamplingRate)value;
                        Write(AudioSamplingRate, dest);
                        return;
            case 123:
                        Garvevik.Types.AudioInPort AudioInPort = (Garvevik.Types.AudioInPort)value;
                        Write(AudioInPort, dest);
                        return;
            case 124:
                        Garvevik.Types.CaptureFpsDivider CaptureFpsDivider = (Garvevik.Types.CaptureFpsDivider)value;
                        Write(CaptureFpsDivider, dest);
                        return;
            case 125:
                        Garvevik.Types.DecoderState DecoderState = (Garvevik.Types.DecoderState)value;
                        Write(DecoderState, dest);
                        return;
            case 126:
                        // KeyValuePair is a struct, so this line unboxes rather than casts.
                        // Unboxing succeeds only when value is a boxed KeyValuePair with exactly
                        // these two type arguments. The local name spells the type arguments out
                        // with underscores, because generic syntax cannot appear in an identifier,
                        // and that name must stay distinct from the other pair locals in the
                        // shared switch scope.
                        KeyValuePair<Garvevik.Types.DecodeStreamId, Garvevik.Types.DecodeStreamInfoPair> KeyValuePair_DecodeStreamId_DecodeStreamInfoPair = (KeyValuePair<Garvevik.Types.DecodeStreamId, Garvevik.Types.DecodeStreamInfoPair>)value;
                        Write(KeyValuePair_DecodeStreamId_DecodeStreamInfoPair, dest);
                        return;
            case 127:
                        Garvevik.Types.DeviceType DeviceType = (Garvevik.Types.DeviceType)value;
                        Write(DeviceType, dest);
                        return;
            case 128:
                        // This pair reuses two types that have keys of their own, NetworkPort at
                        // 158 and NetworkStatus at 34. A lone NetworkStatus sent with key 128
                        // fails at the unbox, and a pair sent with key 34 fails at the cast. The
                        // caller must choose the key from the pair's closed type, not from either
                        // half.
                        KeyValuePair<Garvevik.Types.NetworkPort, Garvevik.Types.NetworkStatus> KeyValuePair_NetworkPort_NetworkStatus = (KeyValuePair<Garvevik.Types.NetworkPort, Garvevik.Types.NetworkStatus>)value;
                        Write(KeyValuePair_NetworkPort_NetworkStatus, dest);
                        return;
            case 129:
                        Garvevik.Types.EncoderState EncoderState = (Garvevik.Types.EncoderState)value;
                        Write(EncoderState, dest);
                        return;
            case 130:
                        KeyValuePair<Garvevik.Types.DecodeStreamId, Garvevik.Types.DecodeStreamData> KeyValuePair_DecodeStreamId_DecodeStreamData = (KeyValuePair<Garvevik.Types.DecodeStreamId, Garvevik.Types.DecodeStreamData>)value;
                        Write(KeyValuePair_DecodeStreamId_DecodeStreamData, dest);
                        return;
            case 131:
                        // Keys 126, 130, 131 and 135 all hold pairs keyed by DecodeStreamId and
                        // differ only in their value type. Because unboxing demands the exact
                        // closed type, a KeyValuePair<DecodeStreamId, StreamAction> sent with key
                        // 130 throws InvalidCastException instead of being read as stream data.
                        KeyValuePair<Garvevik.Types.DecodeStreamId, Garvevik.Types.StreamAction> KeyValuePair_DecodeStreamId_StreamAction = (KeyValuePair<Garvevik.Types.DecodeStreamId, Garvevik.Types.StreamAction>)value;
                        Write(KeyValuePair_DecodeStreamId_StreamAction, dest);
                        return;
            case 132:
                        // Keys 132 and 160 both take pairs with a string key. Variance never
                        // applies to a struct such as KeyValuePair, so a boxed
                        // KeyValuePair<string, string> will not unbox as KeyValuePair<string,
                        // NetworkConfigData>, and each of these pairs has to use its own key.
                        KeyValuePair<string, Garvevik.Types.NetworkConfigData> KeyValuePair_string_NetworkConfigData = (KeyValuePair<string, Garvevik.Types.NetworkConfigData>)value;
                        Write(KeyValuePair_string_NetworkConfigData, dest);
                        return;
            case 133:
                        Garvevik.Types.DeviceTimeZone DeviceTimeZone = (Garvevik.Types.DeviceTimeZone)value;
                        Write(DeviceTimeZone, dest);
                        return;
            case 134:
                        // StreamAction has this key when written alone and appears as the value
                        // type of the pair at key 131.
                        Garvevik.Types.StreamAction StreamAction = (Garvevik.Types.StreamAction)value;
                        Write(StreamAction, dest);
                        return;
            case 135:
                        KeyValuePair<Garvevik.Types.DecodeStreamId, Garvevik.Types.DecodingStreamStatistics> KeyValuePair_DecodeStreamId_DecodingStreamStatistics = (KeyValuePair<Garvevik.Types.DecodeStreamId, Garvevik.Types.DecodingStreamStatistics>)value;
                        Write(KeyValuePair_DecodeStreamId_DecodingStreamStatistics, dest);
                        return;
            case 136:
                        Garvevik.Types.StreamingProtocol StreamingProtocol = (Garvevik.Types.StreamingProtocol)value;
                        Write(StreamingProtocol, dest);
                        return;
            case 137:
                        // DecodeStreamId, the first type argument of four pair keys, has key 137
                        // for writing it on its own.
                        Garvevik.Types.DecodeStreamId DecodeStreamId = (Garvevik.Types.DecodeStreamId)value;
                        Write(DecodeStreamId, dest);
                        return;
            case 138:
                        Garvevik.Types.ResultValue ResultValue = (Garvevik.Types.ResultValue)value;
                        Write(ResultValue, dest);
                        return;
            case 139:
                        Garvevik.Types.ResultSource ResultSource = (Garvevik.Types.ResultSource)value;
                        Write(ResultSource, dest);
                        return;
            case 140:
                        Garvevik.Types.LowLevelErrorCode LowLevelErrorCode = (Garvevik.Types.LowLevelErrorCode)value;
                        Write(LowLevelErrorCode, dest);
                        return;
            case 141:
                        Garvevik.Types.HdmiSignalPath HdmiSignalPath = (Garvevik.Types.HdmiSignalPath)value;
                        Write(HdmiSignalPath, dest);
                        return;
            case 142:
                        Garvevik.Types.FrameSizeOrigin FrameSizeOrigin = (Garvevik.Types.FrameSizeOrigin)value;
                        Write(FrameSizeOrigin, dest);
                        return;
            case 143:
                        Garvevik.Types.EncodingPreset EncodingPreset = (Garvevik.Types.EncodingPreset)value;
                        Write(EncodingPreset, dest);
                        return;
            case 144:
                        Garvevik.Types.PartitionSelect PartitionSelect = (Garvevik.Types.PartitionSelect)value;
                        Write(PartitionSelect, dest);
                        return;
            case 145:
                        Garvevik.Types.NetworkLinkConfiguration NetworkLinkConfiguration = (Garvevik.Types.NetworkLinkConfiguration)value;
                        Write(NetworkLinkConfiguration, dest);
                        return;
            case 146:
                        Garvevik.Types.NetworkDuplex NetworkDuplex = (Garvevik.Types.NetworkDuplex)value;
                        Write(NetworkDuplex, dest);
                        return;
            case 147:
                        Garvevik.Types.RS232BaudRate RS232BaudRate = (Garvevik.Types.RS232BaudRate)value;
                        Write(RS232BaudRate, dest);
                        return;
            case 148:
                        Garvevik.Types.RS232ParityCheck RS232ParityCheck = (Garvevik.Types.RS232ParityCheck)value;
                        Write(RS232ParityCheck, dest);
                        return;
            case 149:
                        Garvevik.Types.RS232DataBitCount RS232DataBitCount = (Garvevik.Types.RS232DataBitCount)value;
                        Write(RS232DataBitCount, dest);
                        return;
            case 150:
                        Garvevik.Types.RS232StopBitCount RS232StopBitCount = (Garvevik.Types.RS232StopBitCount)value;
                        Write(RS232StopBitCount, dest);
                        return;
            case 151:
                        Garvevik.Types.RS232FlowControl RS232FlowControl = (Garvevik.Types.RS232FlowControl)value;
                        Write(RS232FlowControl, dest);
                        return;
            case 152:
                        Garvevik.Types.RS232Mode RS232Mode = (Garvevik.Types.RS232Mode)value;
                        Write(RS232Mode, dest);
                        return;
            case 153:
                        Garvevik.Types.RS232TcpMode RS232TcpMode = (Garvevik.Types.RS232TcpMode)value;
                        Write(RS232TcpMode, dest);
                        return;
            case 154:
                        Garvevik.Types.UserRole UserRole = (Garvevik.Types.UserRole)value;
                        Write(UserRole, dest);
                        return;
            case 155:
                        Garvevik.Types.DisplayModeOrigin DisplayModeOrigin = (Garvevik.Types.DisplayModeOrigin)value;
                        Write(DisplayModeOrigin, dest);
                        return;
            case 156:
                        Garvevik.Types.DisplayScaling DisplayScaling = (Garvevik.Types.DisplayScaling)value;
                        Write(DisplayScaling, dest);
                        return;
            // ResponseStatus has no namespace prefix, so it resolves through the ServiceStack
            // using directive, unlike the Garvevik types around it. Adding another using directive
            // whose namespace also declares a ResponseStatus would make this name ambiguous and
            // stop the file compiling.
            case 157:
                        // C# lets a local share its name with its own type. Inside the cast,
                        // ResponseStatus is looked up as a type name, so the local declared on the
                        // same line does not get in the way.
                        ResponseStatus ResponseStatus = (ResponseStatus)value;
                        Write(ResponseStatus, dest);
                        return;
            case 158:
                        Garvevik.Types.NetworkPort NetworkPort = (Garvevik.Types.NetworkPort)value;
                        Write(NetworkPort, dest);
                        return;
            case 159:
                        // ResponseError has no namespace prefix, and neither does KeyValuePair,
                        // which binds through the System.Collections.Generic using directive.
                        // Taking away a using directive therefore breaks these sections but none
                        // of the fully qualified Garvevik ones.
                        ResponseError ResponseError = (ResponseError)value;
                        Write(ResponseError, dest);
                        return;
            case 160:
                        // Key 160 is the highest label. Only a boxed KeyValuePair<string, string>
                        // gets past this unbox. A null value throws NullReferenceException,
                        // because a null reference cannot be unboxed into a struct, while the
                        // reference-type sections above pass null on to Write.
                        KeyValuePair<string, string> keyvaluepair_string_string = (KeyValuePair<string, string>)value;
                        Write(keyvaluepair_string_string, dest);
                        return;
            default:
                        // Any key without a label lands here and returns normally. Nothing is
                        // written to dest and no exception is raised, so to the caller a call with
                        // key 161 or -1 looks like a successful call that wrote nothing.
                        return;
        }
    }
}
