/*
 * Converts nine enum types to and from protocol buffer varint numbers for a protobuf-net
 * TypeModel, with one Write and one Read overload per enum, chosen by the compiler from the enum
 * parameter type. Each Write emits a field 1 header with the Variant wire type, then the number
 * that an explicit if/else chain assigns to the member. Each Read takes a reader whose field
 * header the caller has already consumed, reads one Int32 and walks a mirror chain back to a
 * member. Both directions rely on the same number table, so any change to one chain must be
 * repeated in the other. A member or number outside a table ends in the library's enum exception
 * instead of a guessed value.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;


#pragma warning disable CS0108, CS1591

public sealed partial class GarvevikServiceModelSerializer : TypeModel
{
    /// <summary>
    /// Writes a ResultSource as field 1 followed by its wire number. The numbers fall into the
    /// blocks 0 to 8, 100 to 114, 200 to 203 and 300 to 312, plus a single 400, with gaps between
    /// them. Members are matched by name rather than cast, so the wire number comes from this table
    /// and not from the enum's underlying value.
    /// </summary>
    private static void Write(Garvevik.Types.ResultSource value, ProtoWriter writer)
    {
        // The header is written before any branch is chosen, so for an unknown member the header
        // is already in the writer when the exception is raised.
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        // Varint values below 128 take one byte, which covers this first block (0 to 8) and the
        // 100 block; 128 to 16383 take two bytes, so 300 goes out as two bytes.
        if(value == Garvevik.Types.ResultSource.Success)
        {
            ProtoWriter.WriteInt32(0, writer);
        }
        else if(value == Garvevik.Types.ResultSource.NotAuthenticated)
        {
            ProtoWriter.WriteInt32(1, writer);
        }
        else if(value == Garvevik.Types.ResultSource.NotAuthorized)
        {
            ProtoWriter.WriteInt32(2, writer);
        }
        else if(value == Garvevik.Types.ResultSource.NotAvailable)
        {
            ProtoWriter.WriteInt32(3, writer);
        }
        else if(value == Garvevik.Types.ResultSource.FailureBadRequest)
        {
            ProtoWriter.WriteInt32(4, writer);
        }
        else if(value == Garvevik.Types.ResultSource.FailureParamsError)
        {
            ProtoWriter.WriteInt32(5, writer);
        }
        else if(value == Garvevik.Types.ResultSource.FailureBadCodec)
        {
            ProtoWriter.WriteInt32(6, writer);
        }
        else if(value == Garvevik.Types.ResultSource.FailureBadResource)
        {
            ProtoWriter.WriteInt32(7, writer);
        }
        else if(value == Garvevik.Types.ResultSource.FailureInternalError)
        {
            ProtoWriter.WriteInt32(8, writer);
        }
        else if(value == Garvevik.Types.ResultSource.LowLevelCreateError)
        {
            // The LowLevel block starts at 100, not at 9. Writing LowLevelCreateError puts 100 on
            // the wire, which still fits in one varint byte.
            ProtoWriter.WriteInt32(100, writer);
        }
        else if(value == Garvevik.Types.ResultSource.LowLevelInitializeError)
        {
            ProtoWriter.WriteInt32(101, writer);
        }
        else if(value == Garvevik.Types.ResultSource.LowLevelSendError)
        {
            ProtoWriter.WriteInt32(102, writer);
        }
        else if(value == Garvevik.Types.ResultSource.LowLevelReceiveError)
        {
            ProtoWriter.WriteInt32(103, writer);
        }
        else if(value == Garvevik.Types.ResultSource.LowLevelRequestError)
        {
            ProtoWriter.WriteInt32(104, writer);
        }
        else if(value == Garvevik.Types.ResultSource.LowLevelStatusError)
        {
            ProtoWriter.WriteInt32(105, writer);
        }
        else if(value == Garvevik.Types.ResultSource.LowLevelDataLengthError)
        {
            ProtoWriter.WriteInt32(106, writer);
        }
        else if(value == Garvevik.Types.ResultSource.LowLevelSessionLimitReachedError)
        {
            ProtoWriter.WriteInt32(107, writer);
        }
        else if(value == Garvevik.Types.ResultSource.LowLevelDiscardFrame)
        {
            ProtoWriter.WriteInt32(108, writer);
        }
        else if(value == Garvevik.Types.ResultSource.LowLevelRegisterMemoryError)
        {
            ProtoWriter.WriteInt32(109, writer);
        }
        else if(value == Garvevik.Types.ResultSource.LowLevelVideoStandardNotSupported)
        {
            ProtoWriter.WriteInt32(110, writer);
        }
        else if(value == Garvevik.Types.ResultSource.LowLevelFrameSizeNotSupported)
        {
            ProtoWriter.WriteInt32(111, writer);
        }
        else if(value == Garvevik.Types.ResultSource.LowLevelCoreNotSupported)
        {
            ProtoWriter.WriteInt32(112, writer);
        }
        else if(value == Garvevik.Types.ResultSource.LowLevelCorePackagingError)
        {
            ProtoWriter.WriteInt32(113, writer);
        }
        else if(value == Garvevik.Types.ResultSource.LowLevelCoreTaggingError)
        {
            ProtoWriter.WriteInt32(114, writer);
        }
        else if(value == Garvevik.Types.ResultSource.AVPathUnlicensed)
        {
            // 200 is the first ResultSource number above 127, so from here on each value costs two
            // varint bytes instead of one.
            ProtoWriter.WriteInt32(200, writer);
        }
        else if(value == Garvevik.Types.ResultSource.AVPathInUse)
        {
            ProtoWriter.WriteInt32(201, writer);
        }
        else if(value == Garvevik.Types.ResultSource.AVPathBadPath)
        {
            ProtoWriter.WriteInt32(202, writer);
        }
        else if(value == Garvevik.Types.ResultSource.AVPathBadIndex)
        {
            ProtoWriter.WriteInt32(203, writer);
        }
        else if(value == Garvevik.Types.ResultSource.AVOpBadParameters)
        {
            ProtoWriter.WriteInt32(300, writer);
        }
        else if(value == Garvevik.Types.ResultSource.AVOpProcessingError)
        {
            ProtoWriter.WriteInt32(301, writer);
        }
        else if(value == Garvevik.Types.ResultSource.AVOpCreateError)
        {
            ProtoWriter.WriteInt32(302, writer);
        }
        else if(value == Garvevik.Types.ResultSource.AVOpStartError)
        {
            ProtoWriter.WriteInt32(303, writer);
        }
        else if(value == Garvevik.Types.ResultSource.AVOpStopError)
        {
            ProtoWriter.WriteInt32(304, writer);
        }
        else if(value == Garvevik.Types.ResultSource.AVOpModifyError)
        {
            ProtoWriter.WriteInt32(305, writer);
        }
        else if(value == Garvevik.Types.ResultSource.AVOpStateError)
        {
            ProtoWriter.WriteInt32(306, writer);
        }
        else if(value == Garvevik.Types.ResultSource.AVOpFileNotOpenError)
        {
            ProtoWriter.WriteInt32(307, writer);
        }
        else if(value == Garvevik.Types.ResultSource.AVOpTooManyFilesOpenError)
        {
            ProtoWriter.WriteInt32(308, writer);
        }
        else if(value == Garvevik.Types.ResultSource.AVOpBadAVMapError)
        {
            ProtoWriter.WriteInt32(309, writer);
        }
        else if(value == Garvevik.Types.ResultSource.AVOpDriveFullError)
        {
            ProtoWriter.WriteInt32(310, writer);
        }
        else if(value == Garvevik.Types.ResultSource.AVOpFileOperationError)
        {
            ProtoWriter.WriteInt32(311, writer);
        }
        else if(value == Garvevik.Types.ResultSource.AVOpBadSavedFileFormatError)
        {
            ProtoWriter.WriteInt32(312, writer);
        }
        else if(value == Garvevik.Types.ResultSource.VNOpNotOpenError)
        {
            // VNOpNotOpenError stands alone at 400; no number from 313 to 399 is assigned in this
            // chain.
            ProtoWriter.WriteInt32(400, writer);
        }
        else
        {
            // Reached by any ResultSource value that matches no branch above, such as an integer
            // cast to the enum that names no listed member. The library raises its enum exception
            // rather than writing an arbitrary number.
            ProtoWriter.ThrowEnumException(writer, value);
        }
    }

    /// <summary>
    /// Reads a ResultSource value. Unlike Write, which emits the field header itself, this reads
    /// only the varint, so the caller must already have consumed the header.
    /// </summary>
    private static Garvevik.Types.ResultSource Read(Garvevik.Types.ResultSource value, ProtoReader reader)
    {
        // Initialized because the compiler cannot see that the final else branch ends in a throw,
        // and result must be definitely assigned before the return.
        Garvevik.Types.ResultSource result = default;
        // ReadInt32 takes the current field's numeric value, and the chain below matches it
        // exactly. For example, key 105 passes the tests for 0 to 8 and 100 to 104, then yields
        // LowLevelStatusError.
        int key = reader.ReadInt32();
        if(key == 0)
        {
            // Key 0 has its own branch, so Success comes from the table rather than from the
            // default that result started with.
            result = Garvevik.Types.ResultSource.Success;
        }
        else if(key == 1)
        {
            result = Garvevik.Types.ResultSource.NotAuthenticated;
        }
        else if(key == 2)
        {
            result = Garvevik.Types.ResultSource.NotAuthorized;
        }
        else if(key == 3)
        {
            result = Garvevik.Types.ResultSource.NotAvailable;
        }
        else if(key == 4)
        {
            result = Garvevik.Types.ResultSource.FailureBadRequest;
        }
        else if(key == 5)
        {
            result = Garvevik.Types.ResultSource.FailureParamsError;
        }
        else if(key == 6)
        {
            result = Garvevik.Types.ResultSource.FailureBadCodec;
        }
        else if(key == 7)
        {
            result = Garvevik.Types.ResultSource.FailureBadResource;
        }
        else if(key == 8)
        {
            result = Garvevik.Types.ResultSource.FailureInternalError;
        }
        else if(key == 100)
        {
            // Key 100 begins the second block. Keys are tested in ascending order, so a key such
            // as 400 is compared with every earlier key before it matches.
            result = Garvevik.Types.ResultSource.LowLevelCreateError;
        }
        else if(key == 101)
        {
            result = Garvevik.Types.ResultSource.LowLevelInitializeError;
        }
        else if(key == 102)
        {
            result = Garvevik.Types.ResultSource.LowLevelSendError;
        }
        else if(key == 103)
        {
            result = Garvevik.Types.ResultSource.LowLevelReceiveError;
        }
        else if(key == 104)
        {
            result = Garvevik.Types.ResultSource.LowLevelRequestError;
        }
        else if(key == 105)
        {
            result = Garvevik.Types.ResultSource.LowLevelStatusError;
        }
        else if(key == 106)
        {
            result = Garvevik.Types.ResultSource.LowLevelDataLengthError;
        }
        else if(key == 107)
        {
            result = Garvevik.Types.ResultSource.LowLevelSessionLimitReachedError;
        }
        else if(key == 108)
        {
            result = Garvevik.Types.ResultSource.LowLevelDiscardFrame;
        }
        else if(key == 109)
        {
            result = Garvevik.Types.ResultSource.LowLevelRegisterMemoryError;
        }
        else if(key == 110)
        {
            result = Garvevik.Types.ResultSource.LowLevelVideoStandardNotSupported;
        }
        else if(key == 111)
        {
            result = Garvevik.Types.ResultSource.LowLevelFrameSizeNotSupported;
        }
        else if(key == 112)
        {
            result = Garvevik.Types.ResultSource.LowLevelCoreNotSupported;
        }
        else if(key == 113)
        {
            result = Garvevik.Types.ResultSource.LowLevelCorePackagingError;
        }
        else if(key == 114)
        {
            result = Garvevik.Types.ResultSource.LowLevelCoreTaggingError;
        }
        else if(key == 200)
        {
            result = Garvevik.Types.ResultSource.AVPathUnlicensed;
        }
        else if(key == 201)
        {
            result = Garvevik.Types.ResultSource.AVPathInUse;
        }
        else if(key == 202)
        {
            result = Garvevik.Types.ResultSource.AVPathBadPath;
        }
        else if(key == 203)
        {
            result = Garvevik.Types.ResultSource.AVPathBadIndex;
        }
        else if(key == 300)
        {
            result = Garvevik.Types.ResultSource.AVOpBadParameters;
        }
        else if(key == 301)
        {
            result = Garvevik.Types.ResultSource.AVOpProcessingError;
        }
        else if(key == 302)
        {
            result = Garvevik.Types.ResultSource.AVOpCreateError;
        }
        else if(key == 303)
        {
            result = Garvevik.Types.ResultSource.AVOpStartError;
        }
        else if(key == 304)
        {
            result = Garvevik.Types.ResultSource.AVOpStopError;
        }
        else if(key == 305)
        {
            result = Garvevik.Types.ResultSource.AVOpModifyError;
        }
        else if(key == 306)
        {
            result = Garvevik.Types.ResultSource.AVOpStateError;
        }
        else if(key == 307)
        {
            result = Garvevik.Types.ResultSource.AVOpFileNotOpenError;
        }
        else if(key == 308)
        {
            result = Garvevik.Types.ResultSource.AVOpTooManyFilesOpenError;
        }
        else if(key == 309)
        {
            result = Garvevik.Types.ResultSource.AVOpBadAVMapError;
        }
        else if(key == 310)
        {
            result = Garvevik.Types.ResultSource.AVOpDriveFullError;
        }
        else if(key == 311)
        {
            result = Garvevik.Types.ResultSource.AVOpFileOperationError;
        }
        else if(key == 312)
        {
            result = Garvevik.Types.ResultSource.AVOpBadSavedFileFormatError;
        }
        else if(key == 400)
        {
            result = Garvevik.Types.ResultSource.VNOpNotOpenError;
        }
        else
        {
            // Keys in the gaps, such as 9, 99, 115 or 313, and any negative key land here. A
            // number this table lacks therefore makes the read fail instead of producing an
            // unnamed enum value.
            reader.ThrowEnumException(typeof(Garvevik.Types.ResultSource), key);
        }
        // Reached only after a matching branch has assigned result, since the else branch throws.
        return result;
    }

    /// <summary>
    /// Writes a LowLevelErrorCode as field 1 with a contiguous wire number from 0 (Ok) to 23
    /// (InvalidArgument). Every value fits in a single varint byte.
    /// </summary>
    private static void Write(Garvevik.Types.LowLevelErrorCode value, ProtoWriter writer)
    {
        // As with ResultSource, the header precedes the value. The matching Read expects its
        // caller to have consumed this header before it reads the number.
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        if(value == Garvevik.Types.LowLevelErrorCode.Ok)
        {
            ProtoWriter.WriteInt32(0, writer);
        }
        else if(value == Garvevik.Types.LowLevelErrorCode.Failed)
        {
            ProtoWriter.WriteInt32(1, writer);
        }
        else if(value == Garvevik.Types.LowLevelErrorCode.NoData)
        {
            ProtoWriter.WriteInt32(2, writer);
        }
        else if(value == Garvevik.Types.LowLevelErrorCode.PushbackBufferOverflowed)
        {
            ProtoWriter.WriteInt32(3, writer);
        }
        else if(value == Garvevik.Types.LowLevelErrorCode.WrongInputTimingDetected)
        {
            ProtoWriter.WriteInt32(4, writer);
        }
        else if(value == Garvevik.Types.LowLevelErrorCode.PacketDropAfterRestoringFailedDetected)
        {
            ProtoWriter.WriteInt32(5, writer);
        }
        else if(value == Garvevik.Types.LowLevelErrorCode.AudioOutputBufferSizeExceeded)
        {
            ProtoWriter.WriteInt32(6, writer);
        }
        else if(value == Garvevik.Types.LowLevelErrorCode.VideoOptimizationProfileFailed)
        {
            ProtoWriter.WriteInt32(7, writer);
        }
        else if(value == Garvevik.Types.LowLevelErrorCode.ChecksumsDontMatch)
        {
            // Because numbers are listed explicitly, reordering or inserting members in the enum
            // declaration does not move existing wire numbers. A new member needs a branch here
            // and another in Read.
            ProtoWriter.WriteInt32(8, writer);
        }
        else if(value == Garvevik.Types.LowLevelErrorCode.InvalidVideoOutMode)
        {
            ProtoWriter.WriteInt32(9, writer);
        }
        else if(value == Garvevik.Types.LowLevelErrorCode.TargetBufferTooSmallForCopying)
        {
            ProtoWriter.WriteInt32(10, writer);
        }
        else if(value == Garvevik.Types.LowLevelErrorCode.UnknownFile)
        {
            ProtoWriter.WriteInt32(11, writer);
        }
        else if(value == Garvevik.Types.LowLevelErrorCode.InvalidEdidBinTableFile)
        {
            ProtoWriter.WriteInt32(12, writer);
        }
        else if(value == Garvevik.Types.LowLevelErrorCode.InvalidEdidListTableFile)
        {
            ProtoWriter.WriteInt32(13, writer);
        }
        else if(value == Garvevik.Types.LowLevelErrorCode.InvalidAudioOptimizationProfileFile)
        {
            ProtoWriter.WriteInt32(14, writer);
        }
        else if(value == Garvevik.Types.LowLevelErrorCode.InvalidVideoOutDeviceTableFile)
        {
            ProtoWriter.WriteInt32(15, writer);
        }
        else if(value == Garvevik.Types.LowLevelErrorCode.InvalidVideoOutModeTableFile)
        {
            ProtoWriter.WriteInt32(16, writer);
        }
        else if(value == Garvevik.Types.LowLevelErrorCode.InvalidScalingHistoryFile)
        {
            ProtoWriter.WriteInt32(17, writer);
        }
        else if(value == Garvevik.Types.LowLevelErrorCode.StreamOpenFailed)
        {
            ProtoWriter.WriteInt32(18, writer);
        }
        else if(value == Garvevik.Types.LowLevelErrorCode.UnknownCallbackId)
        {
            ProtoWriter.WriteInt32(19, writer);
        }
        else if(value == Garvevik.Types.LowLevelErrorCode.BadState)
        {
            ProtoWriter.WriteInt32(20, writer);
        }
        else if(value == Garvevik.Types.LowLevelErrorCode.Timeout)
        {
            ProtoWriter.WriteInt32(21, writer);
        }
        else if(value == Garvevik.Types.LowLevelErrorCode.NotSupported)
        {
            ProtoWriter.WriteInt32(22, writer);
        }
        else if(value == Garvevik.Types.LowLevelErrorCode.InvalidArgument)
        {
            ProtoWriter.WriteInt32(23, writer);
        }
        else
        {
            // Any LowLevelErrorCode without a branch above throws here instead of being written,
            // including a member present in the enum but missing from this chain.
            ProtoWriter.ThrowEnumException(writer, value);
        }
    }

    /// <summary>
    /// Mirror of the LowLevelErrorCode writer: reads one Int32 and maps 0 to 23 back to members.
    /// </summary>
    private static Garvevik.Types.LowLevelErrorCode Read(Garvevik.Types.LowLevelErrorCode value, ProtoReader reader)
    {
        Garvevik.Types.LowLevelErrorCode result = default;
        // For example, key 21 gives Timeout, while key 24 or -1 falls through every branch to the
        // exception.
        int key = reader.ReadInt32();
        if(key == 0)
        {
            result = Garvevik.Types.LowLevelErrorCode.Ok;
        }
        else if(key == 1)
        {
            result = Garvevik.Types.LowLevelErrorCode.Failed;
        }
        else if(key == 2)
        {
            result = Garvevik.Types.LowLevelErrorCode.NoData;
        }
        else if(key == 3)
        {
            result = Garvevik.Types.LowLevelErrorCode.PushbackBufferOverflowed;
        }
        else if(key == 4)
        {
            result = Garvevik.Types.LowLevelErrorCode.WrongInputTimingDetected;
        }
        else if(key == 5)
        {
            result = Garvevik.Types.LowLevelErrorCode.PacketDropAfterRestoringFailedDetected;
        }
        else if(key == 6)
        {
            result = Garvevik.Types.LowLevelErrorCode.AudioOutputBufferSizeExceeded;
        }
        else if(key == 7)
        {
            result = Garvevik.Types.LowLevelErrorCode.VideoOptimizationProfileFailed;
        }
        else if(key == 8)
        {
            result = Garvevik.Types.LowLevelErrorCode.ChecksumsDontMatch;
        }
        else if(key == 9)
        {
            result = Garvevik.Types.LowLevelErrorCode.InvalidVideoOutMode;
        }
        else if(key == 10)
        {
            result = Garvevik.Types.LowLevelErrorCode.TargetBufferTooSmallForCopying;
        }
        else if(key == 11)
        {
            result = Garvevik.Types.LowLevelErrorCode.UnknownFile;
        }
        else if(key == 12)
        {
            result = Garvevik.Types.LowLevelErrorCode.InvalidEdidBinTableFile;
        }
        else if(key == 13)
        {
            result = Garvevik.Types.LowLevelErrorCode.InvalidEdidListTableFile;
        }
        else if(key == 14)
        {
            result = Garvevik.Types.LowLevelErrorCode.InvalidAudioOptimizationProfileFile;
        }
        else if(key == 15)
        {
            result = Garvevik.Types.LowLevelErrorCode.InvalidVideoOutDeviceTableFile;
        }
        else if(key == 16)
        {
            result = Garvevik.Types.LowLevelErrorCode.InvalidVideoOutModeTableFile;
        }
        else if(key == 17)
        {
            result = Garvevik.Types.LowLevelErrorCode.InvalidScalingHistoryFile;
        }
        else if(key == 18)
        {
            result = Garvevik.Types.LowLevelErrorCode.StreamOpenFailed;
        }
        else if(key == 19)
        {
            result = Garvevik.Types.LowLevelErrorCode.UnknownCallbackId;
        }
        else if(key == 20)
        {
            result = Garvevik.Types.LowLevelErrorCode.BadState;
        }
        else if(key == 21)
        {
            result = Garvevik.Types.LowLevelErrorCode.Timeout;
        }
        else if(key == 22)
        {
            result = Garvevik.Types.LowLevelErrorCode.NotSupported;
        }
        else if(key == 23)
        {
            result = Garvevik.Types.LowLevelErrorCode.InvalidArgument;
        }
        else
        {
            // Unknown keys are rejected here, so the method returns only members whose keys lie
            // from 0 to 23.
            reader.ThrowEnumException(typeof(Garvevik.Types.LowLevelErrorCode), key);
        }
        return result;
    }

    /// <summary>
    /// Two-member table: Hdmi0 goes out as 0 and Hdmi1 as 1, each after a field 1 varint header.
    /// </summary>
    private static void Write(Garvevik.Types.HdmiSignalPath value, ProtoWriter writer)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        if(value == Garvevik.Types.HdmiSignalPath.Hdmi0)
        {
            ProtoWriter.WriteInt32(0, writer);
        }
        else if(value == Garvevik.Types.HdmiSignalPath.Hdmi1)
        {
            ProtoWriter.WriteInt32(1, writer);
        }
        else
        {
            // Any other HdmiSignalPath value, for example an integer cast to the enum, throws
            // here.
            ProtoWriter.ThrowEnumException(writer, value);
        }
    }

    /// <summary>
    /// Reads 0 as Hdmi0 and 1 as Hdmi1. Any other key throws, so the result is always one of these
    /// two members.
    /// </summary>
    private static Garvevik.Types.HdmiSignalPath Read(Garvevik.Types.HdmiSignalPath value, ProtoReader reader)
    {
        Garvevik.Types.HdmiSignalPath result = default;
        int key = reader.ReadInt32();
        if(key == 0)
        {
            result = Garvevik.Types.HdmiSignalPath.Hdmi0;
        }
        else if(key == 1)
        {
            result = Garvevik.Types.HdmiSignalPath.Hdmi1;
        }
        else
        {
            reader.ThrowEnumException(typeof(Garvevik.Types.HdmiSignalPath), key);
        }
        return result;
    }

    /// <summary>
    /// UseInputFrame is sent as 0 and UseExplicit as 1. The value is written even when it is 0, so
    /// the field is always present in the output.
    /// </summary>
    private static void Write(Garvevik.Types.FrameSizeOrigin value, ProtoWriter writer)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        if(value == Garvevik.Types.FrameSizeOrigin.UseInputFrame)
        {
            ProtoWriter.WriteInt32(0, writer);
        }
        else if(value == Garvevik.Types.FrameSizeOrigin.UseExplicit)
        {
            ProtoWriter.WriteInt32(1, writer);
        }
        else
        {
            ProtoWriter.ThrowEnumException(writer, value);
        }
    }

    /// <summary>
    /// Decodes 0 to UseInputFrame and 1 to UseExplicit. Key 2 or above, or any negative key,
    /// throws.
    /// </summary>
    private static Garvevik.Types.FrameSizeOrigin Read(Garvevik.Types.FrameSizeOrigin value, ProtoReader reader)
    {
        Garvevik.Types.FrameSizeOrigin result = default;
        int key = reader.ReadInt32();
        if(key == 0)
        {
            result = Garvevik.Types.FrameSizeOrigin.UseInputFrame;
        }
        else if(key == 1)
        {
            result = Garvevik.Types.FrameSizeOrigin.UseExplicit;
        }
        else
        {
            reader.ThrowEnumException(typeof(Garvevik.Types.FrameSizeOrigin), key);
        }
        return result;
    }

    /// <summary>
    /// BetterSpeed maps to 0 and BetterQuality to 1. As elsewhere, the header and value are emitted
    /// even for 0, so BetterSpeed appears on the wire explicitly.
    /// </summary>
    private static void Write(Garvevik.Types.EncodingPreset value, ProtoWriter writer)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        if(value == Garvevik.Types.EncodingPreset.BetterSpeed)
        {
            ProtoWriter.WriteInt32(0, writer);
        }
        else if(value == Garvevik.Types.EncodingPreset.BetterQuality)
        {
            ProtoWriter.WriteInt32(1, writer);
        }
        else
        {
            ProtoWriter.ThrowEnumException(writer, value);
        }
    }

    /// <summary>
    /// Reads one Int32. Key 1 gives BetterQuality, key 0 gives BetterSpeed through its own branch,
    /// and any other key throws.
    /// </summary>
    private static Garvevik.Types.EncodingPreset Read(Garvevik.Types.EncodingPreset value, ProtoReader reader)
    {
        Garvevik.Types.EncodingPreset result = default;
        int key = reader.ReadInt32();
        if(key == 0)
        {
            result = Garvevik.Types.EncodingPreset.BetterSpeed;
        }
        else if(key == 1)
        {
            result = Garvevik.Types.EncodingPreset.BetterQuality;
        }
        else
        {
            reader.ThrowEnumException(typeof(Garvevik.Types.EncodingPreset), key);
        }
        return result;
    }

    /// <summary>
    /// Running is written as 0 and Restore as 1; any other PartitionSelect value throws rather than
    /// being encoded.
    /// </summary>
    private static void Write(Garvevik.Types.PartitionSelect value, ProtoWriter writer)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        if(value == Garvevik.Types.PartitionSelect.Running)
        {
            ProtoWriter.WriteInt32(0, writer);
        }
        else if(value == Garvevik.Types.PartitionSelect.Restore)
        {
            ProtoWriter.WriteInt32(1, writer);
        }
        else
        {
            ProtoWriter.ThrowEnumException(writer, value);
        }
    }

    /// <summary>
    /// Decodes 0 to Running and 1 to Restore. Keys outside that pair reach the exception, so no
    /// third partition value can be produced.
    /// </summary>
    private static Garvevik.Types.PartitionSelect Read(Garvevik.Types.PartitionSelect value, ProtoReader reader)
    {
        Garvevik.Types.PartitionSelect result = default;
        int key = reader.ReadInt32();
        if(key == 0)
        {
            result = Garvevik.Types.PartitionSelect.Running;
        }
        else if(key == 1)
        {
            result = Garvevik.Types.PartitionSelect.Restore;
        }
        else
        {
            reader.ThrowEnumException(typeof(Garvevik.Types.PartitionSelect), key);
        }
        return result;
    }

    /// <summary>
    /// Three members numbered 0 to 2: Single, DualLink and Quad. The wire number is a position in
    /// this table, not a link count, so Quad is sent as 2.
    /// </summary>
    private static void Write(Garvevik.Types.NetworkLinkConfiguration value, ProtoWriter writer)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        if(value == Garvevik.Types.NetworkLinkConfiguration.Single)
        {
            ProtoWriter.WriteInt32(0, writer);
        }
        else if(value == Garvevik.Types.NetworkLinkConfiguration.DualLink)
        {
            ProtoWriter.WriteInt32(1, writer);
        }
        else if(value == Garvevik.Types.NetworkLinkConfiguration.Quad)
        {
            ProtoWriter.WriteInt32(2, writer);
        }
        else
        {
            // Any NetworkLinkConfiguration value not among the three above throws here.
            ProtoWriter.ThrowEnumException(writer, value);
        }
    }

    /// <summary>
    /// Key 2 gives Quad, while a key such as 4 matches nothing and throws.
    /// </summary>
    private static Garvevik.Types.NetworkLinkConfiguration Read(Garvevik.Types.NetworkLinkConfiguration value, ProtoReader reader)
    {
        Garvevik.Types.NetworkLinkConfiguration result = default;
        int key = reader.ReadInt32();
        if(key == 0)
        {
            result = Garvevik.Types.NetworkLinkConfiguration.Single;
        }
        else if(key == 1)
        {
            result = Garvevik.Types.NetworkLinkConfiguration.DualLink;
        }
        else if(key == 2)
        {
            result = Garvevik.Types.NetworkLinkConfiguration.Quad;
        }
        else
        {
            reader.ThrowEnumException(typeof(Garvevik.Types.NetworkLinkConfiguration), key);
        }
        return result;
    }

    /// <summary>
    /// Unknown is 0, Half is 1 and Full is 2. Unknown is an ordinary listed member, so it is
    /// written like the others.
    /// </summary>
    private static void Write(Garvevik.Types.NetworkDuplex value, ProtoWriter writer)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        if(value == Garvevik.Types.NetworkDuplex.Unknown)
        {
            ProtoWriter.WriteInt32(0, writer);
        }
        else if(value == Garvevik.Types.NetworkDuplex.Half)
        {
            ProtoWriter.WriteInt32(1, writer);
        }
        else if(value == Garvevik.Types.NetworkDuplex.Full)
        {
            ProtoWriter.WriteInt32(2, writer);
        }
        else
        {
            ProtoWriter.ThrowEnumException(writer, value);
        }
    }

    /// <summary>
    /// Key 0 decodes to the named Unknown member; only keys outside 0 to 2 reach the exception.
    /// </summary>
    private static Garvevik.Types.NetworkDuplex Read(Garvevik.Types.NetworkDuplex value, ProtoReader reader)
    {
        Garvevik.Types.NetworkDuplex result = default;
        int key = reader.ReadInt32();
        if(key == 0)
        {
            result = Garvevik.Types.NetworkDuplex.Unknown;
        }
        else if(key == 1)
        {
            result = Garvevik.Types.NetworkDuplex.Half;
        }
        else if(key == 2)
        {
            result = Garvevik.Types.NetworkDuplex.Full;
        }
        else
        {
            reader.ThrowEnumException(typeof(Garvevik.Types.NetworkDuplex), key);
        }
        return result;
    }

    /// <summary>
    /// Unlike the other tables, the wire number here is the rate itself: Baud9600 goes out as 9600
    /// and Baud000 as 0. The numbers are therefore sparse, and Read must list exactly the same set.
    /// </summary>
    private static void Write(Garvevik.Types.RS232BaudRate value, ProtoWriter writer)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        // Size on the wire grows with the rate. 0, 75 and 110 each take one varint byte, 300
        // through 9600 take two, and 19200 through 115200 take three, since 19200 already exceeds
        // 16383.
        if(value == Garvevik.Types.RS232BaudRate.Baud000)
        {
            ProtoWriter.WriteInt32(0, writer);
        }
        else if(value == Garvevik.Types.RS232BaudRate.Baud075)
        {
            ProtoWriter.WriteInt32(75, writer);
        }
        else if(value == Garvevik.Types.RS232BaudRate.Baud110)
        {
            ProtoWriter.WriteInt32(110, writer);
        }
        else if(value == Garvevik.Types.RS232BaudRate.Baud300)
        {
            ProtoWriter.WriteInt32(300, writer);
        }
        else if(value == Garvevik.Types.RS232BaudRate.Baud1200)
        {
            ProtoWriter.WriteInt32(1200, writer);
        }
        else if(value == Garvevik.Types.RS232BaudRate.Baud2400)
        {
            ProtoWriter.WriteInt32(2400, writer);
        }
        else if(value == Garvevik.Types.RS232BaudRate.Baud4800)
        {
            ProtoWriter.WriteInt32(4800, writer);
        }
        else if(value == Garvevik.Types.RS232BaudRate.Baud9600)
        {
            ProtoWriter.WriteInt32(9600, writer);
        }
        else if(value == Garvevik.Types.RS232BaudRate.Baud19200)
        {
            ProtoWriter.WriteInt32(19200, writer);
        }
        else if(value == Garvevik.Types.RS232BaudRate.Baud38400)
        {
            ProtoWriter.WriteInt32(38400, writer);
        }
        else if(value == Garvevik.Types.RS232BaudRate.Baud57600)
        {
            ProtoWriter.WriteInt32(57600, writer);
        }
        else if(value == Garvevik.Types.RS232BaudRate.Baud115200)
        {
            ProtoWriter.WriteInt32(115200, writer);
        }
        else
        {
            // Any value without a branch above throws rather than sending an unlisted rate; a
            // value meant to stand for 14400 is one example.
            ProtoWriter.ThrowEnumException(writer, value);
        }
    }

    /// <summary>
    /// Reads the baud number directly and matches it against the same twelve rates the writer
    /// lists. For example, key 9600 gives Baud9600.
    /// </summary>
    private static Garvevik.Types.RS232BaudRate Read(Garvevik.Types.RS232BaudRate value, ProtoReader reader)
    {
        Garvevik.Types.RS232BaudRate result = default;
        // Matching is exact, so a near miss such as 9601, or an unlisted rate such as 14400,
        // passes every branch and reaches the exception.
        int key = reader.ReadInt32();
        if(key == 0)
        {
            result = Garvevik.Types.RS232BaudRate.Baud000;
        }
        else if(key == 75)
        {
            result = Garvevik.Types.RS232BaudRate.Baud075;
        }
        else if(key == 110)
        {
            result = Garvevik.Types.RS232BaudRate.Baud110;
        }
        else if(key == 300)
        {
            result = Garvevik.Types.RS232BaudRate.Baud300;
        }
        else if(key == 1200)
        {
            result = Garvevik.Types.RS232BaudRate.Baud1200;
        }
        else if(key == 2400)
        {
            result = Garvevik.Types.RS232BaudRate.Baud2400;
        }
        else if(key == 4800)
        {
            result = Garvevik.Types.RS232BaudRate.Baud4800;
        }
        else if(key == 9600)
        {
            result = Garvevik.Types.RS232BaudRate.Baud9600;
        }
        else if(key == 19200)
        {
            result = Garvevik.Types.RS232BaudRate.Baud19200;
        }
        else if(key == 38400)
        {
            result = Garvevik.Types.RS232BaudRate.Baud38400;
        }
        else if(key == 57600)
        {
            result = Garvevik.Types.RS232BaudRate.Baud57600;
        }
        else if(key == 115200)
        {
            result = Garvevik.Types.RS232BaudRate.Baud115200;
        }
        else
        {
            // Rejects any number not in the list, so a successful call returns one of the twelve
            // rates named above.
            reader.ThrowEnumException(typeof(Garvevik.Types.RS232BaudRate), key);
        }
        return result;
    }
}
