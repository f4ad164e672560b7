/*
 * Serializes and deserializes decode-stream state, decoding statistics and a two-level result
 * hierarchy to and from protobuf wire format, through static Write and Read overloads on a
 * TypeModel partial class. Each Write emits only the fields whose values differ from their zero or
 * null default, so a field missing from the wire stands for its default. Each Read here walks
 * field headers until the current message ends, creates its target on the first field if none was
 * passed, and leaves a member untouched when its field is absent. DecodeStreamState nests a Result
 * as field 2, Result nests its DeviceResult subtype as field 1, and DeviceResult nests
 * LowLevelResult as field 1, so a derived object is written with its most-derived part wrapped
 * inside each base message and the base fields following. Enum members map to fixed wire integers
 * in both directions, and any value outside the listed cases raises an enum exception instead of
 * being written or assigned.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;
using Garvevik.Types;

// ReSharper disable CoVariantArrayConversion
// ReSharper disable InconsistentNaming
// ReSharper disable RedundantNameQualifier
// ReSharper disable SuggestUseVarKeywordEvident
public sealed partial class GarvevikServiceModelSerializer : TypeModel
{
    #region Garvevik.Types.DecodeStreamState
    /// <summary>
    /// Writes a DecodeStreamState as two optional fields: the decoder state as a varint in field 1
    /// and the Result as a length-delimited sub-message in field 2. A state of Idle and a null
    /// Result both produce no bytes, so an instance holding only defaults serializes to an empty
    /// message.
    /// </summary>
    private static void Write(global::Garvevik.Types.DecodeStreamState value, global::ProtoBuf.ProtoWriter writer)
    {
        // Only the exact type is accepted; a derived instance is rejected through
        // ThrowUnexpectedSubtype because this writer has no field layout for subtype members.
        if (value.GetType() != typeof(global::Garvevik.Types.DecodeStreamState))
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.Types.DecodeStreamState), value.GetType());
        global::Garvevik.Types.DecoderState state = value.State;
        // Idle is the default and is skipped; a reader that receives no field 1 keeps whatever
        // State its target already holds, which is Idle for a freshly created instance.
        if (state != global::Garvevik.Types.DecoderState.Idle)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
            // Each named member maps to a fixed wire integer, for example Open to 1 and Closed to
            // 2; values 3 to 5 have no named member here and are written by number, so they
            // round-trip unchanged.
            switch (state)
            {
                case global::Garvevik.Types.DecoderState.Idle:
                    global::ProtoBuf.ProtoWriter.WriteInt32(0, writer);
                    break;
                case global::Garvevik.Types.DecoderState.Open:
                    global::ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                    break;
                case global::Garvevik.Types.DecoderState.Closed:
                    global::ProtoBuf.ProtoWriter.WriteInt32(2, writer);
                    break;
                case (global::Garvevik.Types.DecoderState)3:
                    global::ProtoBuf.ProtoWriter.WriteInt32(3, writer);
                    break;
                case (global::Garvevik.Types.DecoderState)4:
                    global::ProtoBuf.ProtoWriter.WriteInt32(4, writer);
                    break;
                case (global::Garvevik.Types.DecoderState)5:
                    global::ProtoBuf.ProtoWriter.WriteInt32(5, writer);
                    break;
                // Any other numeric value, such as (DecoderState)9, throws, so the stream never
                // carries an unmapped state number.
                default:
                    global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, state);
                    break;
            }
        }
        global::Garvevik.Types.Result result = value.Result;
        if (result == null)
            return;
        // The Result goes into a length-prefixed region that StartSubItem opens and EndSubItem
        // closes; each token must be ended by its own EndSubItem, in nesting order, for the length
        // prefix to be completed.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
        SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(result, writer);
        // Calls the Result writer, which first nests a DeviceResult part when the runtime type is
        // one, then writes Result's own fields.
        Write(result, writer);
        global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
    }

    /// <summary>
    /// Reads a DecodeStreamState, merging into value when one is passed and otherwise creating one
    /// on the first field seen. The loop ends when ReadFieldHeader returns zero at the end of the
    /// current message or sub-item. Absent fields keep their existing values, so passing an
    /// instance whose State is Open and reading an empty message returns that same instance, still
    /// Open.
    /// </summary>
    private static global::Garvevik.Types.DecodeStreamState Read(global::Garvevik.Types.DecodeStreamState value, global::ProtoBuf.ProtoReader reader)
    {
        int field;
        // Scratch for the decoded enum; the switch overwrites it on every field 1 before it is
        // assigned, so its initial value never reaches the object.
        global::Garvevik.Types.DecoderState state = default(global::Garvevik.Types.DecoderState);

        while ((field = reader.ReadFieldHeader()) > 0)
        {
            // Dispatch is by nested field-number tests: 1 is the state, 2 the Result, and any
            // other number is skipped.
            if (field != 1)
            {
                if (field != 2)
                {
                    // Unknown fields still force creation of the instance, so input containing
                    // only unrecognized fields yields a new default DecodeStreamState and not
                    // null.
                    if (value == null)
                    {
                        global::Garvevik.Types.DecodeStreamState created = new global::Garvevik.Types.DecodeStreamState();
                        // NoteObject registers the new instance with the reader before any of its
                        // members are read; every branch that creates the instance repeats this
                        // step.
                        global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    // SkipField consumes the unknown field's payload according to its wire type,
                    // keeping the reader aligned on the next header.
                    reader.SkipField();
                }
                else
                {
                    if (value == null)
                    {
                        global::Garvevik.Types.DecodeStreamState created = new global::Garvevik.Types.DecodeStreamState();
                        global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    // The existing Result, possibly null, is passed down so nested fields merge
                    // into it rather than starting from a fresh object.
                    global::Garvevik.Types.Result current = value.Result;
                    SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    // Reads the Result within the sub-item bounds through the Result reader
                    // overload; a null return leaves the current Result in place.
                    global::Garvevik.Types.Result result = Read(current, reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    if (result != null)
                        value.Result = result;
                }
            }
            else
            {
                if (value == null)
                {
                    global::Garvevik.Types.DecodeStreamState created = new global::Garvevik.Types.DecodeStreamState();
                    global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                // The wire integer is mapped back to the enum: 2 becomes Closed and 3 to 5 become
                // the unnamed numeric values, while any other number, for example 6, throws
                // through ThrowEnumException before State is assigned.
                int raw = reader.ReadInt32();
                switch (raw)
                {
                    case 0:
                        state = global::Garvevik.Types.DecoderState.Idle;
                        break;
                    case 1:
                        state = global::Garvevik.Types.DecoderState.Open;
                        break;
                    case 2:
                        state = global::Garvevik.Types.DecoderState.Closed;
                        break;
                    case 3:
                        state = (global::Garvevik.Types.DecoderState)3;
                        break;
                    case 4:
                        state = (global::Garvevik.Types.DecoderState)4;
                        break;
                    case 5:
                        state = (global::Garvevik.Types.DecoderState)5;
                        break;
                    default:
                        reader.ThrowEnumException(typeof(global::Garvevik.Types.DecoderState), raw);
                        break;
                }

                // Assigned once per occurrence of field 1, so when the field appears twice the
                // later value wins.
                value.State = state;
            }
        }
        // An empty message or a zero-length sub-item still returns a new instance, never null.
        if (value == null)
        {
            global::Garvevik.Types.DecodeStreamState created = new global::Garvevik.Types.DecodeStreamState();
            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
            value = created;
        }
        return value;
    }
    #endregion

    #region Garvevik.Types.DecodingStreamStatistics
    /// <summary>
    /// Writes decoding statistics as up to nine optional fields: two enums as varints in fields 1
    /// and 2, and seven 64-bit counters in fields 3 to 9. Each member equal to its default, Idle,
    /// None or 0, is omitted.
    /// </summary>
    private static void Write(global::Garvevik.Types.DecodingStreamStatistics value, global::ProtoBuf.ProtoWriter writer)
    {
        // Same exact-type rule as for DecodeStreamState; a derived statistics instance is
        // rejected.
        if (value.GetType() != typeof(global::Garvevik.Types.DecodingStreamStatistics))
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.Types.DecodingStreamStatistics), value.GetType());
        global::Garvevik.Types.DecoderState currentState = value.CurrentState;
        if (currentState != global::Garvevik.Types.DecoderState.Idle)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
            // Uses the same DecoderState table as DecodeStreamState, so both messages agree on the
            // numbers 0 to 5 for field 1.
            switch (currentState)
            {
                case global::Garvevik.Types.DecoderState.Idle:
                    global::ProtoBuf.ProtoWriter.WriteInt32(0, writer);
                    break;
                case global::Garvevik.Types.DecoderState.Open:
                    global::ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                    break;
                case global::Garvevik.Types.DecoderState.Closed:
                    global::ProtoBuf.ProtoWriter.WriteInt32(2, writer);
                    break;
                case (global::Garvevik.Types.DecoderState)3:
                    global::ProtoBuf.ProtoWriter.WriteInt32(3, writer);
                    break;
                case (global::Garvevik.Types.DecoderState)4:
                    global::ProtoBuf.ProtoWriter.WriteInt32(4, writer);
                    break;
                case (global::Garvevik.Types.DecoderState)5:
                    global::ProtoBuf.ProtoWriter.WriteInt32(5, writer);
                    break;
                default:
                    global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, currentState);
                    break;
            }
        }
        global::Garvevik.Types.DecodeStreamId streamId = value.StreamId;
        // None is the default stream identifier and is not written.
        if (streamId != global::Garvevik.Types.DecodeStreamId.None)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
            // Stream identifiers map to consecutive wire numbers 1 to 8, from AudioBalance to
            // ScalingHistoryLog; an unlisted value throws.
            switch (streamId)
            {
                case global::Garvevik.Types.DecodeStreamId.None:
                    global::ProtoBuf.ProtoWriter.WriteInt32(0, writer);
                    break;
                case global::Garvevik.Types.DecodeStreamId.AudioBalance:
                    global::ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                    break;
                case global::Garvevik.Types.DecodeStreamId.AudioErrorConcealment:
                    global::ProtoBuf.ProtoWriter.WriteInt32(2, writer);
                    break;
                case global::Garvevik.Types.DecodeStreamId.AudioRecovery:
                    global::ProtoBuf.ProtoWriter.WriteInt32(3, writer);
                    break;
                case global::Garvevik.Types.DecodeStreamId.BufferUsageMeasuring:
                    global::ProtoBuf.ProtoWriter.WriteInt32(4, writer);
                    break;
                case global::Garvevik.Types.DecodeStreamId.LoadingMeasuring:
                    global::ProtoBuf.ProtoWriter.WriteInt32(5, writer);
                    break;
                case global::Garvevik.Types.DecodeStreamId.StatusChanges:
                    global::ProtoBuf.ProtoWriter.WriteInt32(6, writer);
                    break;
                case global::Garvevik.Types.DecodeStreamId.ScalingHistoryEdit:
                    global::ProtoBuf.ProtoWriter.WriteInt32(7, writer);
                    break;
                case global::Garvevik.Types.DecodeStreamId.ScalingHistoryLog:
                    global::ProtoBuf.ProtoWriter.WriteInt32(8, writer);
                    break;
                default:
                    global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, streamId);
                    break;
            }
        }
        // Counters are written as plain varints through WriteInt64, not zigzag, so a small
        // positive such as 300 takes two bytes while a negative such as -1 takes ten.
        long elapsedTime = value.ElapsedTime;
        if (elapsedTime != 0L)
        {
            // Field numbers 3 to 9 follow the member order below, and the reader assigns the same
            // numbers to the same members, so renumbering one side alone would swap values between
            // counters.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt64(elapsedTime, writer);
        }
        long totalBitCount = value.TotalBitCount;
        if (totalBitCount != 0L)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt64(totalBitCount, writer);
        }
        long totalFrameCount = value.TotalFrameCount;
        if (totalFrameCount != 0L)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt64(totalFrameCount, writer);
        }
        long totalPacketCount = value.TotalPacketCount;
        if (totalPacketCount != 0L)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt64(totalPacketCount, writer);
        }
        long droppedPacketCount = value.DroppedPacketCount;
        if (droppedPacketCount != 0L)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt64(droppedPacketCount, writer);
        }
        long incompleteFrameCount = value.IncompleteFrameCount;
        if (incompleteFrameCount != 0L)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt64(incompleteFrameCount, writer);
        }
        long lateFrameCount = value.LateFrameCount;
        if (lateFrameCount != 0L)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt64(lateFrameCount, writer);
        }
    }

    /// <summary>
    /// Reads statistics by testing the field number against 1 to 9 in turn; each recognized field
    /// overwrites one member and every other number is skipped. As with the other readers, the
    /// target is created on the first field if none was passed, members whose fields are absent
    /// keep their prior values, and the method never returns null.
    /// </summary>
    private static global::Garvevik.Types.DecodingStreamStatistics Read(global::Garvevik.Types.DecodingStreamStatistics value, global::ProtoBuf.ProtoReader reader)
    {
        int field;
        // Scratch locals for the two enums; each is set by its switch before being assigned, so
        // these defaults never reach the object.
        global::Garvevik.Types.DecoderState currentState = default(global::Garvevik.Types.DecoderState);
        global::Garvevik.Types.DecodeStreamId streamId = default(global::Garvevik.Types.DecodeStreamId);

        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (field != 1)
            {
                if (field != 2)
                {
                    if (field != 3)
                    {
                        if (field != 4)
                        {
                            if (field != 5)
                            {
                                if (field != 6)
                                {
                                    if (field != 7)
                                    {
                                        if (field != 8)
                                        {
                                            if (field != 9)
                                            {
                                                // An unknown field number still creates the instance
                                                // before the field is skipped.
                                                if (value == null)
                                                {
                                                    global::Garvevik.Types.DecodingStreamStatistics created = new global::Garvevik.Types.DecodingStreamStatistics();
                                                    global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                                                    value = created;
                                                }
                                                reader.SkipField();
                                            }
                                            else
                                            {
                                                if (value == null)
                                                {
                                                    global::Garvevik.Types.DecodingStreamStatistics created = new global::Garvevik.Types.DecodingStreamStatistics();
                                                    global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                                                    value = created;
                                                }
                                                // ReadInt64 decodes the varint into a long that is
                                                // stored as read; a later occurrence of the same
                                                // field replaces an earlier one.
                                                long lateFrameCount = reader.ReadInt64();
                                                value.LateFrameCount = lateFrameCount;
                                            }
                                        }
                                        else
                                        {
                                            if (value == null)
                                            {
                                                global::Garvevik.Types.DecodingStreamStatistics created = new global::Garvevik.Types.DecodingStreamStatistics();
                                                global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                                                value = created;
                                            }
                                            long incompleteFrameCount = reader.ReadInt64();
                                            value.IncompleteFrameCount = incompleteFrameCount;
                                        }
                                    }
                                    else
                                    {
                                        if (value == null)
                                        {
                                            global::Garvevik.Types.DecodingStreamStatistics created = new global::Garvevik.Types.DecodingStreamStatistics();
                                            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                                            value = created;
                                        }
                                        long droppedPacketCount = reader.ReadInt64();
                                        value.DroppedPacketCount = droppedPacketCount;
                                    }
                                }
                                else
                                {
                                    if (value == null)
                                    {
                                        global::Garvevik.Types.DecodingStreamStatistics created = new global::Garvevik.Types.DecodingStreamStatistics();
                                        global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                                        value = created;
                                    }
                                    long totalPacketCount = reader.ReadInt64();
                                    value.TotalPacketCount = totalPacketCount;
                                }
                            }
                            else
                            {
                                if (value == null)
                                {
                                    global::Garvevik.Types.DecodingStreamStatistics created = new global::Garvevik.Types.DecodingStreamStatistics();
                                    global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                                    value = created;
                                }
                                long totalFrameCount = reader.ReadInt64();
                                value.TotalFrameCount = totalFrameCount;
                            }
                        }
                        else
                        {
                            if (value == null)
                            {
                                global::Garvevik.Types.DecodingStreamStatistics created = new global::Garvevik.Types.DecodingStreamStatistics();
                                global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                                value = created;
                            }
                            long totalBitCount = reader.ReadInt64();
                            value.TotalBitCount = totalBitCount;
                        }
                    }
                    else
                    {
                        if (value == null)
                        {
                            global::Garvevik.Types.DecodingStreamStatistics created = new global::Garvevik.Types.DecodingStreamStatistics();
                            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                            value = created;
                        }
                        long elapsedTime = reader.ReadInt64();
                        value.ElapsedTime = elapsedTime;
                    }
                }
                else
                {
                    if (value == null)
                    {
                        global::Garvevik.Types.DecodingStreamStatistics created = new global::Garvevik.Types.DecodingStreamStatistics();
                        global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    // Wire numbers 0 to 8 map back to the stream identifiers in the same order the
                    // writer uses, for instance 5 to LoadingMeasuring; a 0 on the wire, which the
                    // writer here never emits, sets None explicitly.
                    int raw = reader.ReadInt32();
                    switch (raw)
                    {
                        case 0:
                            streamId = global::Garvevik.Types.DecodeStreamId.None;
                            break;
                        case 1:
                            streamId = global::Garvevik.Types.DecodeStreamId.AudioBalance;
                            break;
                        case 2:
                            streamId = global::Garvevik.Types.DecodeStreamId.AudioErrorConcealment;
                            break;
                        case 3:
                            streamId = global::Garvevik.Types.DecodeStreamId.AudioRecovery;
                            break;
                        case 4:
                            streamId = global::Garvevik.Types.DecodeStreamId.BufferUsageMeasuring;
                            break;
                        case 5:
                            streamId = global::Garvevik.Types.DecodeStreamId.LoadingMeasuring;
                            break;
                        case 6:
                            streamId = global::Garvevik.Types.DecodeStreamId.StatusChanges;
                            break;
                        case 7:
                            streamId = global::Garvevik.Types.DecodeStreamId.ScalingHistoryEdit;
                            break;
                        case 8:
                            streamId = global::Garvevik.Types.DecodeStreamId.ScalingHistoryLog;
                            break;
                        default:
                            // Numbers outside 0 to 8 throw, and StreamId keeps its previous value
                            // because the assignment below is not reached.
                            reader.ThrowEnumException(typeof(global::Garvevik.Types.DecodeStreamId), raw);
                            break;
                    }

                    value.StreamId = streamId;
                }
            }
            else
            {
                if (value == null)
                {
                    global::Garvevik.Types.DecodingStreamStatistics created = new global::Garvevik.Types.DecodingStreamStatistics();
                    global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                // Same DecoderState table as field 1 of DecodeStreamState.
                int raw = reader.ReadInt32();
                switch (raw)
                {
                    case 0:
                        currentState = global::Garvevik.Types.DecoderState.Idle;
                        break;
                    case 1:
                        currentState = global::Garvevik.Types.DecoderState.Open;
                        break;
                    case 2:
                        currentState = global::Garvevik.Types.DecoderState.Closed;
                        break;
                    case 3:
                        currentState = (global::Garvevik.Types.DecoderState)3;
                        break;
                    case 4:
                        currentState = (global::Garvevik.Types.DecoderState)4;
                        break;
                    case 5:
                        currentState = (global::Garvevik.Types.DecoderState)5;
                        break;
                    default:
                        reader.ThrowEnumException(typeof(global::Garvevik.Types.DecoderState), raw);
                        break;
                }

                value.CurrentState = currentState;
            }
        }
        // Input without any field still yields a new instance, never null.
        if (value == null)
        {
            global::Garvevik.Types.DecodingStreamStatistics created = new global::Garvevik.Types.DecodingStreamStatistics();
            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
            value = created;
        }
        return value;
    }
    #endregion

    #region Garvevik.Types.DeviceResult
    /// <summary>
    /// Writes only a DeviceResult's own part: when the instance is a LowLevelResult, that subtype's
    /// data goes first as sub-message field 1, then SerialNumber as field 2. Result's base fields
    /// are not written here; the Result writer emits them after this method returns, inside its own
    /// field 1.
    /// </summary>
    private static void Write(global::Garvevik.Types.DeviceResult value, global::ProtoBuf.ProtoWriter writer)
    {
        switch (value)
        {
            // The type pattern picks the subtype branch before the exact-type check, so a
            // LowLevelResult is written while any other derived type reaches the default arm and
            // throws.
            case global::Garvevik.Types.LowLevelResult _:
                global::Garvevik.Types.LowLevelResult lowLevelResult = (global::Garvevik.Types.LowLevelResult)value;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                // The sub-item is opened with a null instance argument, unlike the Result field of
                // DecodeStreamState, which passes the object being written.
                SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                // Calls the LowLevelResult writer overload for the subtype's own fields.
                Write(lowLevelResult, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                break;
            default:
                // A plain DeviceResult passes this check with no subtype field written.
                if (value.GetType() != typeof(global::Garvevik.Types.DeviceResult))
                {
                    global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.Types.DeviceResult), value.GetType());
                    break;
                }
                break;
        }

        // SerialNumber is optional: null writes nothing, while an empty string is still written as
        // a zero-length field 2.
        string serialNumber = value.SerialNumber;
        if (serialNumber == null)
            return;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
        global::ProtoBuf.ProtoWriter.WriteString(serialNumber, writer);
    }

    /// <summary>
    /// Reads a DeviceResult's part of the message, where field 1 carries a LowLevelResult
    /// sub-message and field 2 the serial number. Field 1 can arrive after field 2 has already
    /// created a plain DeviceResult, so the method may swap value for a LowLevelResult partway
    /// through the read.
    /// </summary>
    private static global::Garvevik.Types.DeviceResult Read(global::Garvevik.Types.DeviceResult value, global::ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (field != 1)
            {
                if (field != 2)
                {
                    // An unknown field still creates a plain DeviceResult before it is skipped.
                    if (value == null)
                    {
                        global::Garvevik.Types.DeviceResult created = new global::Garvevik.Types.DeviceResult();
                        global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    reader.SkipField();
                }
                else
                {
                    if (value == null)
                    {
                        global::Garvevik.Types.DeviceResult created = new global::Garvevik.Types.DeviceResult();
                        global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    // A null from ReadString leaves SerialNumber unchanged; otherwise the latest
                    // occurrence of field 2 wins.
                    string serialNumber = reader.ReadString();
                    if (serialNumber != null)
                        value.SerialNumber = serialNumber;
                }
            }
            else
            {
                // When an instance exists but is not yet a LowLevelResult, a new LowLevelResult is
                // created, registered and given the existing object's data through
                // ProtoReader.Merge, so members already read, such as a SerialNumber from an
                // earlier field 2, carry over to the replacement.
                if (value != null && !(value is global::Garvevik.Types.LowLevelResult))
                {
                    global::Garvevik.Types.LowLevelResult replacement = new global::Garvevik.Types.LowLevelResult();
                    global::ProtoBuf.ProtoReader.NoteObject(replacement, reader);
                    value = (global::Garvevik.Types.DeviceResult)global::ProtoBuf.ProtoReader.Merge(reader, value, replacement);
                }

                // If value is still null here, the cast yields null and the LowLevelResult reader
                // receives null; if value is already a LowLevelResult, it is passed on so the
                // nested fields extend it.
                global::Garvevik.Types.LowLevelResult current = (global::Garvevik.Types.LowLevelResult)value;
                SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                // Unlike the Result field of DecodeStreamState, the returned object replaces value
                // unconditionally, so from here on the result is the object the LowLevelResult
                // reader returned.
                global::Garvevik.Types.LowLevelResult lowLevelResult = Read(current, reader);
                global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                value = lowLevelResult;
            }
        }
        // Input without any field still yields a new plain DeviceResult, never null.
        if (value == null)
        {
            global::Garvevik.Types.DeviceResult created = new global::Garvevik.Types.DeviceResult();
            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
            value = created;
        }
        return value;
    }
    #endregion

    #region Garvevik.Types.Result

    /// <summary>
    /// Writes a Result: first its DeviceResult part, if any, as sub-message field 1, then Value,
    /// Source, InnerResult and Details as fields 2 to 5, each omitted at its default. A
    /// LowLevelResult is thus written as field 1 of Result holding field 1 of DeviceResult holding
    /// the LowLevelResult data, followed by SerialNumber inside and the Result fields outside.
    /// </summary>
    private static void Write(global::Garvevik.Types.Result value, global::ProtoBuf.ProtoWriter writer)
    {
        // One token variable serves both sub-items; each is started and ended before the next
        // begins, so reusing it never interleaves them.
        SubItemToken token;
        switch (value)
        {
            // Any DeviceResult, including a LowLevelResult, takes this branch; only exact Result
            // instances pass the default arm, and other subtypes throw.
            case global::Garvevik.Types.DeviceResult _:
                global::Garvevik.Types.DeviceResult deviceResult = (global::Garvevik.Types.DeviceResult)value;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                token = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(deviceResult, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                break;
            default:
                if (value.GetType() != typeof(global::Garvevik.Types.Result))
                {
                    global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.Types.Result), value.GetType());
                    break;
                }
                break;
        }

        global::Garvevik.Types.ResultValue resultValue = value.Value;
        // Unknown is the default result value and is omitted.
        if (resultValue != global::Garvevik.Types.ResultValue.Unknown)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
            // ResultValue members map to consecutive wire numbers 0 to 17, from Unknown to
            // InvalidCredentials.
            switch (resultValue)
            {
                case global::Garvevik.Types.ResultValue.Unknown:
                    global::ProtoBuf.ProtoWriter.WriteInt32(0, writer);
                    break;
                case global::Garvevik.Types.ResultValue.Success:
                    global::ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                    break;
                case global::Garvevik.Types.ResultValue.Fail:
                    global::ProtoBuf.ProtoWriter.WriteInt32(2, writer);
                    break;
                case global::Garvevik.Types.ResultValue.InvalidArgument:
                    global::ProtoBuf.ProtoWriter.WriteInt32(3, writer);
                    break;
                case global::Garvevik.Types.ResultValue.InvalidState:
                    global::ProtoBuf.ProtoWriter.WriteInt32(4, writer);
                    break;
                case global::Garvevik.Types.ResultValue.ServiceMalfunction:
                    global::ProtoBuf.ProtoWriter.WriteInt32(5, writer);
                    break;
                case global::Garvevik.Types.ResultValue.NotImplemented:
                    global::ProtoBuf.ProtoWriter.WriteInt32(6, writer);
                    break;
                case global::Garvevik.Types.ResultValue.NotFound:
                    global::ProtoBuf.ProtoWriter.WriteInt32(7, writer);
                    break;
                case global::Garvevik.Types.ResultValue.Busy:
                    global::ProtoBuf.ProtoWriter.WriteInt32(8, writer);
                    break;
                case global::Garvevik.Types.ResultValue.NoFrame:
                    global::ProtoBuf.ProtoWriter.WriteInt32(9, writer);
                    break;
                case global::Garvevik.Types.ResultValue.NotReady:
                    global::ProtoBuf.ProtoWriter.WriteInt32(10, writer);
                    break;
                case global::Garvevik.Types.ResultValue.RequestTimeout:
                    global::ProtoBuf.ProtoWriter.WriteInt32(11, writer);
                    break;
                case global::Garvevik.Types.ResultValue.Pending:
                    global::ProtoBuf.ProtoWriter.WriteInt32(12, writer);
                    break;
                case global::Garvevik.Types.ResultValue.OutOfRange:
                    global::ProtoBuf.ProtoWriter.WriteInt32(13, writer);
                    break;
                case global::Garvevik.Types.ResultValue.NotInitialized:
                    global::ProtoBuf.ProtoWriter.WriteInt32(14, writer);
                    break;
                case global::Garvevik.Types.ResultValue.Cancelled:
                    global::ProtoBuf.ProtoWriter.WriteInt32(15, writer);
                    break;
                case global::Garvevik.Types.ResultValue.NotConnected:
                    global::ProtoBuf.ProtoWriter.WriteInt32(16, writer);
                    break;
                case global::Garvevik.Types.ResultValue.InvalidCredentials:
                    global::ProtoBuf.ProtoWriter.WriteInt32(17, writer);
                    break;
                default:
                    global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, resultValue);
                    break;
            }
        }
        global::Garvevik.Types.ResultSource source = value.Source;
        // The default for Source is the member named Success, skipped like other defaults; a
        // Result with Value Fail and Source Success therefore writes field 2 but no field 3.
        if (source != global::Garvevik.Types.ResultSource.Success)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
            // Source numbers are grouped, not consecutive: 0 to 8, 100 to 114, 200 to 203, 300 to
            // 312 and 400. A reader has to use this same table, since the wire number is fixed
            // here, for example 200 for AVPathUnlicensed and 300 for AVOpBadParameters.
            switch (source)
            {
                case global::Garvevik.Types.ResultSource.Success:
                    global::ProtoBuf.ProtoWriter.WriteInt32(0, writer);
                    break;
                case global::Garvevik.Types.ResultSource.NotAuthenticated:
                    global::ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                    break;
                case global::Garvevik.Types.ResultSource.NotAuthorized:
                    global::ProtoBuf.ProtoWriter.WriteInt32(2, writer);
                    break;
                case global::Garvevik.Types.ResultSource.NotAvailable:
                    global::ProtoBuf.ProtoWriter.WriteInt32(3, writer);
                    break;
                case global::Garvevik.Types.ResultSource.FailureBadRequest:
                    global::ProtoBuf.ProtoWriter.WriteInt32(4, writer);
                    break;
                case global::Garvevik.Types.ResultSource.FailureParamsError:
                    global::ProtoBuf.ProtoWriter.WriteInt32(5, writer);
                    break;
                case global::Garvevik.Types.ResultSource.FailureBadCodec:
                    global::ProtoBuf.ProtoWriter.WriteInt32(6, writer);
                    break;
                case global::Garvevik.Types.ResultSource.FailureBadResource:
                    global::ProtoBuf.ProtoWriter.WriteInt32(7, writer);
                    break;
                case global::Garvevik.Types.ResultSource.FailureInternalError:
                    global::ProtoBuf.ProtoWriter.WriteInt32(8, writer);
                    break;
                case global::Garvevik.Types.ResultSource.LowLevelCreateError:
                    global::ProtoBuf.ProtoWriter.WriteInt32(100, writer);
                    break;
                case global::Garvevik.Types.ResultSource.LowLevelInitializeError:
                    global::ProtoBuf.ProtoWriter.WriteInt32(101, writer);
                    break;
                case global::Garvevik.Types.ResultSource.LowLevelSendError:
                    global::ProtoBuf.ProtoWriter.WriteInt32(102, writer);
                    break;
                case global::Garvevik.Types.ResultSource.LowLevelReceiveError:
                    global::ProtoBuf.ProtoWriter.WriteInt32(103, writer);
                    break;
                case global::Garvevik.Types.ResultSource.LowLevelRequestError:
                    global::ProtoBuf.ProtoWriter.WriteInt32(104, writer);
                    break;
                case global::Garvevik.Types.ResultSource.LowLevelStatusError:
                    global::ProtoBuf.ProtoWriter.WriteInt32(105, writer);
                    break;
                case global::Garvevik.Types.ResultSource.LowLevelDataLengthError:
                    global::ProtoBuf.ProtoWriter.WriteInt32(106, writer);
                    break;
                case global::Garvevik.Types.ResultSource.LowLevelSessionLimitReachedError:
                    global::ProtoBuf.ProtoWriter.WriteInt32(107, writer);
                    break;
                case global::Garvevik.Types.ResultSource.LowLevelDiscardFrame:
                    global::ProtoBuf.ProtoWriter.WriteInt32(108, writer);
                    break;
                case global::Garvevik.Types.ResultSource.LowLevelRegisterMemoryError:
                    global::ProtoBuf.ProtoWriter.WriteInt32(109, writer);
                    break;
                case global::Garvevik.Types.ResultSource.LowLevelVideoStandardNotSupported:
                    global::ProtoBuf.ProtoWriter.WriteInt32(110, writer);
                    break;
                case global::Garvevik.Types.ResultSource.LowLevelFrameSizeNotSupported:
                    global::ProtoBuf.ProtoWriter.WriteInt32(111, writer);
                    break;
                case global::Garvevik.Types.ResultSource.LowLevelCoreNotSupported:
                    global::ProtoBuf.ProtoWriter.WriteInt32(112, writer);
                    break;
                case global::Garvevik.Types.ResultSource.LowLevelCorePackagingError:
                    global::ProtoBuf.ProtoWriter.WriteInt32(113, writer);
                    break;
                case global::Garvevik.Types.ResultSource.LowLevelCoreTaggingError:
                    global::ProtoBuf.ProtoWriter.WriteInt32(114, writer);
                    break;
                case global::Garvevik.Types.ResultSource.AVPathUnlicensed:
                    global::ProtoBuf.ProtoWriter.WriteInt32(200, writer);
                    break;
                case global::Garvevik.Types.ResultSource.AVPathInUse:
                    global::ProtoBuf.ProtoWriter.WriteInt32(201, writer);
                    break;
                case global::Garvevik.Types.ResultSource.AVPathBadPath:
                    global::ProtoBuf.ProtoWriter.WriteInt32(202, writer);
                    break;
                case global::Garvevik.Types.ResultSource.AVPathBadIndex:
                    global::ProtoBuf.ProtoWriter.WriteInt32(203, writer);
                    break;
                case global::Garvevik.Types.ResultSource.AVOpBadParameters:
                    global::ProtoBuf.ProtoWriter.WriteInt32(300, writer);
                    break;
                case global::Garvevik.Types.ResultSource.AVOpProcessingError:
                    global::ProtoBuf.ProtoWriter.WriteInt32(301, writer);
                    break;
                case global::Garvevik.Types.ResultSource.AVOpCreateError:
                    global::ProtoBuf.ProtoWriter.WriteInt32(302, writer);
                    break;
                case global::Garvevik.Types.ResultSource.AVOpStartError:
                    global::ProtoBuf.ProtoWriter.WriteInt32(303, writer);
                    break;
                case global::Garvevik.Types.ResultSource.AVOpStopError:
                    global::ProtoBuf.ProtoWriter.WriteInt32(304, writer);
                    break;
                case global::Garvevik.Types.ResultSource.AVOpModifyError:
                    global::ProtoBuf.ProtoWriter.WriteInt32(305, writer);
                    break;
                case global::Garvevik.Types.ResultSource.AVOpStateError:
                    global::ProtoBuf.ProtoWriter.WriteInt32(306, writer);
                    break;
                case global::Garvevik.Types.ResultSource.AVOpFileNotOpenError:
                    global::ProtoBuf.ProtoWriter.WriteInt32(307, writer);
                    break;
                case global::Garvevik.Types.ResultSource.AVOpTooManyFilesOpenError:
                    global::ProtoBuf.ProtoWriter.WriteInt32(308, writer);
                    break;
                case global::Garvevik.Types.ResultSource.AVOpBadAVMapError:
                    global::ProtoBuf.ProtoWriter.WriteInt32(309, writer);
                    break;
                case global::Garvevik.Types.ResultSource.AVOpDriveFullError:
                    global::ProtoBuf.ProtoWriter.WriteInt32(310, writer);
                    break;
                case global::Garvevik.Types.ResultSource.AVOpFileOperationError:
                    global::ProtoBuf.ProtoWriter.WriteInt32(311, writer);
                    break;
                case global::Garvevik.Types.ResultSource.AVOpBadSavedFileFormatError:
                    global::ProtoBuf.ProtoWriter.WriteInt32(312, writer);
                    break;
                case global::Garvevik.Types.ResultSource.VNOpNotOpenError:
                    global::ProtoBuf.ProtoWriter.WriteInt32(400, writer);
                    break;
                default:
                    // Any Source value missing from the table throws, so no unmapped number is
                    // written.
                    global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, source);
                    break;
            }
        }
        global::Garvevik.Types.Result innerResult = value.InnerResult;
        // InnerResult nests another Result as field 4 through this same writer, so a chain of
        // inner results is written one sub-message level per link, and an inner DeviceResult
        // brings its own field 1 inside that level.
        if (innerResult != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
            // The inner object is passed to StartSubItem here, as with the Result field of
            // DecodeStreamState.
            token = global::ProtoBuf.ProtoWriter.StartSubItem(innerResult, writer);
            Write(innerResult, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        string details = value.Details;
        // Details follows the same rule as SerialNumber: null omits field 5, while an empty string
        // writes it with length zero.
        if (details == null)
            return;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, writer);
        global::ProtoBuf.ProtoWriter.WriteString(details, writer);
    }

    #endregion
}
