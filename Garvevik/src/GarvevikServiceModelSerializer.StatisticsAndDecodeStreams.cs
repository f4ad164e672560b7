/*
 * Serializes and deserializes statistics and decode-stream messages in the protobuf wire format by
 * calling ProtoWriter and ProtoReader directly, with one Write and one Read overload per type.
 * Each Write checks the exact runtime type, then emits only fields that differ from their
 * defaults. Nested messages are wrapped between StartSubItem and EndSubItem so the reader can find
 * their length. Each Read loops over field headers and creates its instance when the first field
 * arrives, so a caller's existing object is merged into. DeviceStatistics is the base message, and
 * it carries a DecoderStatistics or EncoderStatistics payload as field 1 or 2.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using Garvevik.Types;

public sealed partial class GarvevikServiceModelSerializer : TypeModel
{
    /// <summary>
    /// Emits the per-stream dictionary as a repeated field 1, with one length-delimited message per
    /// key-value entry. The entry's layout comes from the KeyValuePair Write overload.
    /// </summary>
    private static void Write(DecoderStatistics value, ProtoWriter writer)
    {
        // Only the exact DecoderStatistics type is accepted; a further subclass would lose its
        // extra members, so it is rejected with an exception instead.
        if (value.GetType() != typeof(DecoderStatistics))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(DecoderStatistics), value.GetType());
        }

        Dictionary<DecodeStreamId, DecodingStreamStatistics> statistics = value.StatisticsByStreamId;
        // A null dictionary writes no bytes, so it reads back as a message without field 1.
        if (statistics != null)
        {
            // Each entry repeats field header 1. Three entries produce three field-1 sub-messages
            // one after another, which the reader's do/while loop consumes in one pass.
            foreach (KeyValuePair<DecodeStreamId, DecodingStreamStatistics> entry in statistics)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(null, writer);
                Write(entry, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }
    }

    /// <summary>
    /// Builds or fills a DecoderStatistics from the current sub-message, reading until
    /// ReadFieldHeader returns 0 at the end of the message.
    /// </summary>
    private static DecoderStatistics Read(DecoderStatistics value, ProtoReader reader)
    {
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            // The instance is created only once a field header is read, so a non-null value passed
            // in is filled in place rather than replaced.
            if (value == null)
            {
                value = new DecoderStatistics();
                ProtoReader.NoteObject(value, reader);
            }

            if (fieldNumber == 1)
            {
                Dictionary<DecodeStreamId, DecodingStreamStatistics> statistics = value.StatisticsByStreamId;
                if (statistics == null)
                {
                    statistics = new Dictionary<DecodeStreamId, DecodingStreamStatistics>();
                }

                // Remembers the field number so TryReadFieldHeader can read further adjacent
                // field-1 entries without going back through the outer loop. A field-1 entry that
                // arrives after some other field is picked up on a later pass of the outer loop.
                int repeatedField = reader.FieldNumber;
                do
                {
                    SubItemToken token = ProtoReader.StartSubItem(reader);
                    KeyValuePair<DecodeStreamId, DecodingStreamStatistics> entry =
                        Read(default(KeyValuePair<DecodeStreamId, DecodingStreamStatistics>), reader);
                    ProtoReader.EndSubItem(token, reader);
                    ((ICollection<KeyValuePair<DecodeStreamId, DecodingStreamStatistics>>)statistics).Add(entry);
                }
                while (reader.TryReadFieldHeader(repeatedField));
            }
            else
            {
                // Unknown field numbers are skipped, so a message with extra fields still reads.
                reader.SkipField();
            }
        }

        // An empty message leaves value null in the loop, so a fresh instance is still created and
        // returned; callers never get null back.
        if (value == null)
        {
            value = new DecoderStatistics();
            ProtoReader.NoteObject(value, reader);
        }

        return value;
    }

    /// <summary>
    /// Writes a DeviceStatistics in protobuf-net's inheritance layout. A derived object's own
    /// fields go into a nested message under field 1 (decoder) or field 2 (encoder), and the base
    /// fields 3 to 5 follow at the outer level.
    /// </summary>
    private static void Write(DeviceStatistics value, ProtoWriter writer)
    {
        SubItemToken token;
        DecoderStatistics decoderStatistics = value as DecoderStatistics;
        EncoderStatistics encoderStatistics = value as EncoderStatistics;
        // The subtype payload is written before the base fields. Read accepts the fields in any
        // order, because it can move already-read base state into a derived instance later.
        if (decoderStatistics != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            token = ProtoWriter.StartSubItem(null, writer);
            Write(decoderStatistics, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        else if (encoderStatistics != null)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            token = ProtoWriter.StartSubItem(null, writer);
            Write(encoderStatistics, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        else if (value.GetType() != typeof(DeviceStatistics))
        {
            // Reached only for an object that is neither of the two known derived types nor
            // exactly DeviceStatistics.
            TypeModel.ThrowUnexpectedSubtype(typeof(DeviceStatistics), value.GetType());
        }

        // Base fields are written for every accepted object, derived or not.
        long mark = value.Mark;
        // Zero is the default and is left out. Mark = 42 writes field 3 as a varint, and Mark = 0
        // writes nothing, so the value reads back as whatever the constructor set.
        if (mark != 0L)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoWriter.WriteInt64(mark, writer);
        }

        float cpuUsage = value.CpuUsage;
        // Floats use the Fixed32 wire type, four bytes each, and 0f is left out like the other
        // defaults.
        if (cpuUsage != 0f)
        {
            ProtoWriter.WriteFieldHeader(4, WireType.Fixed32, writer);
            ProtoWriter.WriteSingle(cpuUsage, writer);
        }

        float processUsage = value.ProcessUsage;
        if (processUsage != 0f)
        {
            ProtoWriter.WriteFieldHeader(5, WireType.Fixed32, writer);
            ProtoWriter.WriteSingle(processUsage, writer);
        }
    }

    /// <summary>
    /// Reads a DeviceStatistics whose concrete type is chosen by the data: field 1 yields a
    /// DecoderStatistics, field 2 an EncoderStatistics, and base-only data a plain
    /// DeviceStatistics.
    /// </summary>
    private static DeviceStatistics Read(DeviceStatistics value, ProtoReader reader)
    {
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            SubItemToken token;
            switch (fieldNumber)
            {
                case 1:
                    // If base fields arrived first, value is a plain DeviceStatistics that cannot
                    // hold decoder data. A DecoderStatistics is created and ProtoReader.Merge
                    // transfers the state read so far into it. Trace: fields 3 then 1 create a
                    // DeviceStatistics with Mark set, then swap it for a DecoderStatistics that
                    // keeps that Mark.
                    if (value != null && !(value is DecoderStatistics))
                    {
                        DecoderStatistics derived = new DecoderStatistics();
                        ProtoReader.NoteObject(derived, reader);
                        value = (DeviceStatistics)ProtoReader.Merge(reader, value, derived);
                    }

                    token = ProtoReader.StartSubItem(reader);
                    // The cast holds here: value is either null or already a DecoderStatistics
                    // after the merge above, and the nested Read creates the instance when given
                    // null.
                    DecoderStatistics decoderStatistics = Read((DecoderStatistics)value, reader);
                    ProtoReader.EndSubItem(token, reader);
                    value = decoderStatistics;
                    break;

                case 2:
                    if (value != null && !(value is EncoderStatistics))
                    {
                        EncoderStatistics derived = new EncoderStatistics();
                        ProtoReader.NoteObject(derived, reader);
                        value = (DeviceStatistics)ProtoReader.Merge(reader, value, derived);
                    }

                    token = ProtoReader.StartSubItem(reader);
                    EncoderStatistics encoderStatistics = Read((EncoderStatistics)value, reader);
                    ProtoReader.EndSubItem(token, reader);
                    value = encoderStatistics;
                    break;

                case 3:
                    // A base field may be the first one read, so a plain DeviceStatistics is
                    // created on demand. Once a derived instance exists, it keeps receiving the
                    // base fields.
                    value = EnsureDeviceStatistics(value, reader);
                    value.Mark = reader.ReadInt64();
                    break;

                case 4:
                    value = EnsureDeviceStatistics(value, reader);
                    value.CpuUsage = reader.ReadSingle();
                    break;

                case 5:
                    value = EnsureDeviceStatistics(value, reader);
                    value.ProcessUsage = reader.ReadSingle();
                    break;

                default:
                    // An unknown field still forces an instance, so the skipped data does not
                    // leave value null.
                    value = EnsureDeviceStatistics(value, reader);
                    reader.SkipField();
                    break;
            }
        }

        // An empty message never enters the loop, so this call provides the non-null result.
        return EnsureDeviceStatistics(value, reader);
    }

    /// <summary>
    /// Returns value unchanged when it is non-null; otherwise creates a plain DeviceStatistics and
    /// registers it with the reader, as each other creation in this file does.
    /// </summary>
    private static DeviceStatistics EnsureDeviceStatistics(DeviceStatistics value, ProtoReader reader)
    {
        if (value == null)
        {
            value = new DeviceStatistics();
            ProtoReader.NoteObject(value, reader);
        }

        return value;
    }

    /// <summary>
    /// Writes the single stream-statistics sub-message as field 1 when it is non-null; otherwise
    /// the message body is empty.
    /// </summary>
    private static void Write(EncoderStatistics value, ProtoWriter writer)
    {
        if (value.GetType() != typeof(EncoderStatistics))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(EncoderStatistics), value.GetType());
        }

        EncodingStreamStatistics streamStatistics = value.StreamStatistics;
        if (streamStatistics != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            SubItemToken token = ProtoWriter.StartSubItem(streamStatistics, writer);
            Write(streamStatistics, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
    }

    /// <summary>
    /// Reads an EncoderStatistics, merging field 1 into the existing StreamStatistics when one is
    /// present.
    /// </summary>
    private static EncoderStatistics Read(EncoderStatistics value, ProtoReader reader)
    {
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            if (value == null)
            {
                value = new EncoderStatistics();
                ProtoReader.NoteObject(value, reader);
            }

            if (fieldNumber == 1)
            {
                SubItemToken token = ProtoReader.StartSubItem(reader);
                // The current StreamStatistics is passed in, so repeated field-1 occurrences merge
                // into one object rather than the last one winning outright.
                EncodingStreamStatistics streamStatistics = Read(value.StreamStatistics, reader);
                ProtoReader.EndSubItem(token, reader);
                // The property is assigned only when the nested Read returned an object, so a null
                // result never clears an existing value.
                if (streamStatistics != null)
                {
                    value.StreamStatistics = streamStatistics;
                }
            }
            else
            {
                reader.SkipField();
            }
        }

        if (value == null)
        {
            value = new EncoderStatistics();
            ProtoReader.NoteObject(value, reader);
        }

        return value;
    }

    /// <summary>
    /// Writes the canvas size as nested field 1 when it is non-null, after the exact-type check.
    /// </summary>
    private static void Write(DecoderVideoOutData value, ProtoWriter writer)
    {
        if (value.GetType() != typeof(DecoderVideoOutData))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(DecoderVideoOutData), value.GetType());
        }

        Size canvasSize = value.CanvasSize;
        if (canvasSize != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            SubItemToken token = ProtoWriter.StartSubItem(canvasSize, writer);
            Write(canvasSize, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
    }

    /// <summary>
    /// Reads a DecoderVideoOutData, creating it when the first field arrives and merging field 1
    /// into any existing CanvasSize.
    /// </summary>
    private static DecoderVideoOutData Read(DecoderVideoOutData value, ProtoReader reader)
    {
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            if (value == null)
            {
                value = new DecoderVideoOutData();
                ProtoReader.NoteObject(value, reader);
            }

            if (fieldNumber == 1)
            {
                SubItemToken token = ProtoReader.StartSubItem(reader);
                Size canvasSize = Read(value.CanvasSize, reader);
                ProtoReader.EndSubItem(token, reader);
                if (canvasSize != null)
                {
                    value.CanvasSize = canvasSize;
                }
            }
            else
            {
                reader.SkipField();
            }
        }

        if (value == null)
        {
            value = new DecoderVideoOutData();
            ProtoReader.NoteObject(value, reader);
        }

        return value;
    }

    /// <summary>
    /// Writes the decode-stream settings as fields 1 to 11, leaving out false booleans, zero
    /// integers, null references and the default protocol.
    /// </summary>
    private static void Write(DecodeStreamData value, ProtoWriter writer)
    {
        if (value.GetType() != typeof(DecodeStreamData))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(DecodeStreamData), value.GetType());
        }

        SubItemToken token;

        // Booleans are written only when true, so false and absent read back the same.
        bool enableViewport = value.EnableViewport;
        if (enableViewport)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoWriter.WriteBoolean(enableViewport, writer);
        }

        Bounds viewport = value.Viewport;
        if (viewport != null)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            token = ProtoWriter.StartSubItem(viewport, writer);
            Write(viewport, writer);
            ProtoWriter.EndSubItem(token, writer);
        }

        StreamingProtocol protocol = value.StreamingProtocol;
        // Garvevik is the default and writes nothing. RTSP is written as the number 1, which
        // matches the mapping in Read.
        if (protocol != StreamingProtocol.Garvevik)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            if (protocol == StreamingProtocol.RTSP)
            {
                ProtoWriter.WriteInt32(1, writer);
            }
            else
            {
                // Any other protocol value has no wire number here, so the writer raises an enum
                // exception instead of writing an unknown number.
                ProtoWriter.ThrowEnumException(writer, protocol);
            }
        }

        // A null address writes no field; a non-null string is written length-delimited as field
        // 4.
        string streamAddress = value.StreamAddress;
        if (streamAddress != null)
        {
            ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
            ProtoWriter.WriteString(streamAddress, writer);
        }

        bool useDisplayWindow = value.UseDisplayWindow;
        if (useDisplayWindow)
        {
            ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
            ProtoWriter.WriteBoolean(useDisplayWindow, writer);
        }

        Bounds displayWindow = value.DisplayWindow;
        if (displayWindow != null)
        {
            ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
            token = ProtoWriter.StartSubItem(displayWindow, writer);
            Write(displayWindow, writer);
            ProtoWriter.EndSubItem(token, writer);
        }

        bool audioOn = value.AudioOn;
        if (audioOn)
        {
            ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
            ProtoWriter.WriteBoolean(audioOn, writer);
        }

        // Fields 8 to 11 share one rule: a zero integer is left out and any other value is written
        // as a varint, so Latency = 250 is written and Latency = 0 is not.
        int latency = value.Latency;
        if (latency != 0)
        {
            ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer);
            ProtoWriter.WriteInt32(latency, writer);
        }

        int maxLateness = value.MaxLateness;
        if (maxLateness != 0)
        {
            ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
            ProtoWriter.WriteInt32(maxLateness, writer);
        }

        int renderDelay = value.RenderDelay;
        if (renderDelay != 0)
        {
            ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer);
            ProtoWriter.WriteInt32(renderDelay, writer);
        }

        int zOrder = value.ZOrder;
        if (zOrder != 0)
        {
            ProtoWriter.WriteFieldHeader(11, WireType.Variant, writer);
            ProtoWriter.WriteInt32(zOrder, writer);
        }
    }

    /// <summary>
    /// Reads decode-stream settings, applying each field as it arrives; a field that appears more
    /// than once ends with its last value.
    /// </summary>
    private static DecodeStreamData Read(DecodeStreamData value, ProtoReader reader)
    {
        // The local starts at the enum default and receives the decoded value before it is copied
        // to the object.
        StreamingProtocol protocol = default(StreamingProtocol);
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            if (value == null)
            {
                value = new DecodeStreamData();
                ProtoReader.NoteObject(value, reader);
            }

            SubItemToken token;
            Bounds bounds;
            switch (fieldNumber)
            {
                case 1:
                    value.EnableViewport = reader.ReadBoolean();
                    break;

                case 2:
                    token = ProtoReader.StartSubItem(reader);
                    bounds = Read(value.Viewport, reader);
                    ProtoReader.EndSubItem(token, reader);
                    if (bounds != null)
                    {
                        value.Viewport = bounds;
                    }
                    break;

                case 3:
                    // Wire 0 maps to Garvevik and 1 to RTSP, the inverse of Write. Any other
                    // number, such as 2, raises an enum exception and the message is not read
                    // further.
                    int protocolValue = reader.ReadInt32();
                    if (protocolValue == 0)
                    {
                        protocol = StreamingProtocol.Garvevik;
                    }
                    else if (protocolValue == 1)
                    {
                        protocol = StreamingProtocol.RTSP;
                    }
                    else
                    {
                        reader.ThrowEnumException(typeof(StreamingProtocol), protocolValue);
                    }

                    value.StreamingProtocol = protocol;
                    break;

                case 4:
                    // The null check keeps the constructor's address if ReadString returns null.
                    string streamAddress = reader.ReadString();
                    if (streamAddress != null)
                    {
                        value.StreamAddress = streamAddress;
                    }
                    break;

                case 5:
                    value.UseDisplayWindow = reader.ReadBoolean();
                    break;

                case 6:
                    token = ProtoReader.StartSubItem(reader);
                    bounds = Read(value.DisplayWindow, reader);
                    ProtoReader.EndSubItem(token, reader);
                    if (bounds != null)
                    {
                        value.DisplayWindow = bounds;
                    }
                    break;

                case 7:
                    value.AudioOn = reader.ReadBoolean();
                    break;

                case 8:
                    value.Latency = reader.ReadInt32();
                    break;

                case 9:
                    value.MaxLateness = reader.ReadInt32();
                    break;

                case 10:
                    value.RenderDelay = reader.ReadInt32();
                    break;

                case 11:
                    value.ZOrder = reader.ReadInt32();
                    break;

                default:
                    reader.SkipField();
                    break;
            }
        }

        // An empty sub-message still yields a new DecodeStreamData instead of null.
        if (value == null)
        {
            value = new DecodeStreamData();
            ProtoReader.NoteObject(value, reader);
        }

        return value;
    }

    /// <summary>
    /// Writes stream information as fields 1, 2, 3 and 5; field number 4 is not written by this
    /// method.
    /// </summary>
    private static void Write(DecodeStreamInfo value, ProtoWriter writer)
    {
        if (value.GetType() != typeof(DecodeStreamInfo))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(DecodeStreamInfo), value.GetType());
        }

        Size frameSize = value.FrameSize;
        if (frameSize != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            SubItemToken token = ProtoWriter.StartSubItem(frameSize, writer);
            Write(frameSize, writer);
            ProtoWriter.EndSubItem(token, writer);
        }

        bool audioOn = value.AudioOn;
        if (audioOn)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoWriter.WriteBoolean(audioOn, writer);
        }

        string address = value.Address;
        if (address != null)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
            ProtoWriter.WriteString(address, writer);
        }

        // A double uses the Fixed64 wire type, eight bytes, and 0d is left out as the default.
        double frameRate = value.FrameRate;
        if (frameRate != 0d)
        {
            ProtoWriter.WriteFieldHeader(5, WireType.Fixed64, writer);
            ProtoWriter.WriteDouble(frameRate, writer);
        }
    }

    /// <summary>
    /// Reads stream information. Field 4, and any other number not listed, falls to the default
    /// branch and is skipped.
    /// </summary>
    private static DecodeStreamInfo Read(DecodeStreamInfo value, ProtoReader reader)
    {
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            if (value == null)
            {
                value = new DecodeStreamInfo();
                ProtoReader.NoteObject(value, reader);
            }

            switch (fieldNumber)
            {
                case 1:
                    SubItemToken token = ProtoReader.StartSubItem(reader);
                    Size frameSize = Read(value.FrameSize, reader);
                    ProtoReader.EndSubItem(token, reader);
                    if (frameSize != null)
                    {
                        value.FrameSize = frameSize;
                    }
                    break;

                case 2:
                    value.AudioOn = reader.ReadBoolean();
                    break;

                case 3:
                    string address = reader.ReadString();
                    if (address != null)
                    {
                        value.Address = address;
                    }
                    break;

                case 5:
                    value.FrameRate = reader.ReadDouble();
                    break;

                default:
                    reader.SkipField();
                    break;
            }
        }

        if (value == null)
        {
            value = new DecodeStreamInfo();
            ProtoReader.NoteObject(value, reader);
        }

        return value;
    }

    /// <summary>
    /// Writes the information and state parts as nested messages 1 and 2, each only when it is
    /// non-null.
    /// </summary>
    private static void Write(DecodeStreamInfoPair value, ProtoWriter writer)
    {
        if (value.GetType() != typeof(DecodeStreamInfoPair))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(DecodeStreamInfoPair), value.GetType());
        }

        SubItemToken token;

        DecodeStreamInfo information = value.Information;
        if (information != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            token = ProtoWriter.StartSubItem(information, writer);
            Write(information, writer);
            ProtoWriter.EndSubItem(token, writer);
        }

        DecodeStreamState state = value.State;
        if (state != null)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            token = ProtoWriter.StartSubItem(state, writer);
            Write(state, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
    }

    /// <summary>
    /// Reads the pair, merging each nested message into the matching existing part and assigning
    /// only when the nested Read returned an object.
    /// </summary>
    private static DecodeStreamInfoPair Read(DecodeStreamInfoPair value, ProtoReader reader)
    {
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            if (value == null)
            {
                value = new DecodeStreamInfoPair();
                ProtoReader.NoteObject(value, reader);
            }

            SubItemToken token;
            switch (fieldNumber)
            {
                case 1:
                    token = ProtoReader.StartSubItem(reader);
                    DecodeStreamInfo information = Read(value.Information, reader);
                    ProtoReader.EndSubItem(token, reader);
                    if (information != null)
                    {
                        value.Information = information;
                    }
                    break;

                case 2:
                    token = ProtoReader.StartSubItem(reader);
                    DecodeStreamState state = Read(value.State, reader);
                    ProtoReader.EndSubItem(token, reader);
                    if (state != null)
                    {
                        value.State = state;
                    }
                    break;

                default:
                    reader.SkipField();
                    break;
            }
        }

        if (value == null)
        {
            value = new DecodeStreamInfoPair();
            ProtoReader.NoteObject(value, reader);
        }

        return value;
    }
}
