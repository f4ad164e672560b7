#pragma warning disable CS0612, CS1591
    public sealed partial class GarvevikServiceModelSerializer : ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Decodes a DeviceTimeZone from the current varint; every accepted case overwrites the
        /// incoming value before it is returned, following the same Read(value, source) shape as
        /// the other overloads here.
        /// </summary>
        private static global::Garvevik.Types.DeviceTimeZone Read(global::Garvevik.Types.DeviceTimeZone value, ProtoBuf.ProtoReader source)
        {
            // Reads only the varint payload, so the field header must already have been consumed
            // by the caller; otherwise the tag byte itself would be taken as the number.
            int raw = source.ReadInt32();
            // Accepts exactly 0 through 89 (90 values) and maps each to the enum member with the
            // same number; for example raw 37 yields (DeviceTimeZone)37, while raw 90 or -1 falls
            // through to the default branch.
            switch (raw)
            {
                case 0: value = (global::Garvevik.Types.DeviceTimeZone)0; break;
                case 1: value = (global::Garvevik.Types.DeviceTimeZone)1; break;
                case 2: value = (global::Garvevik.Types.DeviceTimeZone)2; break;
                case 3: value = (global::Garvevik.Types.DeviceTimeZone)3; break;
                case 4: value = (global::Garvevik.Types.DeviceTimeZone)4; break;
                case 5: value = (global::Garvevik.Types.DeviceTimeZone)5; break;
                case 6: value = (global::Garvevik.Types.DeviceTimeZone)6; break;
                case 7: value = (global::Garvevik.Types.DeviceTimeZone)7; break;
                case 8: value = (global::Garvevik.Types.DeviceTimeZone)8; break;
                case 9: value = (global::Garvevik.Types.DeviceTimeZone)9; break;
                case 10: value = (global::Garvevik.Types.DeviceTimeZone)10; break;
                case 11: value = (global::Garvevik.Types.DeviceTimeZone)11; break;
                case 12: value = (global::Garvevik.Types.DeviceTimeZone)12; break;
                case 13: value = (global::Garvevik.Types.DeviceTimeZone)13; break;
                case 14: value = (global::Garvevik.Types.DeviceTimeZone)14; break;
                case 15: value = (global::Garvevik.Types.DeviceTimeZone)15; break;
                case 16: value = (global::Garvevik.Types.DeviceTimeZone)16; break;
                case 17: value = (global::Garvevik.Types.DeviceTimeZone)17; break;
                case 18: value = (global::Garvevik.Types.DeviceTimeZone)18; break;
                case 19: value = (global::Garvevik.Types.DeviceTimeZone)19; break;
                case 20: value = (global::Garvevik.Types.DeviceTimeZone)20; break;
                case 21: value = (global::Garvevik.Types.DeviceTimeZone)21; break;
                case 22: value = (global::Garvevik.Types.DeviceTimeZone)22; break;
                case 23: value = (global::Garvevik.Types.DeviceTimeZone)23; break;
                case 24: value = (global::Garvevik.Types.DeviceTimeZone)24; break;
                case 25: value = (global::Garvevik.Types.DeviceTimeZone)25; break;
                case 26: value = (global::Garvevik.Types.DeviceTimeZone)26; break;
                case 27: value = (global::Garvevik.Types.DeviceTimeZone)27; break;
                case 28: value = (global::Garvevik.Types.DeviceTimeZone)28; break;
                case 29: value = (global::Garvevik.Types.DeviceTimeZone)29; break;
                case 30: value = (global::Garvevik.Types.DeviceTimeZone)30; break;
                case 31: value = (global::Garvevik.Types.DeviceTimeZone)31; break;
                case 32: value = (global::Garvevik.Types.DeviceTimeZone)32; break;
                case 33: value = (global::Garvevik.Types.DeviceTimeZone)33; break;
                case 34: value = (global::Garvevik.Types.DeviceTimeZone)34; break;
                case 35: value = (global::Garvevik.Types.DeviceTimeZone)35; break;
                case 36: value = (global::Garvevik.Types.DeviceTimeZone)36; break;
                case 37: value = (global::Garvevik.Types.DeviceTimeZone)37; break;
                case 38: value = (global::Garvevik.Types.DeviceTimeZone)38; break;
                case 39: value = (global::Garvevik.Types.DeviceTimeZone)39; break;
                case 40: value = (global::Garvevik.Types.DeviceTimeZone)40; break;
                case 41: value = (global::Garvevik.Types.DeviceTimeZone)41; break;
                case 42: value = (global::Garvevik.Types.DeviceTimeZone)42; break;
                case 43: value = (global::Garvevik.Types.DeviceTimeZone)43; break;
                case 44: value = (global::Garvevik.Types.DeviceTimeZone)44; break;
                case 45: value = (global::Garvevik.Types.DeviceTimeZone)45; break;
                case 46: value = (global::Garvevik.Types.DeviceTimeZone)46; break;
                case 47: value = (global::Garvevik.Types.DeviceTimeZone)47; break;
                case 48: value = (global::Garvevik.Types.DeviceTimeZone)48; break;
                case 49: value = (global::Garvevik.Types.DeviceTimeZone)49; break;
                case 50: value = (global::Garvevik.Types.DeviceTimeZone)50; break;
                case 51: value = (global::Garvevik.Types.DeviceTimeZone)51; break;
                case 52: value = (global::Garvevik.Types.DeviceTimeZone)52; break;
                case 53: value = (global::Garvevik.Types.DeviceTimeZone)53; break;
                case 54: value = (global::Garvevik.Types.DeviceTimeZone)54; break;
                case 55: value = (global::Garvevik.Types.DeviceTimeZone)55; break;
                case 56: value = (global::Garvevik.Types.DeviceTimeZone)56; break;
                case 57: value = (global::Garvevik.Types.DeviceTimeZone)57; break;
                case 58: value = (global::Garvevik.Types.DeviceTimeZone)58; break;
                case 59: value = (global::Garvevik.Types.DeviceTimeZone)59; break;
                case 60: value = (global::Garvevik.Types.DeviceTimeZone)60; break;
                case 61: value = (global::Garvevik.Types.DeviceTimeZone)61; break;
                case 62: value = (global::Garvevik.Types.DeviceTimeZone)62; break;
                case 63: value = (global::Garvevik.Types.DeviceTimeZone)63; break;
                case 64: value = (global::Garvevik.Types.DeviceTimeZone)64; break;
                case 65: value = (global::Garvevik.Types.DeviceTimeZone)65; break;
                case 66: value = (global::Garvevik.Types.DeviceTimeZone)66; break;
                case 67: value = (global::Garvevik.Types.DeviceTimeZone)67; break;
                case 68: value = (global::Garvevik.Types.DeviceTimeZone)68; break;
                case 69: value = (global::Garvevik.Types.DeviceTimeZone)69; break;
                case 70: value = (global::Garvevik.Types.DeviceTimeZone)70; break;
                case 71: value = (global::Garvevik.Types.DeviceTimeZone)71; break;
                case 72: value = (global::Garvevik.Types.DeviceTimeZone)72; break;
                case 73: value = (global::Garvevik.Types.DeviceTimeZone)73; break;
                case 74: value = (global::Garvevik.Types.DeviceTimeZone)74; break;
                case 75: value = (global::Garvevik.Types.DeviceTimeZone)75; break;
                case 76: value = (global::Garvevik.Types.DeviceTimeZone)76; break;
                case 77: value = (global::Garvevik.Types.DeviceTimeZone)77; break;
                case 78: value = (global::Garvevik.Types.DeviceTimeZone)78; break;
                case 79: value = (global::Garvevik.Types.DeviceTimeZone)79; break;
                case 80: value = (global::Garvevik.Types.DeviceTimeZone)80; break;
                case 81: value = (global::Garvevik.Types.DeviceTimeZone)81; break;
                case 82: value = (global::Garvevik.Types.DeviceTimeZone)82; break;
                case 83: value = (global::Garvevik.Types.DeviceTimeZone)83; break;
                case 84: value = (global::Garvevik.Types.DeviceTimeZone)84; break;
                case 85: value = (global::Garvevik.Types.DeviceTimeZone)85; break;
                case 86: value = (global::Garvevik.Types.DeviceTimeZone)86; break;
                case 87: value = (global::Garvevik.Types.DeviceTimeZone)87; break;
                case 88: value = (global::Garvevik.Types.DeviceTimeZone)88; break;
                case 89: value = (global::Garvevik.Types.DeviceTimeZone)89; break;
                // protobuf-net's ThrowEnumException raises an exception naming the type and the
                // raw number, so an out-of-range value stops deserialization instead of producing
                // a DeviceTimeZone outside 0–89.
                default: source.ThrowEnumException(typeof(global::Garvevik.Types.DeviceTimeZone), raw); break;
            }
            return value;
        }
        /// <summary>
        /// Encodes a StreamAction as field 1 with varint wire type, writing the same number the
        /// member holds.
        /// </summary>
        private static void Write(global::Garvevik.Types.StreamAction value, ProtoBuf.ProtoWriter dest)
        {
            // The header for field 1 with wire type Variant is the single tag byte (1 << 3) | 0 =
            // 0x08; it is written before the switch, so an invalid value throws after the header
            // has already reached dest.
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
            // Only members 0, 1 and 2 are written; for example (StreamAction)2 produces the bytes
            // 0x08 0x02.
            switch (value)
            {
                case (global::Garvevik.Types.StreamAction)0: ProtoBuf.ProtoWriter.WriteInt32(0, dest); break;
                case (global::Garvevik.Types.StreamAction)1: ProtoBuf.ProtoWriter.WriteInt32(1, dest); break;
                case (global::Garvevik.Types.StreamAction)2: ProtoBuf.ProtoWriter.WriteInt32(2, dest); break;
                // Any other number, such as a value cast from 3, is refused by ThrowEnumException
                // rather than written as an unrecognised varint.
                default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, value); break;
            }
        }
        /// <summary>
        /// Reads the value part only: one varint, accepted if it is 0, 1 or 2, without reading the
        /// field-1 header that the StreamAction writer emits.
        /// </summary>
        private static global::Garvevik.Types.StreamAction Read(global::Garvevik.Types.StreamAction value, ProtoBuf.ProtoReader source)
        {
            int raw = source.ReadInt32();
            switch (raw)
            {
                case 0: value = (global::Garvevik.Types.StreamAction)0; break;
                case 1: value = (global::Garvevik.Types.StreamAction)1; break;
                case 2: value = (global::Garvevik.Types.StreamAction)2; break;
                // Out-of-range input such as raw 5 throws, so decoded StreamAction values stay
                // inside the same 0–2 range the writer accepts.
                default: source.ThrowEnumException(typeof(global::Garvevik.Types.StreamAction), raw); break;
            }
            return value;
        }
        /// <summary>
        /// Encodes one DecodeStreamId/DecodingStreamStatistics pair as a small message with the key
        /// in field 1 and the statistics in field 2, key first.
        /// </summary>
        private static void Write(global::System.Collections.Generic.KeyValuePair<global::Garvevik.Types.DecodeStreamId, global::Garvevik.Types.DecodingStreamStatistics> value, ProtoBuf.ProtoWriter dest)
        {
            // The key is an enum value, so it cannot be null and is written on every call,
            // including when it equals 0.
            global::Garvevik.Types.DecodeStreamId tmp0 = value.Key;
            // Same 0x08 tag as the enum writers; the key range here is 0–8, so key 5 yields the
            // bytes 0x08 0x05.
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
            switch (tmp0)
            {
                case (global::Garvevik.Types.DecodeStreamId)0: ProtoBuf.ProtoWriter.WriteInt32(0, dest); break;
                case (global::Garvevik.Types.DecodeStreamId)1: ProtoBuf.ProtoWriter.WriteInt32(1, dest); break;
                case (global::Garvevik.Types.DecodeStreamId)2: ProtoBuf.ProtoWriter.WriteInt32(2, dest); break;
                case (global::Garvevik.Types.DecodeStreamId)3: ProtoBuf.ProtoWriter.WriteInt32(3, dest); break;
                case (global::Garvevik.Types.DecodeStreamId)4: ProtoBuf.ProtoWriter.WriteInt32(4, dest); break;
                case (global::Garvevik.Types.DecodeStreamId)5: ProtoBuf.ProtoWriter.WriteInt32(5, dest); break;
                case (global::Garvevik.Types.DecodeStreamId)6: ProtoBuf.ProtoWriter.WriteInt32(6, dest); break;
                case (global::Garvevik.Types.DecodeStreamId)7: ProtoBuf.ProtoWriter.WriteInt32(7, dest); break;
                case (global::Garvevik.Types.DecodeStreamId)8: ProtoBuf.ProtoWriter.WriteInt32(8, dest); break;
                // A key outside 0–8 throws after its header is written, leaving dest holding a
                // partial pair.
                default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, tmp0); break;
            }
            // The statistics value is a reference and may be null, which the check below handles.
            global::Garvevik.Types.DecodingStreamStatistics tmp2 = value.Value;
            // A null Value omits field 2 entirely; when read back, the missing field leaves
            // whatever value was passed into the pair Read in place.
            if ((object)tmp2 != null)
            {
                // Field 2 with wire type String (length-delimited) has the tag byte (2 << 3) | 2 =
                // 0x12.
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
                // StartSubItem opens the length-prefixed region for the nested statistics; the
                // returned token must be handed to EndSubItem on the same writer to complete that
                // region.
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(tmp2, dest);
                // Calls the DecodingStreamStatistics overload of Write, which writes the nested
                // fields inside the open sub-item.
                Write(tmp2, dest);
                // Closing must come after the nested Write and before any later field, so that the
                // recorded length covers exactly the nested bytes.
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }
        /// <summary>
        /// Decodes a pair by looping over field headers, so fields may arrive in any order or
        /// repeat; the incoming pair supplies the starting key and statistics for anything absent.
        /// </summary>
        private static global::System.Collections.Generic.KeyValuePair<global::Garvevik.Types.DecodeStreamId, global::Garvevik.Types.DecodingStreamStatistics> Read(global::System.Collections.Generic.KeyValuePair<global::Garvevik.Types.DecodeStreamId, global::Garvevik.Types.DecodingStreamStatistics> value, ProtoBuf.ProtoReader source)
        {
            // Starting from the caller's pair means input with no field 1 keeps value.Key, for
            // example DecodeStreamId 0 when a default pair is passed in.
            global::Garvevik.Types.DecodeStreamId tmp = value.Key;
            global::Garvevik.Types.DecodingStreamStatistics tmp0 = value.Value;
            int fieldNumber;
            // ReadFieldHeader returns 0 at the end of the current sub-item or stream, which ends
            // the loop; each pass handles exactly one field.
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    // Key field: if it appears twice, the later occurrence overwrites tmp, so the
                    // last key read wins.
                    case 1:
                        global::Garvevik.Types.DecodeStreamId tmp2;
                        // The varint follows the header that ReadFieldHeader already consumed, the
                        // same layout the enum-only Read overloads expect from their callers.
                        int raw = source.ReadInt32();
                        switch (raw)
                        {
                            case 0: tmp2 = (global::Garvevik.Types.DecodeStreamId)0; break;
                            case 1: tmp2 = (global::Garvevik.Types.DecodeStreamId)1; break;
                            case 2: tmp2 = (global::Garvevik.Types.DecodeStreamId)2; break;
                            case 3: tmp2 = (global::Garvevik.Types.DecodeStreamId)3; break;
                            case 4: tmp2 = (global::Garvevik.Types.DecodeStreamId)4; break;
                            case 5: tmp2 = (global::Garvevik.Types.DecodeStreamId)5; break;
                            case 6: tmp2 = (global::Garvevik.Types.DecodeStreamId)6; break;
                            case 7: tmp2 = (global::Garvevik.Types.DecodeStreamId)7; break;
                            case 8: tmp2 = (global::Garvevik.Types.DecodeStreamId)8; break;
                            default:
                                // tmp2 is given a value before ThrowEnumException because C#
                                // definite assignment treats the call as one that may return, and
                                // tmp2 is read right after the switch.
                                tmp2 = default(global::Garvevik.Types.DecodeStreamId);
                                source.ThrowEnumException(typeof(global::Garvevik.Types.DecodeStreamId), raw);
                                break;
                        }
                        // Copies the key out of the case-local variable so it survives to the
                        // construction of the result pair.
                        tmp = tmp2;
                        break;
                    case 2:
                        global::Garvevik.Types.DecodingStreamStatistics tmp4;
                        // StartSubItem reads the length prefix and limits the reader to the nested
                        // message; the token pairs with the EndSubItem call below.
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                        // The statistics collected so far in tmp0 are passed in, so a repeated
                        // field 2 or a caller-supplied Value is handed to the nested Read instead
                        // of being ignored.
                        tmp4 = Read(tmp0, source);
                        // EndSubItem must follow the nested Read so the reader returns to the
                        // outer pair's remaining fields after the nested bytes.
                        ProtoBuf.ProtoReader.EndSubItem(token, source);
                        // A null result from the nested Read leaves the previous statistics in
                        // place instead of clearing them.
                        if ((object)tmp4 != null)
                        {
                            tmp0 = tmp4;
                        }
                        break;
                    default:
                        // Unknown field numbers, for example a field 3, are skipped according to
                        // their wire type so the loop can continue with later fields.
                        source.SkipField();
                        break;
                }
            }
            // KeyValuePair cannot be changed after construction, so a new pair is built from the
            // collected key and statistics and returned through the reassigned parameter.
            value = new global::System.Collections.Generic.KeyValuePair<global::Garvevik.Types.DecodeStreamId, global::Garvevik.Types.DecodingStreamStatistics>(tmp, tmp0);
            return value;
        }
        /// <summary>
        /// Encodes a StreamingProtocol as a field-1 varint; only 0 and 1 are accepted, so 1 becomes
        /// the bytes 0x08 0x01.
        /// </summary>
        private static void Write(global::Garvevik.Types.StreamingProtocol value, ProtoBuf.ProtoWriter dest)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
            switch (value)
            {
                case (global::Garvevik.Types.StreamingProtocol)0: ProtoBuf.ProtoWriter.WriteInt32(0, dest); break;
                case (global::Garvevik.Types.StreamingProtocol)1: ProtoBuf.ProtoWriter.WriteInt32(1, dest); break;
                // Any other number throws after the header has been written.
                default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, value); break;
            }
        }
        /// <summary>
        /// Reads the varint only and accepts 0 or 1, the same two values the StreamingProtocol
        /// writer emits.
        /// </summary>
        private static global::Garvevik.Types.StreamingProtocol Read(global::Garvevik.Types.StreamingProtocol value, ProtoBuf.ProtoReader source)
        {
            int raw = source.ReadInt32();
            switch (raw)
            {
                case 0: value = (global::Garvevik.Types.StreamingProtocol)0; break;
                case 1: value = (global::Garvevik.Types.StreamingProtocol)1; break;
                // Raw 2 or any negative number ends here and is refused.
                default: source.ThrowEnumException(typeof(global::Garvevik.Types.StreamingProtocol), raw); break;
            }
            return value;
        }
        /// <summary>
        /// Writes a standalone DecodeStreamId behind a field-1 header, using the same 0–8 switch
        /// that the pair writer applies to its key.
        /// </summary>
        private static void Write(global::Garvevik.Types.DecodeStreamId value, ProtoBuf.ProtoWriter dest)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
            switch (value)
            {
                case (global::Garvevik.Types.DecodeStreamId)0: ProtoBuf.ProtoWriter.WriteInt32(0, dest); break;
                case (global::Garvevik.Types.DecodeStreamId)1: ProtoBuf.ProtoWriter.WriteInt32(1, dest); break;
                case (global::Garvevik.Types.DecodeStreamId)2: ProtoBuf.ProtoWriter.WriteInt32(2, dest); break;
                case (global::Garvevik.Types.DecodeStreamId)3: ProtoBuf.ProtoWriter.WriteInt32(3, dest); break;
                case (global::Garvevik.Types.DecodeStreamId)4: ProtoBuf.ProtoWriter.WriteInt32(4, dest); break;
                case (global::Garvevik.Types.DecodeStreamId)5: ProtoBuf.ProtoWriter.WriteInt32(5, dest); break;
                case (global::Garvevik.Types.DecodeStreamId)6: ProtoBuf.ProtoWriter.WriteInt32(6, dest); break;
                case (global::Garvevik.Types.DecodeStreamId)7: ProtoBuf.ProtoWriter.WriteInt32(7, dest); break;
                case (global::Garvevik.Types.DecodeStreamId)8: ProtoBuf.ProtoWriter.WriteInt32(8, dest); break;
                // A number outside 0–8, such as 9, throws instead of being written.
                default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, value); break;
            }
        }
        /// <summary>
        /// Reads a standalone DecodeStreamId varint in the range 0–8; because value is a parameter
        /// it is already assigned, so the default branch needs no extra assignment before the
        /// return.
        /// </summary>
        private static global::Garvevik.Types.DecodeStreamId Read(global::Garvevik.Types.DecodeStreamId value, ProtoBuf.ProtoReader source)
        {
            int raw = source.ReadInt32();
            switch (raw)
            {
                case 0: value = (global::Garvevik.Types.DecodeStreamId)0; break;
                case 1: value = (global::Garvevik.Types.DecodeStreamId)1; break;
                case 2: value = (global::Garvevik.Types.DecodeStreamId)2; break;
                case 3: value = (global::Garvevik.Types.DecodeStreamId)3; break;
                case 4: value = (global::Garvevik.Types.DecodeStreamId)4; break;
                case 5: value = (global::Garvevik.Types.DecodeStreamId)5; break;
                case 6: value = (global::Garvevik.Types.DecodeStreamId)6; break;
                case 7: value = (global::Garvevik.Types.DecodeStreamId)7; break;
                case 8: value = (global::Garvevik.Types.DecodeStreamId)8; break;
                // Raw 9 or above, or any negative number, is refused here.
                default: source.ThrowEnumException(typeof(global::Garvevik.Types.DecodeStreamId), raw); break;
            }
            return value;
        }
        /// <summary>
        /// Encodes a ResultValue, the widest writer in this section, accepting 0 through 17 (18
        /// values) as a field-1 varint; for example 17 becomes the bytes 0x08 0x11.
        /// </summary>
        private static void Write(global::Garvevik.Types.ResultValue value, ProtoBuf.ProtoWriter dest)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
            switch (value)
            {
                case (global::Garvevik.Types.ResultValue)0: ProtoBuf.ProtoWriter.WriteInt32(0, dest); break;
                case (global::Garvevik.Types.ResultValue)1: ProtoBuf.ProtoWriter.WriteInt32(1, dest); break;
                case (global::Garvevik.Types.ResultValue)2: ProtoBuf.ProtoWriter.WriteInt32(2, dest); break;
                case (global::Garvevik.Types.ResultValue)3: ProtoBuf.ProtoWriter.WriteInt32(3, dest); break;
                case (global::Garvevik.Types.ResultValue)4: ProtoBuf.ProtoWriter.WriteInt32(4, dest); break;
                case (global::Garvevik.Types.ResultValue)5: ProtoBuf.ProtoWriter.WriteInt32(5, dest); break;
                case (global::Garvevik.Types.ResultValue)6: ProtoBuf.ProtoWriter.WriteInt32(6, dest); break;
                case (global::Garvevik.Types.ResultValue)7: ProtoBuf.ProtoWriter.WriteInt32(7, dest); break;
                case (global::Garvevik.Types.ResultValue)8: ProtoBuf.ProtoWriter.WriteInt32(8, dest); break;
                case (global::Garvevik.Types.ResultValue)9: ProtoBuf.ProtoWriter.WriteInt32(9, dest); break;
                case (global::Garvevik.Types.ResultValue)10: ProtoBuf.ProtoWriter.WriteInt32(10, dest); break;
                case (global::Garvevik.Types.ResultValue)11: ProtoBuf.ProtoWriter.WriteInt32(11, dest); break;
                case (global::Garvevik.Types.ResultValue)12: ProtoBuf.ProtoWriter.WriteInt32(12, dest); break;
                case (global::Garvevik.Types.ResultValue)13: ProtoBuf.ProtoWriter.WriteInt32(13, dest); break;
                case (global::Garvevik.Types.ResultValue)14: ProtoBuf.ProtoWriter.WriteInt32(14, dest); break;
                case (global::Garvevik.Types.ResultValue)15: ProtoBuf.ProtoWriter.WriteInt32(15, dest); break;
                case (global::Garvevik.Types.ResultValue)16: ProtoBuf.ProtoWriter.WriteInt32(16, dest); break;
                case (global::Garvevik.Types.ResultValue)17: ProtoBuf.ProtoWriter.WriteInt32(17, dest); break;
                // Numbers above 17 or below 0 throw instead of being written.
                default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, value); break;
            }
        }
        /// <summary>
        /// Reads a ResultValue varint and accepts the same 0–17 range the ResultValue writer emits,
        /// so a written member reads back as the same member.
        /// </summary>
        private static global::Garvevik.Types.ResultValue Read(global::Garvevik.Types.ResultValue value, ProtoBuf.ProtoReader source)
        {
            int raw = source.ReadInt32();
            switch (raw)
            {
                case 0: value = (global::Garvevik.Types.ResultValue)0; break;
                case 1: value = (global::Garvevik.Types.ResultValue)1; break;
                case 2: value = (global::Garvevik.Types.ResultValue)2; break;
                case 3: value = (global::Garvevik.Types.ResultValue)3; break;
                case 4: value = (global::Garvevik.Types.ResultValue)4; break;
                case 5: value = (global::Garvevik.Types.ResultValue)5; break;
                case 6: value = (global::Garvevik.Types.ResultValue)6; break;
                case 7: value = (global::Garvevik.Types.ResultValue)7; break;
                case 8: value = (global::Garvevik.Types.ResultValue)8; break;
                case 9: value = (global::Garvevik.Types.ResultValue)9; break;
                case 10: value = (global::Garvevik.Types.ResultValue)10; break;
                case 11: value = (global::Garvevik.Types.ResultValue)11; break;
                case 12: value = (global::Garvevik.Types.ResultValue)12; break;
                case 13: value = (global::Garvevik.Types.ResultValue)13; break;
                case 14: value = (global::Garvevik.Types.ResultValue)14; break;
                case 15: value = (global::Garvevik.Types.ResultValue)15; break;
                case 16: value = (global::Garvevik.Types.ResultValue)16; break;
                case 17: value = (global::Garvevik.Types.ResultValue)17; break;
                // Raw 18, for example, lands here and throws, so no ResultValue is returned for
                // it.
                default: source.ThrowEnumException(typeof(global::Garvevik.Types.ResultValue), raw); break;
            }
            return value;
        }
    }
#pragma warning restore CS0612, CS1591
