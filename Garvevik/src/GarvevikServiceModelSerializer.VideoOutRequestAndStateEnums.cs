/*
 * Converts the VideoOutRequest and VideoOutRequestResponse messages, several device and audio
 * enums, and three dictionary-entry pairs to and from the protobuf wire format using
 * protobuf-net's ProtoWriter and ProtoReader. Message writers emit each non-null property as a
 * length-delimited sub-item under a fixed field number and pass the nested value to another Write
 * overload. The matching readers loop over field headers, create the target only when needed, and
 * merge nested values through the corresponding Read overload. Enum writers emit varint field 1
 * holding a code chosen by a switch, and enum readers turn that code back into the member, so the
 * wire codes are set here and not by the enums' own numeric values. Pair writers emit the key as
 * varint field 1 and the value as sub-item field 2, and pair readers rebuild the KeyValuePair
 * after all fields are consumed.
 */
using System;
using System.Collections.Generic;
using Garvevik.WebServiceModel;
using ProtoBuf.Meta;
using Garvevik.Types;

public sealed partial class GarvevikServiceModelSerializer : TypeModel
{
    /// <summary>
    /// Serializes a VideoOutRequest whose runtime type must be exactly VideoOutRequest. The only
    /// property handled is VideoOut, written as field 1. An instance with a null VideoOut produces
    /// no bytes, and the reader turns that back into an empty object.
    /// </summary>
    private static void Write(Garvevik.WebServiceModel.VideoOutRequest instance, ProtoBuf.ProtoWriter writer)
    {
        // This method writes only the fields declared on VideoOutRequest. Any other runtime type,
        // such as a subclass, is routed to ThrowUnexpectedSubtype instead of being partly written.
        var actualType = instance.GetType();
        if (actualType != typeof(Garvevik.WebServiceModel.VideoOutRequest))
            ThrowUnexpectedSubtype(typeof(Garvevik.WebServiceModel.VideoOutRequest), actualType);
        // A null VideoOut writes nothing at all, not even the header. The reader then sees field 1
        // as absent and leaves the property as it found it.
        if (instance.VideoOut != null)
        {
            // WireType.String marks a length-delimited payload. StartSubItem and EndSubItem around
            // the nested Write let the writer record the length of whatever that overload emits.
            // The token from StartSubItem must be handed back to EndSubItem.
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
            var tok = ProtoBuf.ProtoWriter.StartSubItem(instance.VideoOut, writer);
            Write(instance.VideoOut, writer);
            ProtoBuf.ProtoWriter.EndSubItem(tok, writer);
        }
    }
    /// <summary>
    /// Deserializes into a VideoOutRequest or merges into an existing one. When instance is
    /// non-null, incoming fields are applied on top of it. When it is null, a new object is made
    /// the first time one is needed, so the method returns a non-null result even for an empty
    /// message.
    /// </summary>
    private static Garvevik.WebServiceModel.VideoOutRequest Read(Garvevik.WebServiceModel.VideoOutRequest instance, ProtoBuf.ProtoReader reader)
    {
        int num;
        // ReadFieldHeader returns the next field number. A value of zero or less ends the loop at
        // the end of the current message or sub-item.
        while ((num = reader.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    // The target is created here rather than before the loop so that a
                    // caller-supplied instance is reused. NoteObject registers the new object with
                    // the reader before its fields are filled in.
                    if (instance == null)
                    {
                        var __newInstance = new Garvevik.WebServiceModel.VideoOutRequest();
                        ProtoBuf.ProtoReader.NoteObject(__newInstance, reader);
                        instance = __newInstance;
                    }

                    // The current VideoOut is passed into the nested Read so it can merge into an
                    // existing object instead of replacing it. Only a non-null result is stored
                    // back, so a null result leaves the old value in place.
                    var __oldValue = instance.VideoOut;
                    var __tok = ProtoBuf.ProtoReader.StartSubItem(reader);
                    var __newValue = Read(__oldValue, reader);
                    ProtoBuf.ProtoReader.EndSubItem(__tok, reader);
                    if (__newValue != null) instance.VideoOut = __newValue;
                    break;
                // An unknown field number still forces the object into existence. SkipField then
                // discards the payload, so messages carrying extra fields can still be read.
                default:
                    if (instance == null)
                    {
                        var __newInstance = new Garvevik.WebServiceModel.VideoOutRequest();
                        ProtoBuf.ProtoReader.NoteObject(__newInstance, reader);
                        instance = __newInstance;
                    }

                    reader.SkipField();
                    break;
            }
        }

        // Reached when the message had no fields at all, for example a zero-length sub-item, and
        // the caller passed null. The caller still receives a fresh, registered VideoOutRequest
        // rather than null.
        if (instance == null)
        {
            var __newInstance = new Garvevik.WebServiceModel.VideoOutRequest();
            ProtoBuf.ProtoReader.NoteObject(__newInstance, reader);
            instance = __newInstance;
        }

        return instance;
    }
    /// <summary>
    /// Same shape as the VideoOutRequest writer with a second property: VideoOut goes to field 1
    /// and Result to field 2, each only when non-null. The exact-type check applies in the same
    /// way.
    /// </summary>
    private static void Write(Garvevik.WebServiceModel.VideoOutRequestResponse instance, ProtoBuf.ProtoWriter writer)
    {
        var actualType = instance.GetType();
        if (actualType != typeof(Garvevik.WebServiceModel.VideoOutRequestResponse))
            ThrowUnexpectedSubtype(typeof(Garvevik.WebServiceModel.VideoOutRequestResponse), actualType);
        if (instance.VideoOut != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
            var tok = ProtoBuf.ProtoWriter.StartSubItem(instance.VideoOut, writer);
            Write(instance.VideoOut, writer);
            ProtoBuf.ProtoWriter.EndSubItem(tok, writer);
        }

        // Result is written independently of VideoOut, so a response can carry either, both or
        // neither. Field 1 is written before field 2 here, but the reader accepts them in any
        // order.
        if (instance.Result != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
            var tok = ProtoBuf.ProtoWriter.StartSubItem(instance.Result, writer);
            Write(instance.Result, writer);
            ProtoBuf.ProtoWriter.EndSubItem(tok, writer);
        }
    }
    /// <summary>
    /// Merges fields 1 and 2 into the given or a newly created VideoOutRequestResponse. Each field
    /// number has its own case, so a repeated or out-of-order field merges again into the property
    /// it names.
    /// </summary>
    private static Garvevik.WebServiceModel.VideoOutRequestResponse Read(Garvevik.WebServiceModel.VideoOutRequestResponse instance, ProtoBuf.ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    if (instance == null)
                    {
                        var __newInstance = new Garvevik.WebServiceModel.VideoOutRequestResponse();
                        ProtoBuf.ProtoReader.NoteObject(__newInstance, reader);
                        instance = __newInstance;
                    }

                    var __oldValue = instance.VideoOut;
                    var __tok = ProtoBuf.ProtoReader.StartSubItem(reader);
                    var __newValue = Read(__oldValue, reader);
                    ProtoBuf.ProtoReader.EndSubItem(__tok, reader);
                    if (__newValue != null) instance.VideoOut = __newValue;
                    break;
                case 2:
                    if (instance == null)
                    {
                        var __newInstance = new Garvevik.WebServiceModel.VideoOutRequestResponse();
                        ProtoBuf.ProtoReader.NoteObject(__newInstance, reader);
                        instance = __newInstance;
                    }

                    // Distinct local names are used in this case because all sections of a C#
                    // switch share one declaration space. Reusing __oldValue or __tok from case 1
                    // would not compile.
                    var __oldValue2 = instance.Result;
                    var __tok2 = ProtoBuf.ProtoReader.StartSubItem(reader);
                    var __newValue2 = Read(__oldValue2, reader);
                    ProtoBuf.ProtoReader.EndSubItem(__tok2, reader);
                    if (__newValue2 != null) instance.Result = __newValue2;
                    break;
                default:
                    if (instance == null)
                    {
                        var __newInstance = new Garvevik.WebServiceModel.VideoOutRequestResponse();
                        ProtoBuf.ProtoReader.NoteObject(__newInstance, reader);
                        instance = __newInstance;
                    }

                    reader.SkipField();
                    break;
            }
        }

        // This guard covers input with no fields when the caller passed null, so a
        // VideoOutRequestResponse is returned in that case too.
        if (instance == null)
        {
            var __newInstance = new Garvevik.WebServiceModel.VideoOutRequestResponse();
            ProtoBuf.ProtoReader.NoteObject(__newInstance, reader);
            instance = __newInstance;
        }

        return instance;
    }
    /// <summary>
    /// Writes an AudioBitrate as varint field 1 holding a code: At192K is 0, At96K is 1, At128K is
    /// 2 and At256K is 3. The codes come from this switch, not the enum's numeric values.
    /// Renumbering the enum leaves the wire format unchanged, while editing a case here changes it
    /// for all exchanged or stored data.
    /// </summary>
    private static void Write(Garvevik.Types.AudioBitrate instance, ProtoBuf.ProtoWriter writer)
    {
        // The field header is written before the switch, so it is already in the output when an
        // unmapped value reaches ThrowEnumException.
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
        switch (instance)
        {
            case Garvevik.Types.AudioBitrate.At192K:
                ProtoBuf.ProtoWriter.WriteInt32(0, writer);
                break;
            case Garvevik.Types.AudioBitrate.At96K:
                ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                break;
            case Garvevik.Types.AudioBitrate.At128K:
                ProtoBuf.ProtoWriter.WriteInt32(2, writer);
                break;
            case Garvevik.Types.AudioBitrate.At256K:
                ProtoBuf.ProtoWriter.WriteInt32(3, writer);
                break;
            // Any value outside the four named members, such as an arbitrary integer cast to
            // AudioBitrate, is passed to ThrowEnumException instead of being written.
            default:
                ProtoBuf.ProtoWriter.ThrowEnumException(writer, instance);
                break;
        }
    }
    /// <summary>
    /// Reads one varint at the current position and maps it back through the inverse of the
    /// writer's table; for example, 2 becomes At128K. The instance argument is not consulted. No
    /// field header is read here, so the caller must already be positioned on the value.
    /// </summary>
    private static Garvevik.Types.AudioBitrate Read(Garvevik.Types.AudioBitrate instance, ProtoBuf.ProtoReader reader)
    {
        // Starts from the enum's default value and is overwritten by whichever case matches.
        var __enumValue2 = default(Garvevik.Types.AudioBitrate);
        var value = reader.ReadInt32();
        switch (value)
        {
            case 0:
                __enumValue2 = Garvevik.Types.AudioBitrate.At192K;
                break;
            case 1:
                __enumValue2 = Garvevik.Types.AudioBitrate.At96K;
                break;
            case 2:
                __enumValue2 = Garvevik.Types.AudioBitrate.At128K;
                break;
            case 3:
                __enumValue2 = Garvevik.Types.AudioBitrate.At256K;
                break;
            // Negative codes and codes above 3 are handed to ThrowEnumException with the enum type
            // and the raw number.
            default:
                reader.ThrowEnumException(typeof(Garvevik.Types.AudioBitrate), value);
                break;
        }

        return __enumValue2;
    }
    /// <summary>
    /// Sampling-rate codes are At48000HZ 0, At32000HZ 1 and At44100HZ 2. On the wire, 44100 Hz
    /// therefore does not sit between the other two, and the reader below must keep the same table.
    /// </summary>
    private static void Write(Garvevik.Types.AudioSamplingRate instance, ProtoBuf.ProtoWriter writer)
    {
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
        switch (instance)
        {
            case Garvevik.Types.AudioSamplingRate.At48000HZ:
                ProtoBuf.ProtoWriter.WriteInt32(0, writer);
                break;
            case Garvevik.Types.AudioSamplingRate.At32000HZ:
                ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                break;
            case Garvevik.Types.AudioSamplingRate.At44100HZ:
                ProtoBuf.ProtoWriter.WriteInt32(2, writer);
                break;
            default:
                ProtoBuf.ProtoWriter.ThrowEnumException(writer, instance);
                break;
        }
    }
    /// <summary>
    /// Inverse of the writer above: 0, 1 and 2 map back to At48000HZ, At32000HZ and At44100HZ. Any
    /// other integer goes to ThrowEnumException.
    /// </summary>
    private static Garvevik.Types.AudioSamplingRate Read(Garvevik.Types.AudioSamplingRate instance, ProtoBuf.ProtoReader reader)
    {
        var __enumValue2 = default(Garvevik.Types.AudioSamplingRate);
        var value = reader.ReadInt32();
        switch (value)
        {
            case 0:
                __enumValue2 = Garvevik.Types.AudioSamplingRate.At48000HZ;
                break;
            case 1:
                __enumValue2 = Garvevik.Types.AudioSamplingRate.At32000HZ;
                break;
            case 2:
                __enumValue2 = Garvevik.Types.AudioSamplingRate.At44100HZ;
                break;
            default:
                reader.ThrowEnumException(typeof(Garvevik.Types.AudioSamplingRate), value);
                break;
        }

        return __enumValue2;
    }
    /// <summary>
    /// AudioInPort uses code 0 for None, 1 for Analog and 2 for Hdmi. As with the other enums, the
    /// codes are fixed by this switch.
    /// </summary>
    private static void Write(Garvevik.Types.AudioInPort instance, ProtoBuf.ProtoWriter writer)
    {
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
        switch (instance)
        {
            case Garvevik.Types.AudioInPort.None:
                ProtoBuf.ProtoWriter.WriteInt32(0, writer);
                break;
            case Garvevik.Types.AudioInPort.Analog:
                ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                break;
            case Garvevik.Types.AudioInPort.Hdmi:
                ProtoBuf.ProtoWriter.WriteInt32(2, writer);
                break;
            default:
                ProtoBuf.ProtoWriter.ThrowEnumException(writer, instance);
                break;
        }
    }
    /// <summary>
    /// Decodes the AudioInPort code written above. A value of 3 or more has no member and goes to
    /// ThrowEnumException.
    /// </summary>
    private static Garvevik.Types.AudioInPort Read(Garvevik.Types.AudioInPort instance, ProtoBuf.ProtoReader reader)
    {
        var __enumValue2 = default(Garvevik.Types.AudioInPort);
        var value = reader.ReadInt32();
        switch (value)
        {
            case 0:
                __enumValue2 = Garvevik.Types.AudioInPort.None;
                break;
            case 1:
                __enumValue2 = Garvevik.Types.AudioInPort.Analog;
                break;
            case 2:
                __enumValue2 = Garvevik.Types.AudioInPort.Hdmi;
                break;
            default:
                reader.ThrowEnumException(typeof(Garvevik.Types.AudioInPort), value);
                break;
        }

        return __enumValue2;
    }
    /// <summary>
    /// Each divider takes the next code in case order, not its divisor: Divider_6 is written as 3
    /// and Divider_16 as 7. Doubling a code therefore does not correspond to doubling the divider.
    /// </summary>
    private static void Write(Garvevik.Types.CaptureFpsDivider instance, ProtoBuf.ProtoWriter writer)
    {
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
        switch (instance)
        {
            case Garvevik.Types.CaptureFpsDivider.Divider_1:
                ProtoBuf.ProtoWriter.WriteInt32(0, writer);
                break;
            case Garvevik.Types.CaptureFpsDivider.Divider_2:
                ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                break;
            case Garvevik.Types.CaptureFpsDivider.Divider_4:
                ProtoBuf.ProtoWriter.WriteInt32(2, writer);
                break;
            case Garvevik.Types.CaptureFpsDivider.Divider_6:
                ProtoBuf.ProtoWriter.WriteInt32(3, writer);
                break;
            case Garvevik.Types.CaptureFpsDivider.Divider_8:
                ProtoBuf.ProtoWriter.WriteInt32(4, writer);
                break;
            case Garvevik.Types.CaptureFpsDivider.Divider_10:
                ProtoBuf.ProtoWriter.WriteInt32(5, writer);
                break;
            case Garvevik.Types.CaptureFpsDivider.Divider_12:
                ProtoBuf.ProtoWriter.WriteInt32(6, writer);
                break;
            case Garvevik.Types.CaptureFpsDivider.Divider_16:
                ProtoBuf.ProtoWriter.WriteInt32(7, writer);
                break;
            default:
                ProtoBuf.ProtoWriter.ThrowEnumException(writer, instance);
                break;
        }
    }
    /// <summary>
    /// Reverses the divider table: reading 5 yields Divider_10 and reading 7 yields Divider_16.
    /// Negative codes and codes of 8 or above go to ThrowEnumException.
    /// </summary>
    private static Garvevik.Types.CaptureFpsDivider Read(Garvevik.Types.CaptureFpsDivider instance, ProtoBuf.ProtoReader reader)
    {
        var __enumValue2 = default(Garvevik.Types.CaptureFpsDivider);
        var value = reader.ReadInt32();
        switch (value)
        {
            case 0:
                __enumValue2 = Garvevik.Types.CaptureFpsDivider.Divider_1;
                break;
            case 1:
                __enumValue2 = Garvevik.Types.CaptureFpsDivider.Divider_2;
                break;
            case 2:
                __enumValue2 = Garvevik.Types.CaptureFpsDivider.Divider_4;
                break;
            case 3:
                __enumValue2 = Garvevik.Types.CaptureFpsDivider.Divider_6;
                break;
            case 4:
                __enumValue2 = Garvevik.Types.CaptureFpsDivider.Divider_8;
                break;
            case 5:
                __enumValue2 = Garvevik.Types.CaptureFpsDivider.Divider_10;
                break;
            case 6:
                __enumValue2 = Garvevik.Types.CaptureFpsDivider.Divider_12;
                break;
            case 7:
                __enumValue2 = Garvevik.Types.CaptureFpsDivider.Divider_16;
                break;
            default:
                reader.ThrowEnumException(typeof(Garvevik.Types.CaptureFpsDivider), value);
                break;
        }

        return __enumValue2;
    }
    /// <summary>
    /// DecoderState codes run from 0 to 5 in the order Idle, Open, Closed, Connecting, Connected,
    /// Disconnected. A new member needs a case both here and in the reader, or it reaches
    /// ThrowEnumException when written.
    /// </summary>
    private static void Write(Garvevik.Types.DecoderState instance, ProtoBuf.ProtoWriter writer)
    {
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
        switch (instance)
        {
            case Garvevik.Types.DecoderState.Idle:
                ProtoBuf.ProtoWriter.WriteInt32(0, writer);
                break;
            case Garvevik.Types.DecoderState.Open:
                ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                break;
            case Garvevik.Types.DecoderState.Closed:
                ProtoBuf.ProtoWriter.WriteInt32(2, writer);
                break;
            case Garvevik.Types.DecoderState.Connecting:
                ProtoBuf.ProtoWriter.WriteInt32(3, writer);
                break;
            case Garvevik.Types.DecoderState.Connected:
                ProtoBuf.ProtoWriter.WriteInt32(4, writer);
                break;
            case Garvevik.Types.DecoderState.Disconnected:
                ProtoBuf.ProtoWriter.WriteInt32(5, writer);
                break;
            default:
                ProtoBuf.ProtoWriter.ThrowEnumException(writer, instance);
                break;
        }
    }
    /// <summary>
    /// Turns a code from 0 to 5 back into the DecoderState member; for example, 4 becomes
    /// Connected.
    /// </summary>
    private static Garvevik.Types.DecoderState Read(Garvevik.Types.DecoderState instance, ProtoBuf.ProtoReader reader)
    {
        var __enumValue2 = default(Garvevik.Types.DecoderState);
        var value = reader.ReadInt32();
        switch (value)
        {
            case 0:
                __enumValue2 = Garvevik.Types.DecoderState.Idle;
                break;
            case 1:
                __enumValue2 = Garvevik.Types.DecoderState.Open;
                break;
            case 2:
                __enumValue2 = Garvevik.Types.DecoderState.Closed;
                break;
            case 3:
                __enumValue2 = Garvevik.Types.DecoderState.Connecting;
                break;
            case 4:
                __enumValue2 = Garvevik.Types.DecoderState.Connected;
                break;
            case 5:
                __enumValue2 = Garvevik.Types.DecoderState.Disconnected;
                break;
            default:
                reader.ThrowEnumException(typeof(Garvevik.Types.DecoderState), value);
                break;
        }

        return __enumValue2;
    }
    /// <summary>
    /// Writes one DecodeStreamId-to-DecodeStreamInfoPair entry as a two-field message: the key as
    /// varint field 1 using the nine codes below, and the value as a sub-item in field 2. The key
    /// is written unconditionally, so even the None key is emitted, as code 0.
    /// </summary>
    private static void Write(global::System.Collections.Generic.KeyValuePair<Garvevik.Types.DecodeStreamId, Garvevik.Types.DecodeStreamInfoPair> instance, ProtoBuf.ProtoWriter writer)
    {
        var field = instance.Key;
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
        switch (field)
        {
            case Garvevik.Types.DecodeStreamId.None:
                ProtoBuf.ProtoWriter.WriteInt32(0, writer);
                break;
            case Garvevik.Types.DecodeStreamId.AudioBalance:
                ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                break;
            case Garvevik.Types.DecodeStreamId.AudioErrorConcealment:
                ProtoBuf.ProtoWriter.WriteInt32(2, writer);
                break;
            case Garvevik.Types.DecodeStreamId.AudioRecovery:
                ProtoBuf.ProtoWriter.WriteInt32(3, writer);
                break;
            case Garvevik.Types.DecodeStreamId.BufferUsageMeasuring:
                ProtoBuf.ProtoWriter.WriteInt32(4, writer);
                break;
            case Garvevik.Types.DecodeStreamId.LoadingMeasuring:
                ProtoBuf.ProtoWriter.WriteInt32(5, writer);
                break;
            case Garvevik.Types.DecodeStreamId.StatusChanges:
                ProtoBuf.ProtoWriter.WriteInt32(6, writer);
                break;
            case Garvevik.Types.DecodeStreamId.ScalingHistoryEdit:
                ProtoBuf.ProtoWriter.WriteInt32(7, writer);
                break;
            case Garvevik.Types.DecodeStreamId.ScalingHistoryLog:
                ProtoBuf.ProtoWriter.WriteInt32(8, writer);
                break;
            default:
                ProtoBuf.ProtoWriter.ThrowEnumException(writer, field);
                break;
        }

        // The property pattern binds a non-null Value to __value. A null value writes no field 2,
        // and the reader then keeps the value it started from.
        if (instance.Value is {} __value)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
            var __tok = ProtoBuf.ProtoWriter.StartSubItem(__value, writer);
            Write(__value, writer);
            ProtoBuf.ProtoWriter.EndSubItem(__tok, writer);
        }
    }
    /// <summary>
    /// Reads one DecodeStreamId-keyed entry. KeyValuePair properties cannot be assigned, so key and
    /// value are collected in locals and a new pair is built after the loop. Fields may appear in
    /// either order.
    /// </summary>
    private static global::System.Collections.Generic.KeyValuePair<Garvevik.Types.DecodeStreamId, Garvevik.Types.DecodeStreamInfoPair> Read(global::System.Collections.Generic.KeyValuePair<Garvevik.Types.DecodeStreamId, Garvevik.Types.DecodeStreamInfoPair> instance, ProtoBuf.ProtoReader reader)
    {
        // __keyField2 holds the decoded enum inside the field-1 case. key starts from the incoming
        // pair's key, so a message without field 1 keeps that key.
        var __keyField2 = default(Garvevik.Types.DecodeStreamId);
        var key = instance.Key;
        var __valueField2 = instance.Value;
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                // Uses the writer's nine-entry table in reverse: code 4 becomes
                // BufferUsageMeasuring and code 8 becomes ScalingHistoryLog. A repeated field 1
                // overwrites the key, so the last one wins.
                case 1:
                    var value = reader.ReadInt32();
                    switch (value)
                    {
                        case 0:
                            __keyField2 = Garvevik.Types.DecodeStreamId.None;
                            break;
                        case 1:
                            __keyField2 = Garvevik.Types.DecodeStreamId.AudioBalance;
                            break;
                        case 2:
                            __keyField2 = Garvevik.Types.DecodeStreamId.AudioErrorConcealment;
                            break;
                        case 3:
                            __keyField2 = Garvevik.Types.DecodeStreamId.AudioRecovery;
                            break;
                        case 4:
                            __keyField2 = Garvevik.Types.DecodeStreamId.BufferUsageMeasuring;
                            break;
                        case 5:
                            __keyField2 = Garvevik.Types.DecodeStreamId.LoadingMeasuring;
                            break;
                        case 6:
                            __keyField2 = Garvevik.Types.DecodeStreamId.StatusChanges;
                            break;
                        case 7:
                            __keyField2 = Garvevik.Types.DecodeStreamId.ScalingHistoryEdit;
                            break;
                        case 8:
                            __keyField2 = Garvevik.Types.DecodeStreamId.ScalingHistoryLog;
                            break;
                        default:
                            reader.ThrowEnumException(typeof(Garvevik.Types.DecodeStreamId), value);
                            break;
                    }

                    key = __keyField2;
                    break;
                case 2:
                    // The existing value is passed into the nested Read so it can merge. A null
                    // result keeps the earlier value.
                    var __oldValue2 = __valueField2;
                    var __tok = ProtoBuf.ProtoReader.StartSubItem(reader);
                    var __newValue2 = Read(__oldValue2, reader);
                    ProtoBuf.ProtoReader.EndSubItem(__tok, reader);
                    if (__newValue2 != null) __valueField2 = __newValue2;
                    break;
                // Unknown fields inside the entry are skipped, so only fields 1 and 2 affect the
                // result.
                default:
                    reader.SkipField();
                    break;
            }
        }

        // The pair is created only after every field has been consumed, since both parts may
        // change up to the last field.
        instance = new global::System.Collections.Generic.KeyValuePair<Garvevik.Types.DecodeStreamId, Garvevik.Types.DecodeStreamInfoPair>(key, __valueField2);
        return instance;
    }
    /// <summary>
    /// DeviceType codes put Decoder at 0, Encoder at 1 and None at 2, so None is not the zero code
    /// here.
    /// </summary>
    private static void Write(Garvevik.Types.DeviceType instance, ProtoBuf.ProtoWriter writer)
    {
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
        switch (instance)
        {
            case Garvevik.Types.DeviceType.Decoder:
                ProtoBuf.ProtoWriter.WriteInt32(0, writer);
                break;
            case Garvevik.Types.DeviceType.Encoder:
                ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                break;
            case Garvevik.Types.DeviceType.None:
                ProtoBuf.ProtoWriter.WriteInt32(2, writer);
                break;
            default:
                ProtoBuf.ProtoWriter.ThrowEnumException(writer, instance);
                break;
        }
    }
    /// <summary>
    /// Maps 0, 1 and 2 back to Decoder, Encoder and None. Other integers go to ThrowEnumException.
    /// </summary>
    private static Garvevik.Types.DeviceType Read(Garvevik.Types.DeviceType instance, ProtoBuf.ProtoReader reader)
    {
        var __enumValue2 = default(Garvevik.Types.DeviceType);
        var value = reader.ReadInt32();
        switch (value)
        {
            case 0:
                __enumValue2 = Garvevik.Types.DeviceType.Decoder;
                break;
            case 1:
                __enumValue2 = Garvevik.Types.DeviceType.Encoder;
                break;
            case 2:
                __enumValue2 = Garvevik.Types.DeviceType.None;
                break;
            default:
                reader.ThrowEnumException(typeof(Garvevik.Types.DeviceType), value);
                break;
        }

        return __enumValue2;
    }
    /// <summary>
    /// Writes a NetworkPort-to-NetworkStatus entry, with Port1 as key code 0 and Port2 as code 1.
    /// Any other port value goes to ThrowEnumException before the value is reached. The status is
    /// written as sub-item field 2 only when non-null.
    /// </summary>
    private static void Write(global::System.Collections.Generic.KeyValuePair<Garvevik.Types.NetworkPort, Garvevik.Types.NetworkStatus> instance, ProtoBuf.ProtoWriter writer)
    {
        var field = instance.Key;
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
        switch (field)
        {
            case Garvevik.Types.NetworkPort.Port1:
                ProtoBuf.ProtoWriter.WriteInt32(0, writer);
                break;
            case Garvevik.Types.NetworkPort.Port2:
                ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                break;
            default:
                ProtoBuf.ProtoWriter.ThrowEnumException(writer, field);
                break;
        }

        if (instance.Value is {} __value)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
            var __tok = ProtoBuf.ProtoWriter.StartSubItem(__value, writer);
            Write(__value, writer);
            ProtoBuf.ProtoWriter.EndSubItem(__tok, writer);
        }
    }
    /// <summary>
    /// Follows the same approach as the DecodeStreamId entry reader. Key and value start from the
    /// incoming pair, fields 1 and 2 update them, and a new pair is returned after the loop.
    /// </summary>
    private static global::System.Collections.Generic.KeyValuePair<Garvevik.Types.NetworkPort, Garvevik.Types.NetworkStatus> Read(global::System.Collections.Generic.KeyValuePair<Garvevik.Types.NetworkPort, Garvevik.Types.NetworkStatus> instance, ProtoBuf.ProtoReader reader)
    {
        var __keyField2 = default(Garvevik.Types.NetworkPort);
        var key = instance.Key;
        var __valueField2 = instance.Value;
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    // Only codes 0 and 1 are valid ports. Any other integer goes to
                    // ThrowEnumException.
                    var value = reader.ReadInt32();
                    switch (value)
                    {
                        case 0:
                            __keyField2 = Garvevik.Types.NetworkPort.Port1;
                            break;
                        case 1:
                            __keyField2 = Garvevik.Types.NetworkPort.Port2;
                            break;
                        default:
                            reader.ThrowEnumException(typeof(Garvevik.Types.NetworkPort), value);
                            break;
                    }

                    key = __keyField2;
                    break;
                case 2:
                    var __oldValue2 = __valueField2;
                    var __tok = ProtoBuf.ProtoReader.StartSubItem(reader);
                    var __newValue2 = Read(__oldValue2, reader);
                    ProtoBuf.ProtoReader.EndSubItem(__tok, reader);
                    // As in the other merges, only a non-null nested result replaces the value
                    // carried over from the incoming pair.
                    if (__newValue2 != null) __valueField2 = __newValue2;
                    break;
                default:
                    reader.SkipField();
                    break;
            }
        }

        instance = new global::System.Collections.Generic.KeyValuePair<Garvevik.Types.NetworkPort, Garvevik.Types.NetworkStatus>(key, __valueField2);
        return instance;
    }
    /// <summary>
    /// EncoderState codes are Initializing 0, Ready 1, AwaitingConnection 2, Encoding 3 and
    /// Recording 4, fixed by this switch and matched by the reader below.
    /// </summary>
    private static void Write(Garvevik.Types.EncoderState instance, ProtoBuf.ProtoWriter writer)
    {
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
        switch (instance)
        {
            case Garvevik.Types.EncoderState.Initializing:
                ProtoBuf.ProtoWriter.WriteInt32(0, writer);
                break;
            case Garvevik.Types.EncoderState.Ready:
                ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                break;
            case Garvevik.Types.EncoderState.AwaitingConnection:
                ProtoBuf.ProtoWriter.WriteInt32(2, writer);
                break;
            case Garvevik.Types.EncoderState.Encoding:
                ProtoBuf.ProtoWriter.WriteInt32(3, writer);
                break;
            case Garvevik.Types.EncoderState.Recording:
                ProtoBuf.ProtoWriter.WriteInt32(4, writer);
                break;
            default:
                ProtoBuf.ProtoWriter.ThrowEnumException(writer, instance);
                break;
        }
    }
    /// <summary>
    /// Reverses the EncoderState table; for example, 2 becomes AwaitingConnection. Negative codes
    /// and codes of 5 or more go to ThrowEnumException.
    /// </summary>
    private static Garvevik.Types.EncoderState Read(Garvevik.Types.EncoderState instance, ProtoBuf.ProtoReader reader)
    {
        var __enumValue2 = default(Garvevik.Types.EncoderState);
        var value = reader.ReadInt32();
        switch (value)
        {
            case 0:
                __enumValue2 = Garvevik.Types.EncoderState.Initializing;
                break;
            case 1:
                __enumValue2 = Garvevik.Types.EncoderState.Ready;
                break;
            case 2:
                __enumValue2 = Garvevik.Types.EncoderState.AwaitingConnection;
                break;
            case 3:
                __enumValue2 = Garvevik.Types.EncoderState.Encoding;
                break;
            case 4:
                __enumValue2 = Garvevik.Types.EncoderState.Recording;
                break;
            default:
                reader.ThrowEnumException(typeof(Garvevik.Types.EncoderState), value);
                break;
        }

        return __enumValue2;
    }
    /// <summary>
    /// Writes a DecodeStreamId-to-DecodeStreamData entry with the same key table as the
    /// DecodeStreamInfoPair entry writer, so a given stream id gets the same code in both entry
    /// kinds. Changing one table without the other would make the same id encode differently.
    /// </summary>
    private static void Write(global::System.Collections.Generic.KeyValuePair<Garvevik.Types.DecodeStreamId, Garvevik.Types.DecodeStreamData> instance, ProtoBuf.ProtoWriter writer)
    {
        var field = instance.Key;
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
        switch (field)
        {
            case Garvevik.Types.DecodeStreamId.None:
                ProtoBuf.ProtoWriter.WriteInt32(0, writer);
                break;
            case Garvevik.Types.DecodeStreamId.AudioBalance:
                ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                break;
            case Garvevik.Types.DecodeStreamId.AudioErrorConcealment:
                ProtoBuf.ProtoWriter.WriteInt32(2, writer);
                break;
            case Garvevik.Types.DecodeStreamId.AudioRecovery:
                ProtoBuf.ProtoWriter.WriteInt32(3, writer);
                break;
            case Garvevik.Types.DecodeStreamId.BufferUsageMeasuring:
                ProtoBuf.ProtoWriter.WriteInt32(4, writer);
                break;
            case Garvevik.Types.DecodeStreamId.LoadingMeasuring:
                ProtoBuf.ProtoWriter.WriteInt32(5, writer);
                break;
            case Garvevik.Types.DecodeStreamId.StatusChanges:
                ProtoBuf.ProtoWriter.WriteInt32(6, writer);
                break;
            case Garvevik.Types.DecodeStreamId.ScalingHistoryEdit:
                ProtoBuf.ProtoWriter.WriteInt32(7, writer);
                break;
            case Garvevik.Types.DecodeStreamId.ScalingHistoryLog:
                ProtoBuf.ProtoWriter.WriteInt32(8, writer);
                break;
            default:
                ProtoBuf.ProtoWriter.ThrowEnumException(writer, field);
                break;
        }

        // Field 2 carries the DecodeStreamData as a length-delimited sub-item and is omitted when
        // the value is null.
        if (instance.Value is {} __value)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
            var __tok = ProtoBuf.ProtoWriter.StartSubItem(__value, writer);
            Write(__value, writer);
            ProtoBuf.ProtoWriter.EndSubItem(__tok, writer);
        }
    }
}
