/*
 * Builds a one-time lookup table from CLR types to integer values for a protobuf-net TypeModel
 * subclass. The static constructor fills the static knownTypes dictionary before any other static
 * member or instance of the class is first used, so code that reads the table always sees every
 * entry. The keys are project data types, web service request and response messages, closed
 * KeyValuePair types and two ServiceStack error types, and the values run from 9 to 160. Several
 * types share one value, so the mapping is many-to-one and cannot be turned back into one type per
 * number.
 */
using System;
using System.Collections.Generic;
using ProtoBuf.Meta;
using ServiceStackInterfaces = ServiceStack;

public sealed partial class GarvevikServiceModelSerializer : ProtoBuf.Meta.TypeModel
{
  /// <summary>
  /// The runtime runs this constructor at most once, before the class is first used. If any Add
  /// call here throws, the type initializer fails with TypeInitializationException, and every later
  /// use of the class in the same application domain fails the same way.
  /// </summary>
  static GarvevikServiceModelSerializer()
  {
    // The capacity of 161 equals the number of Add calls that follow, so the dictionary never
    // resizes while it is being filled. Adding more entries still works, but pushes the count past
    // this capacity and triggers one internal resize.
    knownTypes = new Dictionary<Type, int>(161);
    // Dictionary.Add throws ArgumentException if a key repeats, so each type may appear only once.
    // Values have no such rule. The info, settings and statistics entries in this first group
    // reuse 16, 17 and 18, the same numbers the device info, settings and statistics types receive
    // further down.
    knownTypes.Add(typeof(Garvevik.Types.DecoderInfoData), 16);
    knownTypes.Add(typeof(Garvevik.Types.EncoderInfoData), 16);
    knownTypes.Add(typeof(Garvevik.Types.DecoderSettingsData), 17);
    knownTypes.Add(typeof(Garvevik.Types.EncoderSettingsData), 17);
    knownTypes.Add(typeof(Garvevik.Types.DecoderStatistics), 18);
    knownTypes.Add(typeof(Garvevik.Types.EncoderStatistics), 18);
    // DeviceResult, LowLevelResult and LowLevelStreamResult all map to 25, the value Result gets
    // later. A lookup on any of these four types returns the same number.
    knownTypes.Add(typeof(Garvevik.Types.DeviceResult), 25);
    knownTypes.Add(typeof(Garvevik.Types.LowLevelResult), 25);
    knownTypes.Add(typeof(Garvevik.Types.LowLevelStreamResult), 25);
    // From this entry to the end, each Add takes the next integer, rising by one from 9 up to 160.
    // Values 16, 17, 18 and 25 therefore turn up both here and in the shared group above, and no
    // type maps to a value below 9.
    knownTypes.Add(typeof(Garvevik.Types.AudioOutData), 9);
    knownTypes.Add(typeof(Garvevik.Types.Bounds), 10);
    knownTypes.Add(typeof(Garvevik.Types.CaptureAudioData), 11);
    knownTypes.Add(typeof(Garvevik.Types.CaptureData), 12);
    knownTypes.Add(typeof(Garvevik.Types.ContextData), 13);
    knownTypes.Add(typeof(Garvevik.Types.Credentials), 14);
    knownTypes.Add(typeof(Garvevik.Types.DecoderFailsafeInfo), 15);
    knownTypes.Add(typeof(Garvevik.Types.DeviceInfoData), 16);
    knownTypes.Add(typeof(Garvevik.Types.DeviceSettingsData), 17);
    knownTypes.Add(typeof(Garvevik.Types.DeviceStatistics), 18);
    knownTypes.Add(typeof(Garvevik.Types.DecoderVideoOutData), 19);
    knownTypes.Add(typeof(Garvevik.Types.DecodeStreamData), 20);
    knownTypes.Add(typeof(Garvevik.Types.DecodeStreamInfo), 21);
    knownTypes.Add(typeof(Garvevik.Types.DecodeStreamInfoPair), 22);
    knownTypes.Add(typeof(Garvevik.Types.DecodeStreamState), 23);
    knownTypes.Add(typeof(Garvevik.Types.DecodingStreamStatistics), 24);
    // Result takes 25 in sequence, so it shares that value with the three result types added near
    // the top. Dictionary lookup goes by key only, so the order in which the shared entries were
    // added makes no difference to what a lookup returns.
    knownTypes.Add(typeof(Garvevik.Types.Result), 25);
    knownTypes.Add(typeof(Garvevik.Types.DeviceSettingsExtraData), 26);
    knownTypes.Add(typeof(Garvevik.Types.EncoderVideoOutData), 27);
    knownTypes.Add(typeof(Garvevik.Types.EncodingData), 28);
    knownTypes.Add(typeof(Garvevik.Types.EncodingStreamStatistics), 29);
    knownTypes.Add(typeof(Garvevik.Types.GeneralData), 30);
    knownTypes.Add(typeof(Garvevik.Types.GroupOfPictures), 31);
    knownTypes.Add(typeof(Garvevik.Types.MulticastData), 32);
    knownTypes.Add(typeof(Garvevik.Types.NetworkConfigData), 33);
    knownTypes.Add(typeof(Garvevik.Types.NetworkStatus), 34);
    knownTypes.Add(typeof(Garvevik.Types.NetworkTimeProtocolData), 35);
    knownTypes.Add(typeof(Garvevik.Types.ProcampsData), 36);
    knownTypes.Add(typeof(Garvevik.Types.RateControl), 37);
    knownTypes.Add(typeof(Garvevik.Types.RecordingData), 38);
    knownTypes.Add(typeof(Garvevik.Types.ResultCollection), 39);
    knownTypes.Add(typeof(Garvevik.Types.RS232Data), 40);
    knownTypes.Add(typeof(Garvevik.Types.RtspData), 41);
    knownTypes.Add(typeof(Garvevik.Types.Size), 42);
    knownTypes.Add(typeof(Garvevik.Types.SystemTime), 43);
    knownTypes.Add(typeof(Garvevik.Types.User), 44);
    knownTypes.Add(typeof(Garvevik.Types.VideoMode), 45);
    knownTypes.Add(typeof(Garvevik.Types.VideoOutData), 46);
    knownTypes.Add(typeof(Garvevik.Types.VideoParameters), 47);
    // The web service request and response message types fill one contiguous block, from 48 for
    // AccessCodeRequestResponse to 120 for VideoOutRequestResponse. The block is not strictly
    // paired: some requests, such as DeleteUserRequest, have no response type listed next to them.
    knownTypes.Add(typeof(Garvevik.WebServiceModel.AccessCodeRequestResponse), 48);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.AddUserRequest), 49);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.AnalogAudioOutRequest), 50);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.AnalogAudioOutRequestResponse), 51);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.AudioOutRequest), 52);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.AudioOutRequestResponse), 53);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.BeginFileUpload), 54);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.BeginFileUploadResponse), 55);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.BootPartitionRequestResponse), 56);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.CommandReboot), 57);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.CommandStart), 58);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.CommandStop), 59);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.ContextRequest), 60);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.ContextRequestResponse), 61);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.DeleteFile), 62);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.DeleteFileResponse), 63);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.DeleteFiles), 64);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.DeleteFilesResponse), 65);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.DeleteUserRequest), 66);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.EndFileUpload), 67);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.EndFileUploadResponse), 68);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.FriendlyNameRequestResponse), 69);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.GetAllDecodeStreams), 70);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.GetAllDecodeStreamsResponse), 71);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.GetAllUsersRequest), 72);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.GetAudioCapture), 73);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.GetAudioCaptureResponse), 74);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.GetBootPartitionRequest), 75);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.GetCapture), 76);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.GetCaptureResponse), 77);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.GetDecoderData), 78);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.GetDecoderDataResponse), 79);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.GetDecodeStream), 80);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.GetDecodeStreamResponse), 81);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.GetDefaultImage), 82);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.GetDefaultImageResponse), 83);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.GetDefaultSettingsRequest), 84);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.GetDeviceSettingsRequestResponse), 85);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.GetEncoderData), 86);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.GetEncoderDataResponse), 87);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.GetEncoderVideoOutput), 88);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.GetEncoderVideoOutputResponse), 89);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.GetEncoding), 90);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.GetEncodingResponse), 91);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.GetFriendlyNameRequest), 92);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.GetHdmiEdid), 93);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.GetHdmiEdidResponse), 94);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.GetMultiCast), 95);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.GetMultiCastResponse), 96);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.GetNetworkRequest), 97);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.GetSettingsRequest), 98);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.GetUserRoleRequest), 99);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.GetUserRoleRequestResponse), 100);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.GetVideoCapture), 101);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.GetVideoCaptureResponse), 102);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.HdmiAudioOutRequest), 103);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.HdmiAudioOutRequestResponse), 104);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.InfoRequest), 105);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.InfoRequestResponse), 106);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.MonitorEdidRequest), 107);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.MonitorEdidRequestResponse), 108);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.NetworkRequestResponse), 109);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.ProcampsRequest), 110);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.ProcampsRequestResponse), 111);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.SetBootPartitionRequest), 112);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.SetFriendlyNameRequest), 113);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.SetNetworkRequest), 114);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.SetSettingsRequest), 115);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.SetSettingsRequestResponse), 116);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.SetUserAccessCodeRequest), 117);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.TimeRequest), 118);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.VideoOutRequest), 119);
    knownTypes.Add(typeof(Garvevik.WebServiceModel.VideoOutRequestResponse), 120);
    // The remaining values, 121 to 160, mix project types with closed KeyValuePair types and
    // ServiceStack types. Numbering follows where a line sits in this list, not which namespace a
    // type comes from.
    knownTypes.Add(typeof(Garvevik.Types.AudioBitrate), 121);
    knownTypes.Add(typeof(Garvevik.Types.AudioSamplingRate), 122);
    knownTypes.Add(typeof(Garvevik.Types.AudioInPort), 123);
    knownTypes.Add(typeof(Garvevik.Types.CaptureFpsDivider), 124);
    knownTypes.Add(typeof(Garvevik.Types.DecoderState), 125);
    // Each closed KeyValuePair is a distinct Type object. This pair, with DecodeStreamInfoPair as
    // its value type, and the pair with DecodeStreamData at 130 are therefore separate keys with
    // separate values. A closed form that is not listed here has no entry at all, even if both of
    // its type arguments are listed.
    knownTypes.Add(typeof(KeyValuePair<Garvevik.Types.DecodeStreamId, Garvevik.Types.DecodeStreamInfoPair>), 126);
    knownTypes.Add(typeof(Garvevik.Types.DeviceType), 127);
    knownTypes.Add(typeof(KeyValuePair<Garvevik.Types.NetworkPort, Garvevik.Types.NetworkStatus>), 128);
    knownTypes.Add(typeof(Garvevik.Types.EncoderState), 129);
    knownTypes.Add(typeof(KeyValuePair<Garvevik.Types.DecodeStreamId, Garvevik.Types.DecodeStreamData>), 130);
    knownTypes.Add(typeof(KeyValuePair<Garvevik.Types.DecodeStreamId, Garvevik.Types.StreamAction>), 131);
    // This string-keyed pair is a different key from the KeyValuePair<string, string> at the end,
    // because the second type argument differs. Each gets its own value, 132 and 160.
    knownTypes.Add(typeof(KeyValuePair<string, Garvevik.Types.NetworkConfigData>), 132);
    knownTypes.Add(typeof(Garvevik.Types.DeviceTimeZone), 133);
    knownTypes.Add(typeof(Garvevik.Types.StreamAction), 134);
    knownTypes.Add(typeof(KeyValuePair<Garvevik.Types.DecodeStreamId, Garvevik.Types.DecodingStreamStatistics>), 135);
    knownTypes.Add(typeof(Garvevik.Types.StreamingProtocol), 136);
    // DecodeStreamId is listed on its own at 137 and also appears as a type argument in four
    // KeyValuePair keys. Those four keys are unrelated to this entry for lookup purposes.
    knownTypes.Add(typeof(Garvevik.Types.DecodeStreamId), 137);
    knownTypes.Add(typeof(Garvevik.Types.ResultValue), 138);
    knownTypes.Add(typeof(Garvevik.Types.ResultSource), 139);
    knownTypes.Add(typeof(Garvevik.Types.LowLevelErrorCode), 140);
    knownTypes.Add(typeof(Garvevik.Types.HdmiSignalPath), 141);
    knownTypes.Add(typeof(Garvevik.Types.FrameSizeOrigin), 142);
    knownTypes.Add(typeof(Garvevik.Types.EncodingPreset), 143);
    knownTypes.Add(typeof(Garvevik.Types.PartitionSelect), 144);
    knownTypes.Add(typeof(Garvevik.Types.NetworkLinkConfiguration), 145);
    knownTypes.Add(typeof(Garvevik.Types.NetworkDuplex), 146);
    knownTypes.Add(typeof(Garvevik.Types.RS232BaudRate), 147);
    knownTypes.Add(typeof(Garvevik.Types.RS232ParityCheck), 148);
    knownTypes.Add(typeof(Garvevik.Types.RS232DataBitCount), 149);
    knownTypes.Add(typeof(Garvevik.Types.RS232StopBitCount), 150);
    knownTypes.Add(typeof(Garvevik.Types.RS232FlowControl), 151);
    knownTypes.Add(typeof(Garvevik.Types.RS232Mode), 152);
    knownTypes.Add(typeof(Garvevik.Types.RS232TcpMode), 153);
    knownTypes.Add(typeof(Garvevik.Types.UserRole), 154);
    knownTypes.Add(typeof(Garvevik.Types.DisplayModeOrigin), 155);
    knownTypes.Add(typeof(Garvevik.Types.DisplayScaling), 156);
    // ServiceStack's ResponseStatus and ResponseError get values in the same sequence as the
    // project's own types. NetworkPort, at 158, sits between them.
    knownTypes.Add(typeof(ServiceStackInterfaces.ResponseStatus), 157);
    knownTypes.Add(typeof(Garvevik.Types.NetworkPort), 158);
    knownTypes.Add(typeof(ServiceStackInterfaces.ResponseError), 159);
    // KeyValuePair<string, string> takes 160, the highest value in the table and the 161st entry,
    // which matches the capacity passed to the dictionary above.
    knownTypes.Add(typeof(KeyValuePair<string, string>), 160);
  }
}
