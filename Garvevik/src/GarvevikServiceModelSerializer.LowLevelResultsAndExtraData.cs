/*
 * Reads and writes protocol buffer messages by hand as overloads of Read and Write on a
 * protobuf-net TypeModel. It covers Result (read only here), LowLevelResult with its
 * LowLevelStreamResult subtype, DeviceSettingsExtraData and EncoderVideoOutData. Each Read walks
 * field headers until the reader reports the end of the current message, creates its target object
 * on first need, maps wire integers onto enum members through explicit switches, and skips unknown
 * field numbers. Each Write checks the runtime type first, then emits scalar fields only when they
 * differ from their default, in ascending field order. Subtypes and nested messages travel as
 * length-delimited sub-items, so every StartSubItem must be closed by its matching EndSubItem
 * before the outer message continues.
 */
using System;
using System.Threading;
using ProtoBuf;
using Garvevik.Types;

public sealed partial class GarvevikServiceModelSerializer : ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Builds or updates a Result from the current message. A non-null argument is filled in place
    /// rather than replaced, except when field 1 turns it into a DeviceResult. The returned object
    /// is never null because of the check after the loop.
    /// </summary>
    private static global::Garvevik.Types.Result Read(global::Garvevik.Types.Result result, ProtoBuf.ProtoReader source)
    {
        // Holds the field number of the current header; a value of zero or less ends this message
        // or sub-item.
        int num;
        // Fields may arrive in any order and may repeat. Each occurrence is applied as it comes,
        // so a repeated scalar field such as field 2 ends with the last value read.
        while ((num = source.ReadFieldHeader()) > 0) switch (num)
        {
            // Field 1 carries the DeviceResult subtype's own fields as a nested message, which is
            // how inheritance appears on the wire for this type.
            case 1:
                {
                    // If base fields were read first and produced a plain Result, that object is
                    // upgraded: a new DeviceResult is created and Merge copies the values gathered
                    // so far into it. When result is null, no upgrade happens and the nested Read
                    // receives null.
                    if (result != null && !(result is global::Garvevik.Types.DeviceResult))
                    {
                        global::Garvevik.Types.DeviceResult merged = new global::Garvevik.Types.DeviceResult();
                        // Registers the new object with the reader before it is filled, as is done
                        // for every object this method creates.
                        ProtoBuf.ProtoReader.NoteObject(merged, source);
                        result = (global::Garvevik.Types.Result) ProtoBuf.ProtoReader.Merge(source, result, merged);
                    }
                    // A direct cast. By this point result is either null or a DeviceResult, so the
                    // cast cannot throw.
                    global::Garvevik.Types.DeviceResult typed = (global::Garvevik.Types.DeviceResult) result;
                    // Limits the reader to the nested message's length. The token must be returned
                    // to EndSubItem, or the outer loop would keep reading inside the sub-item.
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                    // The DeviceResult overload of Read consumes the nested fields and returns the
                    // object that this method keeps using.
                    global::Garvevik.Types.DeviceResult newItem = Read(typed, source);
                    ProtoBuf.ProtoReader.EndSubItem(token, source);
                    // Replaces the reference held in result. Any later fields 2 to 5 in the same
                    // message are therefore applied to this DeviceResult rather than to a separate
                    // base object.
                    result = newItem;
                    break;
                }

            // Field 2 is the ResultValue, sent as a varint and mapped case by case; for example,
            // wire 8 becomes Busy and wire 17 becomes InvalidCredentials.
            case 2:
                {
                    // The object is created lazily, so an instance passed in, or one already
                    // upgraded to DeviceResult, keeps receiving the values.
                    if (result == null) { result = new global::Garvevik.Types.Result(); ProtoBuf.ProtoReader.NoteObject(result, source); }
                    int value = source.ReadInt32();
                    switch (value)
                    {
                        case 0:
                            result.Value = global::Garvevik.Types.ResultValue.Unknown;
                            break;
                        case 1:
                            result.Value = global::Garvevik.Types.ResultValue.Success;
                            break;
                        case 2:
                            result.Value = global::Garvevik.Types.ResultValue.Fail;
                            break;
                        case 3:
                            result.Value = global::Garvevik.Types.ResultValue.InvalidArgument;
                            break;
                        case 4:
                            result.Value = global::Garvevik.Types.ResultValue.InvalidState;
                            break;
                        case 5:
                            result.Value = global::Garvevik.Types.ResultValue.ServiceMalfunction;
                            break;
                        case 6:
                            result.Value = global::Garvevik.Types.ResultValue.NotImplemented;
                            break;
                        case 7:
                            result.Value = global::Garvevik.Types.ResultValue.NotFound;
                            break;
                        case 8:
                            result.Value = global::Garvevik.Types.ResultValue.Busy;
                            break;
                        case 9:
                            result.Value = global::Garvevik.Types.ResultValue.NoFrame;
                            break;
                        case 10:
                            result.Value = global::Garvevik.Types.ResultValue.NotReady;
                            break;
                        case 11:
                            result.Value = global::Garvevik.Types.ResultValue.RequestTimeout;
                            break;
                        case 12:
                            result.Value = global::Garvevik.Types.ResultValue.Pending;
                            break;
                        case 13:
                            result.Value = global::Garvevik.Types.ResultValue.OutOfRange;
                            break;
                        case 14:
                            result.Value = global::Garvevik.Types.ResultValue.NotInitialized;
                            break;
                        case 15:
                            result.Value = global::Garvevik.Types.ResultValue.Cancelled;
                            break;
                        case 16:
                            result.Value = global::Garvevik.Types.ResultValue.NotConnected;
                            break;
                        case 17:
                            result.Value = global::Garvevik.Types.ResultValue.InvalidCredentials;
                            break;
                        default:
                            // Any number outside 0 to 17 is rejected through the reader instead of
                            // being stored as an unnamed enum value.
                            source.ThrowEnumException(typeof(global::Garvevik.Types.ResultValue), value);
                            break;
                        }
                    break;
                }

            // Field 3 is the ResultSource. Its wire numbers form separate bands: 0 to 8, 100 to
            // 114, 200 to 203, 300 to 312, and 400 alone. For example, wire 106 maps to
            // LowLevelDataLengthError and wire 301 to AVOpProcessingError.
            case 3:
                {
                    if (result == null) { result = new global::Garvevik.Types.Result(); ProtoBuf.ProtoReader.NoteObject(result, source); }
                    int value = source.ReadInt32();
                    switch (value)
                    {
                        case 0:
                            result.Source = global::Garvevik.Types.ResultSource.Success;
                            break;
                        case 1:
                            result.Source = global::Garvevik.Types.ResultSource.NotAuthenticated;
                            break;
                        case 2:
                            result.Source = global::Garvevik.Types.ResultSource.NotAuthorized;
                            break;
                        case 3:
                            result.Source = global::Garvevik.Types.ResultSource.NotAvailable;
                            break;
                        case 4:
                            result.Source = global::Garvevik.Types.ResultSource.FailureBadRequest;
                            break;
                        case 5:
                            result.Source = global::Garvevik.Types.ResultSource.FailureParamsError;
                            break;
                        case 6:
                            result.Source = global::Garvevik.Types.ResultSource.FailureBadCodec;
                            break;
                        case 7:
                            result.Source = global::Garvevik.Types.ResultSource.FailureBadResource;
                            break;
                        case 8:
                            result.Source = global::Garvevik.Types.ResultSource.FailureInternalError;
                            break;
                        // The band jumps from 8 straight to 100. Numbers in the gaps, such as 9 or
                        // 150, have no case and fall through to the default branch.
                        case 100:
                            result.Source = global::Garvevik.Types.ResultSource.LowLevelCreateError;
                            break;
                        case 101:
                            result.Source = global::Garvevik.Types.ResultSource.LowLevelInitializeError;
                            break;
                        case 102:
                            result.Source = global::Garvevik.Types.ResultSource.LowLevelSendError;
                            break;
                        case 103:
                            result.Source = global::Garvevik.Types.ResultSource.LowLevelReceiveError;
                            break;
                        case 104:
                            result.Source = global::Garvevik.Types.ResultSource.LowLevelRequestError;
                            break;
                        case 105:
                            result.Source = global::Garvevik.Types.ResultSource.LowLevelStatusError;
                            break;
                        case 106:
                            result.Source = global::Garvevik.Types.ResultSource.LowLevelDataLengthError;
                            break;
                        case 107:
                            result.Source = global::Garvevik.Types.ResultSource.LowLevelSessionLimitReachedError;
                            break;
                        case 108:
                            result.Source = global::Garvevik.Types.ResultSource.LowLevelDiscardFrame;
                            break;
                        case 109:
                            result.Source = global::Garvevik.Types.ResultSource.LowLevelRegisterMemoryError;
                            break;
                        case 110:
                            result.Source = global::Garvevik.Types.ResultSource.LowLevelVideoStandardNotSupported;
                            break;
                        case 111:
                            result.Source = global::Garvevik.Types.ResultSource.LowLevelFrameSizeNotSupported;
                            break;
                        case 112:
                            result.Source = global::Garvevik.Types.ResultSource.LowLevelCoreNotSupported;
                            break;
                        case 113:
                            result.Source = global::Garvevik.Types.ResultSource.LowLevelCorePackagingError;
                            break;
                        case 114:
                            result.Source = global::Garvevik.Types.ResultSource.LowLevelCoreTaggingError;
                            break;
                        case 200:
                            result.Source = global::Garvevik.Types.ResultSource.AVPathUnlicensed;
                            break;
                        case 201:
                            result.Source = global::Garvevik.Types.ResultSource.AVPathInUse;
                            break;
                        case 202:
                            result.Source = global::Garvevik.Types.ResultSource.AVPathBadPath;
                            break;
                        case 203:
                            result.Source = global::Garvevik.Types.ResultSource.AVPathBadIndex;
                            break;
                        case 300:
                            result.Source = global::Garvevik.Types.ResultSource.AVOpBadParameters;
                            break;
                        case 301:
                            result.Source = global::Garvevik.Types.ResultSource.AVOpProcessingError;
                            break;
                        case 302:
                            result.Source = global::Garvevik.Types.ResultSource.AVOpCreateError;
                            break;
                        case 303:
                            result.Source = global::Garvevik.Types.ResultSource.AVOpStartError;
                            break;
                        case 304:
                            result.Source = global::Garvevik.Types.ResultSource.AVOpStopError;
                            break;
                        case 305:
                            result.Source = global::Garvevik.Types.ResultSource.AVOpModifyError;
                            break;
                        case 306:
                            result.Source = global::Garvevik.Types.ResultSource.AVOpStateError;
                            break;
                        case 307:
                            result.Source = global::Garvevik.Types.ResultSource.AVOpFileNotOpenError;
                            break;
                        case 308:
                            result.Source = global::Garvevik.Types.ResultSource.AVOpTooManyFilesOpenError;
                            break;
                        case 309:
                            result.Source = global::Garvevik.Types.ResultSource.AVOpBadAVMapError;
                            break;
                        case 310:
                            result.Source = global::Garvevik.Types.ResultSource.AVOpDriveFullError;
                            break;
                        case 311:
                            result.Source = global::Garvevik.Types.ResultSource.AVOpFileOperationError;
                            break;
                        case 312:
                            result.Source = global::Garvevik.Types.ResultSource.AVOpBadSavedFileFormatError;
                            break;
                        case 400:
                            result.Source = global::Garvevik.Types.ResultSource.VNOpNotOpenError;
                            break;
                        default:
                            // Anything outside the listed bands throws through the reader instead
                            // of being stored.
                            source.ThrowEnumException(typeof(global::Garvevik.Types.ResultSource), value);
                            break;
                        }
                    break;
                }

            // Field 4 is a nested Result read by this same method recursively, so results nest as
            // deeply as the data contains.
            case 4:
                {
                    if (result == null) { result = new global::Garvevik.Types.Result(); ProtoBuf.ProtoReader.NoteObject(result, source); }
                    // The existing InnerResult is passed in, so a second field 4 in the same
                    // message merges into the earlier inner result instead of starting a fresh
                    // one.
                    global::Garvevik.Types.Result tmp4 = result.InnerResult;
                    ProtoBuf.SubItemToken token6 = ProtoBuf.ProtoReader.StartSubItem(source);
                    global::Garvevik.Types.Result newItem = Read(tmp4, source);
                    ProtoBuf.ProtoReader.EndSubItem(token6, source);
                    global::Garvevik.Types.Result oldItem = newItem;
                    // Assigns whatever the recursive Read returned. This may be the same instance
                    // passed in, or a new one when InnerResult was null or became a DeviceResult.
                    if (oldItem != null) result.InnerResult = oldItem;
                    break;
                }

            // Field 5 is the Details text. A repeated field 5 overwrites the earlier text rather
            // than appending to it.
            case 5:
                {
                    if (result == null) { result = new global::Garvevik.Types.Result(); ProtoBuf.ProtoReader.NoteObject(result, source); }
                    string oldItem8 = source.ReadString();
                    // A null string leaves any existing Details untouched.
                    if (oldItem8 != null)
                        result.Details = oldItem8;
                    break;
                }

            // Unknown field numbers are skipped whole, so a message containing fields this model
            // does not list still reads. The object is still created, keeping the return value
            // non-null.
            default:
                if (result == null) { result = new global::Garvevik.Types.Result(); ProtoBuf.ProtoReader.NoteObject(result, source); }
                source.SkipField();
                break;
        }
        // An empty message with no fields at all still yields a new default Result.
        if (result == null) { result = new global::Garvevik.Types.Result(); ProtoBuf.ProtoReader.NoteObject(result, source); }
        return (global::Garvevik.Types.Result) result;
    }
    /// <summary>
    /// Writes a LowLevelResult. The LowLevelStreamResult subtype's fields go first as nested field
    /// 1, then the base Error field follows. This matches the order the reader expects.
    /// </summary>
    private static void Write(global::Garvevik.Types.LowLevelResult result, ProtoBuf.ProtoWriter dest)
    {
        // The as-cast gives null for a plain LowLevelResult. It is only used inside the branch
        // where the is-test has already succeeded.
        global::Garvevik.Types.LowLevelStreamResult typed = result as global::Garvevik.Types.LowLevelStreamResult;
        // Only LowLevelStreamResult is a known subtype. Any other derived type fails the
        // exact-type test below and is rejected with ThrowUnexpectedSubtype.
        if (result is global::Garvevik.Types.LowLevelStreamResult) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
            object tmp = null;
            // The sub-item is started with a null object rather than the instance being written.
            // EndSubItem completes the length of the nested message once the subtype's fields are
            // written.
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(tmp, dest);
            // Resolves to the LowLevelStreamResult overload further down because typed has that
            // static type.
            Write(typed, dest);
            ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        } else if (result.GetType() != typeof(global::Garvevik.Types.LowLevelResult))
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.Types.LowLevelResult), result.GetType());
        global::Garvevik.Types.LowLevelErrorCode tmp3 = result.Error;
        // Error equal to Ok is omitted entirely. A reader that meets no field 2 leaves Error as it
        // already is, so Ok travels as the absence of the field.
        if (tmp3 != global::Garvevik.Types.LowLevelErrorCode.Ok) 
        {

            // Varint wire type, matching the ReadInt32 in the reader's field 2 case.
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            global::Garvevik.Types.LowLevelErrorCode tmp4 = tmp3;
            // Each named member is written as its own numeric value.
            switch (tmp4)
            {
                case global::Garvevik.Types.LowLevelErrorCode.Ok:
                    ProtoBuf.ProtoWriter.WriteInt32((int) global::Garvevik.Types.LowLevelErrorCode.Ok, dest);
                    break;
                case global::Garvevik.Types.LowLevelErrorCode.Failed:
                    ProtoBuf.ProtoWriter.WriteInt32((int) global::Garvevik.Types.LowLevelErrorCode.Failed, dest);
                    break;
                case global::Garvevik.Types.LowLevelErrorCode.NoData:
                    ProtoBuf.ProtoWriter.WriteInt32((int) global::Garvevik.Types.LowLevelErrorCode.NoData, dest);
                    break;
                case global::Garvevik.Types.LowLevelErrorCode.PushbackBufferOverflowed:
                    ProtoBuf.ProtoWriter.WriteInt32((int) global::Garvevik.Types.LowLevelErrorCode.PushbackBufferOverflowed, dest);
                    break;
                case global::Garvevik.Types.LowLevelErrorCode.WrongInputTimingDetected:
                    ProtoBuf.ProtoWriter.WriteInt32((int) global::Garvevik.Types.LowLevelErrorCode.WrongInputTimingDetected, dest);
                    break;
                case global::Garvevik.Types.LowLevelErrorCode.PacketDropAfterRestoringFailedDetected:
                    ProtoBuf.ProtoWriter.WriteInt32((int) global::Garvevik.Types.LowLevelErrorCode.PacketDropAfterRestoringFailedDetected, dest);
                    break;
                case global::Garvevik.Types.LowLevelErrorCode.AudioOutputBufferSizeExceeded:
                    ProtoBuf.ProtoWriter.WriteInt32((int) global::Garvevik.Types.LowLevelErrorCode.AudioOutputBufferSizeExceeded, dest);
                    break;
                case global::Garvevik.Types.LowLevelErrorCode.VideoOptimizationProfileFailed:
                    ProtoBuf.ProtoWriter.WriteInt32((int) global::Garvevik.Types.LowLevelErrorCode.VideoOptimizationProfileFailed, dest);
                    break;
                case global::Garvevik.Types.LowLevelErrorCode.ChecksumsDontMatch:
                    ProtoBuf.ProtoWriter.WriteInt32((int) global::Garvevik.Types.LowLevelErrorCode.ChecksumsDontMatch, dest);
                    break;
                case global::Garvevik.Types.LowLevelErrorCode.InvalidVideoOutMode:
                    ProtoBuf.ProtoWriter.WriteInt32((int) global::Garvevik.Types.LowLevelErrorCode.InvalidVideoOutMode, dest);
                    break;
                case global::Garvevik.Types.LowLevelErrorCode.TargetBufferTooSmallForCopying:
                    ProtoBuf.ProtoWriter.WriteInt32((int) global::Garvevik.Types.LowLevelErrorCode.TargetBufferTooSmallForCopying, dest);
                    break;
                case global::Garvevik.Types.LowLevelErrorCode.UnknownFile:
                    ProtoBuf.ProtoWriter.WriteInt32((int) global::Garvevik.Types.LowLevelErrorCode.UnknownFile, dest);
                    break;
                case global::Garvevik.Types.LowLevelErrorCode.InvalidEdidBinTableFile:
                    ProtoBuf.ProtoWriter.WriteInt32((int) global::Garvevik.Types.LowLevelErrorCode.InvalidEdidBinTableFile, dest);
                    break;
                case global::Garvevik.Types.LowLevelErrorCode.InvalidEdidListTableFile:
                    ProtoBuf.ProtoWriter.WriteInt32((int) global::Garvevik.Types.LowLevelErrorCode.InvalidEdidListTableFile, dest);
                    break;
                case global::Garvevik.Types.LowLevelErrorCode.InvalidAudioOptimizationProfileFile:
                    ProtoBuf.ProtoWriter.WriteInt32((int) global::Garvevik.Types.LowLevelErrorCode.InvalidAudioOptimizationProfileFile, dest);
                    break;
                case global::Garvevik.Types.LowLevelErrorCode.InvalidVideoOutDeviceTableFile:
                    ProtoBuf.ProtoWriter.WriteInt32((int) global::Garvevik.Types.LowLevelErrorCode.InvalidVideoOutDeviceTableFile, dest);
                    break;
                case global::Garvevik.Types.LowLevelErrorCode.InvalidVideoOutModeTableFile:
                    ProtoBuf.ProtoWriter.WriteInt32((int) global::Garvevik.Types.LowLevelErrorCode.InvalidVideoOutModeTableFile, dest);
                    break;
                case global::Garvevik.Types.LowLevelErrorCode.InvalidScalingHistoryFile:
                    ProtoBuf.ProtoWriter.WriteInt32((int) global::Garvevik.Types.LowLevelErrorCode.InvalidScalingHistoryFile, dest);
                    break;
                case global::Garvevik.Types.LowLevelErrorCode.StreamOpenFailed:
                    ProtoBuf.ProtoWriter.WriteInt32((int) global::Garvevik.Types.LowLevelErrorCode.StreamOpenFailed, dest);
                    break;
                case global::Garvevik.Types.LowLevelErrorCode.UnknownCallbackId:
                    ProtoBuf.ProtoWriter.WriteInt32((int) global::Garvevik.Types.LowLevelErrorCode.UnknownCallbackId, dest);
                    break;
                case global::Garvevik.Types.LowLevelErrorCode.BadState:
                    ProtoBuf.ProtoWriter.WriteInt32((int) global::Garvevik.Types.LowLevelErrorCode.BadState, dest);
                    break;
                case global::Garvevik.Types.LowLevelErrorCode.Timeout:
                    ProtoBuf.ProtoWriter.WriteInt32((int) global::Garvevik.Types.LowLevelErrorCode.Timeout, dest);
                    break;
                case global::Garvevik.Types.LowLevelErrorCode.NotSupported:
                    ProtoBuf.ProtoWriter.WriteInt32((int) global::Garvevik.Types.LowLevelErrorCode.NotSupported, dest);
                    break;
                case global::Garvevik.Types.LowLevelErrorCode.InvalidArgument:
                    ProtoBuf.ProtoWriter.WriteInt32((int) global::Garvevik.Types.LowLevelErrorCode.InvalidArgument, dest);
                    break;
                default:
                    // A value not named in the enum, such as one produced by casting an arbitrary
                    // integer, throws instead of being written.
                    ProtoBuf.ProtoWriter.ThrowEnumException(dest, tmp4);
                    break;

            }
        }
    }
    /// <summary>
    /// Mirrors the LowLevelResult writer: field 1 holds the LowLevelStreamResult subtype as a
    /// nested message and field 2 the Error code. The returned object is never null.
    /// </summary>
    private static global::Garvevik.Types.LowLevelResult Read(global::Garvevik.Types.LowLevelResult result, ProtoBuf.ProtoReader source)
    {
        int num;
        // Runs until the reader signals the end of this message or of the sub-item it was called
        // inside.
        while ((num = source.ReadFieldHeader()) > 0) switch (num)
        {
            case 1:
                {
                    // When base fields have already produced a plain LowLevelResult, it is
                    // replaced by a LowLevelStreamResult. Merge fills the new object with those
                    // values, so nothing read earlier is lost.
                    if (result != null && !(result is global::Garvevik.Types.LowLevelStreamResult))
                    {
                        global::Garvevik.Types.LowLevelStreamResult merged = new global::Garvevik.Types.LowLevelStreamResult();
                        ProtoBuf.ProtoReader.NoteObject(merged, source);
                        result = (global::Garvevik.Types.LowLevelResult) ProtoBuf.ProtoReader.Merge(source, result, merged);
                    }
                    // At this point result is either null or a LowLevelStreamResult, so the cast
                    // cannot throw.
                    global::Garvevik.Types.LowLevelStreamResult tmp = (global::Garvevik.Types.LowLevelStreamResult) result;
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                    // Calls the LowLevelStreamResult Read below, which creates the object itself
                    // when tmp is null.
                    global::Garvevik.Types.LowLevelStreamResult newItem = Read(tmp, source);
                    ProtoBuf.ProtoReader.EndSubItem(token, source);
                    // From here on, field 2 sets Error on the stream result object.
                    result = newItem;
                    break;
                }

            // Field 2 maps wire 0 to 23 onto LowLevelErrorCode. Wire 0 is Ok, the one value the
            // writer never sends, and wire 21 becomes Timeout.
            case 2:
                {
                    if (result == null) { result = new global::Garvevik.Types.LowLevelResult(); ProtoBuf.ProtoReader.NoteObject(result, source); }
                    int value = source.ReadInt32();
                    switch (value)
                    {
                        case 0:
                            result.Error = global::Garvevik.Types.LowLevelErrorCode.Ok;
                            break;
                        case 1:
                            result.Error = global::Garvevik.Types.LowLevelErrorCode.Failed;
                            break;
                        case 2:
                            result.Error = global::Garvevik.Types.LowLevelErrorCode.NoData;
                            break;
                        case 3:
                            result.Error = global::Garvevik.Types.LowLevelErrorCode.PushbackBufferOverflowed;
                            break;
                        case 4:
                            result.Error = global::Garvevik.Types.LowLevelErrorCode.WrongInputTimingDetected;
                            break;
                        case 5:
                            result.Error = global::Garvevik.Types.LowLevelErrorCode.PacketDropAfterRestoringFailedDetected;
                            break;
                        case 6:
                            result.Error = global::Garvevik.Types.LowLevelErrorCode.AudioOutputBufferSizeExceeded;
                            break;
                        case 7:
                            result.Error = global::Garvevik.Types.LowLevelErrorCode.VideoOptimizationProfileFailed;
                            break;
                        case 8:
                            result.Error = global::Garvevik.Types.LowLevelErrorCode.ChecksumsDontMatch;
                            break;
                        case 9:
                            result.Error = global::Garvevik.Types.LowLevelErrorCode.InvalidVideoOutMode;
                            break;
                        case 10:
                            result.Error = global::Garvevik.Types.LowLevelErrorCode.TargetBufferTooSmallForCopying;
                            break;
                        case 11:
                            result.Error = global::Garvevik.Types.LowLevelErrorCode.UnknownFile;
                            break;
                        case 12:
                            result.Error = global::Garvevik.Types.LowLevelErrorCode.InvalidEdidBinTableFile;
                            break;
                        case 13:
                            result.Error = global::Garvevik.Types.LowLevelErrorCode.InvalidEdidListTableFile;
                            break;
                        case 14:
                            result.Error = global::Garvevik.Types.LowLevelErrorCode.InvalidAudioOptimizationProfileFile;
                            break;
                        case 15:
                            result.Error = global::Garvevik.Types.LowLevelErrorCode.InvalidVideoOutDeviceTableFile;
                            break;
                        case 16:
                            result.Error = global::Garvevik.Types.LowLevelErrorCode.InvalidVideoOutModeTableFile;
                            break;
                        case 17:
                            result.Error = global::Garvevik.Types.LowLevelErrorCode.InvalidScalingHistoryFile;
                            break;
                        case 18:
                            result.Error = global::Garvevik.Types.LowLevelErrorCode.StreamOpenFailed;
                            break;
                        case 19:
                            result.Error = global::Garvevik.Types.LowLevelErrorCode.UnknownCallbackId;
                            break;
                        case 20:
                            result.Error = global::Garvevik.Types.LowLevelErrorCode.BadState;
                            break;
                        case 21:
                            result.Error = global::Garvevik.Types.LowLevelErrorCode.Timeout;
                            break;
                        case 22:
                            result.Error = global::Garvevik.Types.LowLevelErrorCode.NotSupported;
                            break;
                        case 23:
                            result.Error = global::Garvevik.Types.LowLevelErrorCode.InvalidArgument;
                            break;
                        default:
                            // Unlisted numbers, for example 24 or any negative value, throw
                            // through the reader.
                            source.ThrowEnumException(typeof(global::Garvevik.Types.LowLevelErrorCode), value);
                            break;
                        }
                    break;
                }

            // Unknown fields are skipped after the object is made, so the result exists even when
            // every field was unknown.
            default:
                if (result == null) { result = new global::Garvevik.Types.LowLevelResult(); ProtoBuf.ProtoReader.NoteObject(result, source); }
                source.SkipField();
                break;
        }
        // Guarantees a non-null LowLevelResult even for an empty message.
        if (result == null) { result = new global::Garvevik.Types.LowLevelResult(); ProtoBuf.ProtoReader.NoteObject(result, source); }
        return (global::Garvevik.Types.LowLevelResult) result;
    }
    /// <summary>
    /// Writes the single StreamId field of a LowLevelStreamResult. The LowLevelResult writer calls
    /// it inside its nested field 1.
    /// </summary>
    private static void Write(global::Garvevik.Types.LowLevelStreamResult result, ProtoBuf.ProtoWriter dest)
    {
        // Only the exact type is accepted; any further subclass throws.
        if (result.GetType() != typeof(global::Garvevik.Types.LowLevelStreamResult))
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.Types.LowLevelStreamResult), result.GetType());
        global::Garvevik.Types.DecodeStreamId tmp = result.StreamId;
        // None is skipped, so a stream result left at None becomes an empty nested message.
        if (tmp != global::Garvevik.Types.DecodeStreamId.None) 
        {

            // Field 1 here belongs to the nested message and is separate from field 1 in the outer
            // LowLevelResult message.
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            global::Garvevik.Types.DecodeStreamId tmp2 = tmp;
            // Members None through ScalingHistoryLog are written as their numeric values.
            switch (tmp2)
            {
                case global::Garvevik.Types.DecodeStreamId.None:
                    ProtoBuf.ProtoWriter.WriteInt32((int) global::Garvevik.Types.DecodeStreamId.None, dest);
                    break;
                case global::Garvevik.Types.DecodeStreamId.AudioBalance:
                    ProtoBuf.ProtoWriter.WriteInt32((int) global::Garvevik.Types.DecodeStreamId.AudioBalance, dest);
                    break;
                case global::Garvevik.Types.DecodeStreamId.AudioErrorConcealment:
                    ProtoBuf.ProtoWriter.WriteInt32((int) global::Garvevik.Types.DecodeStreamId.AudioErrorConcealment, dest);
                    break;
                case global::Garvevik.Types.DecodeStreamId.AudioRecovery:
                    ProtoBuf.ProtoWriter.WriteInt32((int) global::Garvevik.Types.DecodeStreamId.AudioRecovery, dest);
                    break;
                case global::Garvevik.Types.DecodeStreamId.BufferUsageMeasuring:
                    ProtoBuf.ProtoWriter.WriteInt32((int) global::Garvevik.Types.DecodeStreamId.BufferUsageMeasuring, dest);
                    break;
                case global::Garvevik.Types.DecodeStreamId.LoadingMeasuring:
                    ProtoBuf.ProtoWriter.WriteInt32((int) global::Garvevik.Types.DecodeStreamId.LoadingMeasuring, dest);
                    break;
                case global::Garvevik.Types.DecodeStreamId.StatusChanges:
                    ProtoBuf.ProtoWriter.WriteInt32((int) global::Garvevik.Types.DecodeStreamId.StatusChanges, dest);
                    break;
                case global::Garvevik.Types.DecodeStreamId.ScalingHistoryEdit:
                    ProtoBuf.ProtoWriter.WriteInt32((int) global::Garvevik.Types.DecodeStreamId.ScalingHistoryEdit, dest);
                    break;
                case global::Garvevik.Types.DecodeStreamId.ScalingHistoryLog:
                    ProtoBuf.ProtoWriter.WriteInt32((int) global::Garvevik.Types.DecodeStreamId.ScalingHistoryLog, dest);
                    break;
                default:
                    // Throws for a value outside the named members.
                    ProtoBuf.ProtoWriter.ThrowEnumException(dest, tmp2);
                    break;

            }
        }
    }
    /// <summary>
    /// Reads a nested stream result. When called inside a sub-item, the loop ends at that
    /// sub-item's end, not at the end of the whole input.
    /// </summary>
    private static global::Garvevik.Types.LowLevelStreamResult Read(global::Garvevik.Types.LowLevelStreamResult result, ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0) switch (num)
        {
            case 1:
                {
                    // A null argument, as passed by the LowLevelResult reader for a fresh message,
                    // is replaced by a new object here.
                    if (result == null) { result = new global::Garvevik.Types.LowLevelStreamResult(); ProtoBuf.ProtoReader.NoteObject(result, source); }
                    int value = source.ReadInt32();
                    // Wire 0 to 8 map onto DecodeStreamId; for example, 6 becomes StatusChanges
                    // and 0 becomes None.
                    switch (value)
                    {
                        case 0:
                            result.StreamId = global::Garvevik.Types.DecodeStreamId.None;
                            break;
                        case 1:
                            result.StreamId = global::Garvevik.Types.DecodeStreamId.AudioBalance;
                            break;
                        case 2:
                            result.StreamId = global::Garvevik.Types.DecodeStreamId.AudioErrorConcealment;
                            break;
                        case 3:
                            result.StreamId = global::Garvevik.Types.DecodeStreamId.AudioRecovery;
                            break;
                        case 4:
                            result.StreamId = global::Garvevik.Types.DecodeStreamId.BufferUsageMeasuring;
                            break;
                        case 5:
                            result.StreamId = global::Garvevik.Types.DecodeStreamId.LoadingMeasuring;
                            break;
                        case 6:
                            result.StreamId = global::Garvevik.Types.DecodeStreamId.StatusChanges;
                            break;
                        case 7:
                            result.StreamId = global::Garvevik.Types.DecodeStreamId.ScalingHistoryEdit;
                            break;
                        case 8:
                            result.StreamId = global::Garvevik.Types.DecodeStreamId.ScalingHistoryLog;
                            break;
                        default:
                            // Any other number throws, leaving StreamId unchanged.
                            source.ThrowEnumException(typeof(global::Garvevik.Types.DecodeStreamId), value);
                            break;
                        }
                    break;
                }

            default:
                // Unknown fields still force creation so the method never returns null.
                if (result == null) { result = new global::Garvevik.Types.LowLevelStreamResult(); ProtoBuf.ProtoReader.NoteObject(result, source); }
                source.SkipField();
                break;
        }
        // An empty nested message yields a new object whose StreamId is whatever its constructor
        // sets.
        if (result == null) { result = new global::Garvevik.Types.LowLevelStreamResult(); ProtoBuf.ProtoReader.NoteObject(result, source); }
        return (global::Garvevik.Types.LowLevelStreamResult) result;
    }

    /// <summary>
    /// Writes DeviceSettingsExtraData. Its only field here is NetworkShareCredentials, sent as
    /// nested message 1.
    /// </summary>
    private static void Write(global::Garvevik.Types.DeviceSettingsExtraData deviceSettingsExtraData, ProtoBuf.ProtoWriter dest)
    {
        // Subclasses are rejected, because only the exact type's fields are known here.
        if (deviceSettingsExtraData.GetType() != typeof(global::Garvevik.Types.DeviceSettingsExtraData))
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.Types.DeviceSettingsExtraData), deviceSettingsExtraData.GetType());
        global::Garvevik.Types.Credentials tmp = deviceSettingsExtraData.NetworkShareCredentials;
        // Null credentials are omitted. Non-null credentials are always written, even when all
        // their own fields are at defaults.
        if (tmp != null) 
        {

            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
            object tmp3 = tmp;
            // Unlike the LowLevelResult writer, the sub-item is started with the actual
            // credentials object.
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(tmp3, dest);
            // Resolves to the Credentials overload of Write.
            Write(tmp, dest);
            ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
    }
    /// <summary>
    /// Reads DeviceSettingsExtraData, creating it on first need and merging nested credentials into
    /// any already present.
    /// </summary>
    private static global::Garvevik.Types.DeviceSettingsExtraData Read(global::Garvevik.Types.DeviceSettingsExtraData deviceSettingsExtraData, ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0) switch (num)
        {
            case 1:
                {
                    if (deviceSettingsExtraData == null) { deviceSettingsExtraData = new global::Garvevik.Types.DeviceSettingsExtraData(); ProtoBuf.ProtoReader.NoteObject(deviceSettingsExtraData, source); }
                    // The current credentials are passed to the Credentials reader, so a repeated
                    // field 1 updates the same object instead of replacing it.
                    global::Garvevik.Types.Credentials tmp = deviceSettingsExtraData.NetworkShareCredentials;
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                    global::Garvevik.Types.Credentials newItem = Read(tmp, source);
                    ProtoBuf.ProtoReader.EndSubItem(token, source);
                    global::Garvevik.Types.Credentials oldItem = newItem;
                    // Stored only when the nested Read returns an object; a null return keeps the
                    // previous credentials.
                    if (oldItem != null) deviceSettingsExtraData.NetworkShareCredentials = oldItem;
                    break;
                }

            default:
                // Unknown fields are skipped, but the object is created first so it is never null
                // on return.
                if (deviceSettingsExtraData == null) { deviceSettingsExtraData = new global::Garvevik.Types.DeviceSettingsExtraData(); ProtoBuf.ProtoReader.NoteObject(deviceSettingsExtraData, source); }
                source.SkipField();
                break;
        }
        // An empty message still produces a new DeviceSettingsExtraData.
        if (deviceSettingsExtraData == null) { deviceSettingsExtraData = new global::Garvevik.Types.DeviceSettingsExtraData(); ProtoBuf.ProtoReader.NoteObject(deviceSettingsExtraData, source); }
        return (global::Garvevik.Types.DeviceSettingsExtraData) deviceSettingsExtraData;
    }
    /// <summary>
    /// Writes EncoderVideoOutData as up to two fields: the HDMI signal path as field 1 and the VGA
    /// output flag as field 2.
    /// </summary>
    private static void Write(global::Garvevik.Types.EncoderVideoOutData encoderVideoOutData, ProtoBuf.ProtoWriter dest)
    {
        // Subclasses are rejected with ThrowUnexpectedSubtype.
        if (encoderVideoOutData.GetType() != typeof(global::Garvevik.Types.EncoderVideoOutData))
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.Types.EncoderVideoOutData), encoderVideoOutData.GetType());
        global::Garvevik.Types.HdmiSignalPath oldItem = encoderVideoOutData.HdmiSignalPath;
        // Hdmi0 is skipped. Only Hdmi1, or an unnamed value that then throws, produces field 1.
        if (oldItem != global::Garvevik.Types.HdmiSignalPath.Hdmi0) 
        {

            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            global::Garvevik.Types.HdmiSignalPath newItem = oldItem;
            switch (newItem)
            {
                case global::Garvevik.Types.HdmiSignalPath.Hdmi0:
                    ProtoBuf.ProtoWriter.WriteInt32((int) global::Garvevik.Types.HdmiSignalPath.Hdmi0, dest);
                    break;
                case global::Garvevik.Types.HdmiSignalPath.Hdmi1:
                    ProtoBuf.ProtoWriter.WriteInt32((int) global::Garvevik.Types.HdmiSignalPath.Hdmi1, dest);
                    break;
                default:
                    // Any value other than Hdmi0 or Hdmi1 throws instead of being written.
                    ProtoBuf.ProtoWriter.ThrowEnumException(dest, newItem);
                    break;

            }
        }
        bool oldItem4 = encoderVideoOutData.EnableVgaOut;
        // EnableVgaOut is written only when true, as a varint boolean in field 2; false leaves the
        // field out.
        if (oldItem4) 
        {

            ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            bool newItem5 = oldItem4;
            ProtoBuf.ProtoWriter.WriteBoolean(newItem5, dest);
        }
    }
    /// <summary>
    /// Reads EncoderVideoOutData. Absent fields leave the corresponding properties as they were on
    /// the object passed in or newly made.
    /// </summary>
    private static global::Garvevik.Types.EncoderVideoOutData Read(global::Garvevik.Types.EncoderVideoOutData encoderVideoOutData, ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0) switch (num)
        {
            case 1:
                {
                    if (encoderVideoOutData == null) { encoderVideoOutData = new global::Garvevik.Types.EncoderVideoOutData(); ProtoBuf.ProtoReader.NoteObject(encoderVideoOutData, source); }
                    int value = source.ReadInt32();
                    // Wire 0 maps to Hdmi0 and 1 maps to Hdmi1; any other number throws.
                    switch (value)
                    {
                        case 0:
                            encoderVideoOutData.HdmiSignalPath = global::Garvevik.Types.HdmiSignalPath.Hdmi0;
                            break;
                        case 1:
                            encoderVideoOutData.HdmiSignalPath = global::Garvevik.Types.HdmiSignalPath.Hdmi1;
                            break;
                        default:
                            source.ThrowEnumException(typeof(global::Garvevik.Types.HdmiSignalPath), value);
                            break;
                        }
                    break;
                }

            case 2:
                {
                    if (encoderVideoOutData == null) { encoderVideoOutData = new global::Garvevik.Types.EncoderVideoOutData(); ProtoBuf.ProtoReader.NoteObject(encoderVideoOutData, source); }
                    // The varint is read as a boolean and assigned directly, without any
                    // enum-style range check.
                    bool newItem = source.ReadBoolean();
                    encoderVideoOutData.EnableVgaOut = newItem;
                    break;
                }

            default:
                // Unknown fields are skipped after the object is created.
                if (encoderVideoOutData == null) { encoderVideoOutData = new global::Garvevik.Types.EncoderVideoOutData(); ProtoBuf.ProtoReader.NoteObject(encoderVideoOutData, source); }
                source.SkipField();
                break;
        }
        // An empty message gives a new object with HdmiSignalPath and EnableVgaOut at whatever
        // values its constructor leaves.
        if (encoderVideoOutData == null) { encoderVideoOutData = new global::Garvevik.Types.EncoderVideoOutData(); ProtoBuf.ProtoReader.NoteObject(encoderVideoOutData, source); }
        return (global::Garvevik.Types.EncoderVideoOutData) encoderVideoOutData;
    }
}
