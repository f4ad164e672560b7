/*
 * Converts a group of settings and status objects to and from the protocol buffers wire format,
 * using protobuf-net's ProtoWriter and ProtoReader, with one static Write and Read overload per
 * type. Each Write first rejects subclasses. It then emits fields in field-number order, skipping
 * any that hold their default: zero, false, null, or the enum member that Read maps from wire
 * value 0. Nested objects are written as length-delimited sub-items by calling the overload for
 * the nested type between StartSubItem and EndSubItem, and the Read side brackets its nested Read
 * the same way. Each Read loops over field headers until the reader reports 0, creates its target
 * object only when none was passed in, registers it with NoteObject, skips unknown field numbers
 * and never returns null. The only state shared between calls is the position of the writer or
 * reader, so every StartSubItem must be matched by its EndSubItem in nesting order.
 */
using System;

using ProtoBuf.Meta;

#pragma warning disable 1591

    
    
    public sealed partial class GarvevikServiceModelSerializer : ProtoBuf.Meta.TypeModel
    {
        
        /// <summary>
        /// Writes an EncodingData as fields 1 to 6, each only when it differs from its default, so
        /// an instance holding only defaults adds no bytes inside its enclosing message. a must not
        /// be null, because a.GetType() is the first thing evaluated.
        /// </summary>
        private static void Write(global::Garvevik.Types.EncodingData a, global::ProtoBuf.ProtoWriter b)
        {
            // Only the exact EncodingData type is accepted. A derived instance would otherwise be
            // written as the base type and its extra members dropped without notice, so
            // ThrowUnexpectedSubtype is called instead.
            if ((a.GetType() != typeof(global::Garvevik.Types.EncodingData)))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.Types.EncodingData), a.GetType());
            }
            global::Garvevik.Types.FrameSizeOrigin val = a.FrameSizeOrigin;
            // UseInputFrame is the member Read produces from wire value 0, so it is left off the
            // wire. A reader that never sees field 1 keeps whatever FrameSizeOrigin its target
            // already holds.
            if ((val != global::Garvevik.Types.FrameSizeOrigin.UseInputFrame))
            {
                // Field 1 as a varint gives the tag byte (1 << 3) | 0 = 8. The switch then writes
                // the member's integer value, and any value outside the named members goes to
                // ThrowEnumException.
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, b);
                switch (val)
                {
                    case global::Garvevik.Types.FrameSizeOrigin.UseInputFrame:
                        ProtoBuf.ProtoWriter.WriteInt32(((int)(global::Garvevik.Types.FrameSizeOrigin.UseInputFrame)), b);
                        break;
                    case global::Garvevik.Types.FrameSizeOrigin.UseExplicit:
                        ProtoBuf.ProtoWriter.WriteInt32(((int)(global::Garvevik.Types.FrameSizeOrigin.UseExplicit)), b);
                        break;
                    default:
                        ProtoBuf.ProtoWriter.ThrowEnumException(b, val);
                        break;
                }
            }
            global::Garvevik.Types.Size val2 = a.FrameSize;
            if ((null != val2))
            {
                // Field 2 with the length-delimited wire type gives the tag (2 << 3) | 2 = 18. A
                // null FrameSize is left out entirely rather than written as an empty sub-message.
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, b);
                // The token from StartSubItem is what EndSubItem needs to close the
                // length-prefixed block after the nested Write returns. Swapping or skipping
                // either call breaks the framing of the enclosing message.
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(val2, b);
                GarvevikServiceModelSerializer.Write(val2, b);
                ProtoBuf.ProtoWriter.EndSubItem(token, b);
            }
            global::Garvevik.Types.EncodingPreset val3 = a.Preset;
            // BetterSpeed is the member Read maps from wire value 0, so, like field 1, it is
            // omitted when it is the current value.
            if ((val3 != global::Garvevik.Types.EncodingPreset.BetterSpeed))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, b);
                switch (val3)
                {
                    case global::Garvevik.Types.EncodingPreset.BetterSpeed:
                        ProtoBuf.ProtoWriter.WriteInt32(((int)(global::Garvevik.Types.EncodingPreset.BetterSpeed)), b);
                        break;
                    case global::Garvevik.Types.EncodingPreset.BetterQuality:
                        ProtoBuf.ProtoWriter.WriteInt32(((int)(global::Garvevik.Types.EncodingPreset.BetterQuality)), b);
                        break;
                    default:
                        ProtoBuf.ProtoWriter.ThrowEnumException(b, val3);
                        break;
                }
            }
            global::Garvevik.Types.GroupOfPictures val4 = a.Gop;
            if ((null != val4))
            {
                // The Gop sub-message uses tag (4 << 3) | 2 = 34 and is handled by the
                // GroupOfPictures overload further down.
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, b);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(val4, b);
                GarvevikServiceModelSerializer.Write(val4, b);
                ProtoBuf.ProtoWriter.EndSubItem(token, b);
            }
            global::Garvevik.Types.RateControl val5 = a.RateControl;
            if ((null != val5))
            {
                // The RateControl sub-message goes out as field 5 with the same StartSubItem,
                // Write, EndSubItem sequence as fields 2 and 4.
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, b);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(val5, b);
                GarvevikServiceModelSerializer.Write(val5, b);
                ProtoBuf.ProtoWriter.EndSubItem(token, b);
            }
            int val6 = a.TargetBitrate;
            // A TargetBitrate of 0 is omitted. A value such as 5000 is written as tag 48, which is
            // (6 << 3) | 0, followed by its varint.
            if ((val6 != 0))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteInt32(val6, b);
            }
        }
        
        /// <summary>
        /// Fills a, or a new EncodingData when a is null, from the current message or sub-message,
        /// and returns it. Fields may arrive in any order or more than once. For scalar fields the
        /// last occurrence wins, because each one simply overwrites the property.
        /// </summary>
        private static global::Garvevik.Types.EncodingData Read(global::Garvevik.Types.EncodingData a, global::ProtoBuf.ProtoReader b)
        {
            // The enum results are staged in these locals, which are declared once for the whole
            // loop, before each is copied into its property.
            global::Garvevik.Types.FrameSizeOrigin val11 = default(global::Garvevik.Types.FrameSizeOrigin);
            global::Garvevik.Types.EncodingPreset val2 = default(global::Garvevik.Types.EncodingPreset);
            int num;
            // ReadFieldHeader returns the next field number, or 0 at the end of the data or of the
            // enclosing sub-item, which is what ends the loop.
            while (((num = b.ReadFieldHeader()) > 0))
            {
                int num2;
                switch (num)
                {
                    case 1:
                        // The target is created on the first field that arrives, so an instance
                        // passed in by the caller is filled in place. A new object is registered
                        // with NoteObject before any of its fields are set. Every case in every
                        // Read below repeats this check.
                        if ((null == a))
                        {
                            global::Garvevik.Types.EncodingData val = new global::Garvevik.Types.EncodingData();
                            ProtoBuf.ProtoReader.NoteObject(val, b);
                            a = val;
                        }
                        num2 = b.ReadInt32();
                        // Only wire values 0 and 1 are accepted. For example, reading 1 sets
                        // UseExplicit, while 2 or any negative number goes to ThrowEnumException.
                        switch (num2)
                        {
                            case 0:
                                val11 = global::Garvevik.Types.FrameSizeOrigin.UseInputFrame;
                                break;
                            case 1:
                                val11 = global::Garvevik.Types.FrameSizeOrigin.UseExplicit;
                                break;
                            default:
                                b.ThrowEnumException(typeof(global::Garvevik.Types.FrameSizeOrigin), num2);
                                break;
                        }
                        a.FrameSizeOrigin = val11;
                        continue;
                    case 2:
                        if ((null == a))
                        {
                            global::Garvevik.Types.EncodingData val3 = new global::Garvevik.Types.EncodingData();
                            ProtoBuf.ProtoReader.NoteObject(val3, b);
                            a = val3;
                        }
                        // The current FrameSize, which may be null, is passed to the nested Read
                        // while the reader sits inside the sub-item. StartSubItem and EndSubItem
                        // bound that call so its field loop stops at the sub-message boundary.
                        global::Garvevik.Types.Size arg19 = a.FrameSize;
                        ProtoBuf.SubItemToken token11 = ProtoBuf.ProtoReader.StartSubItem(b);
                        global::Garvevik.Types.Size val7 = GarvevikServiceModelSerializer.Read(arg19, b);
                        ProtoBuf.ProtoReader.EndSubItem(token11, b);
                        global::Garvevik.Types.Size val6 = val7;
                        // Only a non-null result replaces the property, so a null return leaves
                        // the previous FrameSize in place.
                        if ((null != val6))
                        {
                            a.FrameSize = val6;
                        }
                        continue;
                    case 3:
                        if ((null == a))
                        {
                            global::Garvevik.Types.EncodingData val4 = new global::Garvevik.Types.EncodingData();
                            ProtoBuf.ProtoReader.NoteObject(val4, b);
                            a = val4;
                        }
                        num2 = b.ReadInt32();
                        // Wire value 0 maps to BetterSpeed and 1 to BetterQuality. Any other
                        // number goes to ThrowEnumException.
                        switch (num2)
                        {
                            case 0:
                                val2 = global::Garvevik.Types.EncodingPreset.BetterSpeed;
                                break;
                            case 1:
                                val2 = global::Garvevik.Types.EncodingPreset.BetterQuality;
                                break;
                            default:
                                b.ThrowEnumException(typeof(global::Garvevik.Types.EncodingPreset), num2);
                                break;
                        }
                        a.Preset = val2;
                        continue;
                    case 4:
                        if ((null == a))
                        {
                            global::Garvevik.Types.EncodingData val5 = new global::Garvevik.Types.EncodingData();
                            ProtoBuf.ProtoReader.NoteObject(val5, b);
                            a = val5;
                        }
                        // Same merge-into-existing pattern as field 2: the current Gop is handed
                        // to the GroupOfPictures Read inside a bracketed sub-item.
                        global::Garvevik.Types.GroupOfPictures arg18 = a.Gop;
                        ProtoBuf.SubItemToken token10 = ProtoBuf.ProtoReader.StartSubItem(b);
                        global::Garvevik.Types.GroupOfPictures val10 = GarvevikServiceModelSerializer.Read(arg18, b);
                        ProtoBuf.ProtoReader.EndSubItem(token10, b);
                        global::Garvevik.Types.GroupOfPictures val9 = val10;
                        if ((null != val9))
                        {
                            a.Gop = val9;
                        }
                        continue;
                    case 5:
                        if ((null == a))
                        {
                            global::Garvevik.Types.EncodingData val8 = new global::Garvevik.Types.EncodingData();
                            ProtoBuf.ProtoReader.NoteObject(val8, b);
                            a = val8;
                        }
                        // Same sub-item pattern again, this time for RateControl, whose nested
                        // Read receives the existing value.
                        global::Garvevik.Types.RateControl arg17 = a.RateControl;
                        ProtoBuf.SubItemToken token9 = ProtoBuf.ProtoReader.StartSubItem(b);
                        global::Garvevik.Types.RateControl val14 = GarvevikServiceModelSerializer.Read(arg17, b);
                        ProtoBuf.ProtoReader.EndSubItem(token9, b);
                        global::Garvevik.Types.RateControl val13 = val14;
                        if ((null != val13))
                        {
                            a.RateControl = val13;
                        }
                        continue;
                    case 6:
                        if ((null == a))
                        {
                            global::Garvevik.Types.EncodingData val15 = new global::Garvevik.Types.EncodingData();
                            ProtoBuf.ProtoReader.NoteObject(val15, b);
                            a = val15;
                        }
                        // Read as a plain int32 varint to match WriteInt32 in Write. A zero on the
                        // wire is accepted and stored, even though Write never emits one.
                        num2 = b.ReadInt32();
                        a.TargetBitrate = num2;
                        continue;
                    // An unknown field number is consumed by SkipField according to its wire type,
                    // so extra fields in the data do not stop the read. The instance is still
                    // created here, so a message made only of unknown fields still yields an
                    // EncodingData.
                    default:
                        if ((null == a))
                        {
                            global::Garvevik.Types.EncodingData val16 = new global::Garvevik.Types.EncodingData();
                            ProtoBuf.ProtoReader.NoteObject(val16, b);
                            a = val16;
                        }
                        b.SkipField();
                        continue;
                }
            }
            // A zero-length message never enters the loop, and this is where its instance is
            // created. That is why Read never returns null, and why a caller that passes null gets
            // an object with only the values the constructor sets.
            if ((null == a))
            {
                global::Garvevik.Types.EncodingData val17 = new global::Garvevik.Types.EncodingData();
                ProtoBuf.ProtoReader.NoteObject(val17, b);
                a = val17;
            }
            return a;
        }
        
        /// <summary>
        /// Writes encoder statistics as six varint fields: the state enum as field 1 and five
        /// 64-bit counters as fields 2 to 6, each skipped when zero. For example, with CurrentState
        /// Encoding, ElapsedTime 0 and TotalFrameCount 300, only fields 1 and 6 appear.
        /// </summary>
        private static void Write(global::Garvevik.Types.EncodingStreamStatistics a, global::ProtoBuf.ProtoWriter b)
        {
            if ((a.GetType() != typeof(global::Garvevik.Types.EncodingStreamStatistics)))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.Types.EncodingStreamStatistics), a.GetType());
            }
            global::Garvevik.Types.EncoderState val = a.CurrentState;
            // Initializing is the member Read maps from 0, so statistics still in that state carry
            // no field 1 at all.
            if ((val != global::Garvevik.Types.EncoderState.Initializing))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, b);
                // Read maps wire values 0 to 4 back to the five members, in the order they are
                // listed here. Any other value goes to ThrowEnumException.
                switch (val)
                {
                    case global::Garvevik.Types.EncoderState.Initializing:
                        ProtoBuf.ProtoWriter.WriteInt32(((int)(global::Garvevik.Types.EncoderState.Initializing)), b);
                        break;
                    case global::Garvevik.Types.EncoderState.Ready:
                        ProtoBuf.ProtoWriter.WriteInt32(((int)(global::Garvevik.Types.EncoderState.Ready)), b);
                        break;
                    case global::Garvevik.Types.EncoderState.AwaitingConnection:
                        ProtoBuf.ProtoWriter.WriteInt32(((int)(global::Garvevik.Types.EncoderState.AwaitingConnection)), b);
                        break;
                    case global::Garvevik.Types.EncoderState.Encoding:
                        ProtoBuf.ProtoWriter.WriteInt32(((int)(global::Garvevik.Types.EncoderState.Encoding)), b);
                        break;
                    case global::Garvevik.Types.EncoderState.Recording:
                        ProtoBuf.ProtoWriter.WriteInt32(((int)(global::Garvevik.Types.EncoderState.Recording)), b);
                        break;
                    default:
                        ProtoBuf.ProtoWriter.ThrowEnumException(b, val);
                        break;
                }
            }
            // The counters are written with WriteInt64 as plain varints. An ElapsedTime of 1000,
            // for instance, becomes tag 16 followed by two varint bytes.
            long val2 = a.ElapsedTime;
            if ((val2 != 0))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteInt64(val2, b);
            }
            long val3 = a.BitCountInLastSecond;
            if ((val3 != 0))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteInt64(val3, b);
            }
            long val4 = a.FrameCountInLastSecond;
            if ((val4 != 0))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteInt64(val4, b);
            }
            long val5 = a.TotalBitCount;
            if ((val5 != 0))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteInt64(val5, b);
            }
            long val6 = a.TotalFrameCount;
            if ((val6 != 0))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteInt64(val6, b);
            }
        }
        
        /// <summary>
        /// Mirrors the statistics Write: field 1 goes through the five-member enum mapping, and
        /// fields 2 to 6 are read as Int64 varints and stored directly on the matching properties.
        /// </summary>
        private static global::Garvevik.Types.EncodingStreamStatistics Read(global::Garvevik.Types.EncodingStreamStatistics a, global::ProtoBuf.ProtoReader b)
        {
            global::Garvevik.Types.EncoderState val2 = default(global::Garvevik.Types.EncoderState);
            int num;
            while (((num = b.ReadFieldHeader()) > 0))
            {
                int num2;
                long num3;
                switch (num)
                {
                    case 1:
                        if ((null == a))
                        {
                            global::Garvevik.Types.EncodingStreamStatistics val = new global::Garvevik.Types.EncodingStreamStatistics();
                            ProtoBuf.ProtoReader.NoteObject(val, b);
                            a = val;
                        }
                        num2 = b.ReadInt32();
                        // Values 0 to 4 are the only accepted EncoderState numbers. A 5 or a
                        // negative number goes to ThrowEnumException.
                        switch (num2)
                        {
                            case 0:
                                val2 = global::Garvevik.Types.EncoderState.Initializing;
                                break;
                            case 1:
                                val2 = global::Garvevik.Types.EncoderState.Ready;
                                break;
                            case 2:
                                val2 = global::Garvevik.Types.EncoderState.AwaitingConnection;
                                break;
                            case 3:
                                val2 = global::Garvevik.Types.EncoderState.Encoding;
                                break;
                            case 4:
                                val2 = global::Garvevik.Types.EncoderState.Recording;
                                break;
                            default:
                                b.ThrowEnumException(typeof(global::Garvevik.Types.EncoderState), num2);
                                break;
                        }
                        a.CurrentState = val2;
                        continue;
                    case 2:
                        if ((null == a))
                        {
                            global::Garvevik.Types.EncodingStreamStatistics val3 = new global::Garvevik.Types.EncodingStreamStatistics();
                            ProtoBuf.ProtoReader.NoteObject(val3, b);
                            a = val3;
                        }
                        // ReadInt64 reads back the varint that WriteInt64 produced. The value is
                        // stored as read, with no range check against the other counters.
                        num3 = b.ReadInt64();
                        a.ElapsedTime = num3;
                        continue;
                    case 3:
                        if ((null == a))
                        {
                            global::Garvevik.Types.EncodingStreamStatistics val4 = new global::Garvevik.Types.EncodingStreamStatistics();
                            ProtoBuf.ProtoReader.NoteObject(val4, b);
                            a = val4;
                        }
                        num3 = b.ReadInt64();
                        a.BitCountInLastSecond = num3;
                        continue;
                    case 4:
                        if ((null == a))
                        {
                            global::Garvevik.Types.EncodingStreamStatistics val5 = new global::Garvevik.Types.EncodingStreamStatistics();
                            ProtoBuf.ProtoReader.NoteObject(val5, b);
                            a = val5;
                        }
                        num3 = b.ReadInt64();
                        a.FrameCountInLastSecond = num3;
                        continue;
                    case 5:
                        if ((null == a))
                        {
                            global::Garvevik.Types.EncodingStreamStatistics val6 = new global::Garvevik.Types.EncodingStreamStatistics();
                            ProtoBuf.ProtoReader.NoteObject(val6, b);
                            a = val6;
                        }
                        num3 = b.ReadInt64();
                        a.TotalBitCount = num3;
                        continue;
                    case 6:
                        if ((null == a))
                        {
                            global::Garvevik.Types.EncodingStreamStatistics val7 = new global::Garvevik.Types.EncodingStreamStatistics();
                            ProtoBuf.ProtoReader.NoteObject(val7, b);
                            a = val7;
                        }
                        num3 = b.ReadInt64();
                        a.TotalFrameCount = num3;
                        continue;
                    // Unknown fields are skipped exactly as in the EncodingData Read, and the
                    // target is still created so the result is non-null.
                    default:
                        if ((null == a))
                        {
                            global::Garvevik.Types.EncodingStreamStatistics val8 = new global::Garvevik.Types.EncodingStreamStatistics();
                            ProtoBuf.ProtoReader.NoteObject(val8, b);
                            a = val8;
                        }
                        b.SkipField();
                        continue;
                }
            }
            // Covers the empty-message case: with no fields read, a fresh EncodingStreamStatistics
            // is created and registered here.
            if ((null == a))
            {
                global::Garvevik.Types.EncodingStreamStatistics val9 = new global::Garvevik.Types.EncodingStreamStatistics();
                ProtoBuf.ProtoReader.NoteObject(val9, b);
                a = val9;
            }
            return a;
        }
        
        /// <summary>
        /// Writes a GeneralData as the partition choice in field 1, six Int64 mark values in fields
        /// 2 to 7 and an optional SystemTime sub-message in field 8, each omitted when it holds its
        /// default.
        /// </summary>
        private static void Write(global::Garvevik.Types.GeneralData a, global::ProtoBuf.ProtoWriter b)
        {
            if ((a.GetType() != typeof(global::Garvevik.Types.GeneralData)))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.Types.GeneralData), a.GetType());
            }
            global::Garvevik.Types.PartitionSelect val = a.BootPartition;
            // Running is the member Read maps from 0, so it is not written. Only Restore produces
            // a field 1.
            if ((val != global::Garvevik.Types.PartitionSelect.Running))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, b);
                switch (val)
                {
                    case global::Garvevik.Types.PartitionSelect.Running:
                        ProtoBuf.ProtoWriter.WriteInt32(((int)(global::Garvevik.Types.PartitionSelect.Running)), b);
                        break;
                    case global::Garvevik.Types.PartitionSelect.Restore:
                        ProtoBuf.ProtoWriter.WriteInt32(((int)(global::Garvevik.Types.PartitionSelect.Restore)), b);
                        break;
                    default:
                        ProtoBuf.ProtoWriter.ThrowEnumException(b, val);
                        break;
                }
            }
            // Each mark is written on its own. A zero mark and an absent mark look the same on the
            // wire, so on reading either one leaves the target's existing value unchanged.
            long val2 = a.InfoMark;
            if ((val2 != 0))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteInt64(val2, b);
            }
            long val3 = a.SettingsMark;
            if ((val3 != 0))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteInt64(val3, b);
            }
            long val4 = a.StatisticsMark;
            if ((val4 != 0))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteInt64(val4, b);
            }
            long val5 = a.BootMark;
            if ((val5 != 0))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteInt64(val5, b);
            }
            long val6 = a.GeneralMark;
            if ((val6 != 0))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteInt64(val6, b);
            }
            long val7 = a.UserAccountMark;
            if ((val7 != 0))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteInt64(val7, b);
            }
            global::Garvevik.Types.SystemTime val8 = a.Time;
            if ((null != val8))
            {
                // The SystemTime sub-message uses tag (8 << 3) | 2 = 66, and a null Time is left
                // out rather than written as an empty sub-item.
                ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.String, b);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(val8, b);
                GarvevikServiceModelSerializer.Write(val8, b);
                ProtoBuf.ProtoWriter.EndSubItem(token, b);
            }
        }
        
        /// <summary>
        /// Mirrors the GeneralData Write: the partition enum, six Int64 marks stored directly, and
        /// a SystemTime sub-message merged through its own Read.
        /// </summary>
        private static global::Garvevik.Types.GeneralData Read(global::Garvevik.Types.GeneralData a, global::ProtoBuf.ProtoReader b)
        {
            global::Garvevik.Types.PartitionSelect val = default(global::Garvevik.Types.PartitionSelect);
            int num;
            while (((num = b.ReadFieldHeader()) > 0))
            {
                int num2;
                long num3;
                switch (num)
                {
                    case 1:
                        if ((null == a))
                        {
                            global::Garvevik.Types.GeneralData val2 = new global::Garvevik.Types.GeneralData();
                            ProtoBuf.ProtoReader.NoteObject(val2, b);
                            a = val2;
                        }
                        num2 = b.ReadInt32();
                        // Wire value 0 gives Running and 1 gives Restore. Anything else goes to
                        // ThrowEnumException.
                        switch (num2)
                        {
                            case 0:
                                val = global::Garvevik.Types.PartitionSelect.Running;
                                break;
                            case 1:
                                val = global::Garvevik.Types.PartitionSelect.Restore;
                                break;
                            default:
                                b.ThrowEnumException(typeof(global::Garvevik.Types.PartitionSelect), num2);
                                break;
                        }
                        a.BootPartition = val;
                        continue;
                    case 2:
                        if ((null == a))
                        {
                            global::Garvevik.Types.GeneralData val3 = new global::Garvevik.Types.GeneralData();
                            ProtoBuf.ProtoReader.NoteObject(val3, b);
                            a = val3;
                        }
                        num3 = b.ReadInt64();
                        a.InfoMark = num3;
                        continue;
                    case 3:
                        if ((null == a))
                        {
                            global::Garvevik.Types.GeneralData val4 = new global::Garvevik.Types.GeneralData();
                            ProtoBuf.ProtoReader.NoteObject(val4, b);
                            a = val4;
                        }
                        num3 = b.ReadInt64();
                        a.SettingsMark = num3;
                        continue;
                    case 4:
                        if ((null == a))
                        {
                            global::Garvevik.Types.GeneralData val5 = new global::Garvevik.Types.GeneralData();
                            ProtoBuf.ProtoReader.NoteObject(val5, b);
                            a = val5;
                        }
                        num3 = b.ReadInt64();
                        a.StatisticsMark = num3;
                        continue;
                    case 5:
                        if ((null == a))
                        {
                            global::Garvevik.Types.GeneralData val6 = new global::Garvevik.Types.GeneralData();
                            ProtoBuf.ProtoReader.NoteObject(val6, b);
                            a = val6;
                        }
                        num3 = b.ReadInt64();
                        a.BootMark = num3;
                        continue;
                    case 6:
                        if ((null == a))
                        {
                            global::Garvevik.Types.GeneralData val7 = new global::Garvevik.Types.GeneralData();
                            ProtoBuf.ProtoReader.NoteObject(val7, b);
                            a = val7;
                        }
                        num3 = b.ReadInt64();
                        a.GeneralMark = num3;
                        continue;
                    case 7:
                        if ((null == a))
                        {
                            global::Garvevik.Types.GeneralData val8 = new global::Garvevik.Types.GeneralData();
                            ProtoBuf.ProtoReader.NoteObject(val8, b);
                            a = val8;
                        }
                        // Each mark case reads an Int64 varint and overwrites the property, so if
                        // field 7 is repeated the last value read is kept.
                        num3 = b.ReadInt64();
                        a.UserAccountMark = num3;
                        continue;
                    case 8:
                        if ((null == a))
                        {
                            global::Garvevik.Types.GeneralData val9 = new global::Garvevik.Types.GeneralData();
                            ProtoBuf.ProtoReader.NoteObject(val9, b);
                            a = val9;
                        }
                        // The existing Time, possibly null, is given to the SystemTime Read inside
                        // the sub-item. A null result does not overwrite the property.
                        global::Garvevik.Types.SystemTime arg0 = a.Time;
                        ProtoBuf.SubItemToken token0 = ProtoBuf.ProtoReader.StartSubItem(b);
                        global::Garvevik.Types.SystemTime val15 = GarvevikServiceModelSerializer.Read(arg0, b);
                        ProtoBuf.ProtoReader.EndSubItem(token0, b);
                        global::Garvevik.Types.SystemTime val14 = val15;
                        if ((null != val14))
                        {
                            a.Time = val14;
                        }
                        continue;
                    // Unknown fields are skipped after the target is ensured, the same as in the
                    // other Read overloads.
                    default:
                        if ((null == a))
                        {
                            global::Garvevik.Types.GeneralData val16 = new global::Garvevik.Types.GeneralData();
                            ProtoBuf.ProtoReader.NoteObject(val16, b);
                            a = val16;
                        }
                        b.SkipField();
                        continue;
                }
            }
            // Creates the GeneralData when the message had no fields and no instance was passed
            // in, so the return value is never null.
            if ((null == a))
            {
                global::Garvevik.Types.GeneralData val17 = new global::Garvevik.Types.GeneralData();
                ProtoBuf.ProtoReader.NoteObject(val17, b);
                a = val17;
            }
            return a;
        }
        
        /// <summary>
        /// Writes the two frame intervals as int32 varint fields 1 and 2, omitting zeros. For
        /// example, IFrameInterval 30 with PFrameInterval 0 produces just the two bytes 8 and 30.
        /// </summary>
        private static void Write(global::Garvevik.Types.GroupOfPictures a, global::ProtoBuf.ProtoWriter b)
        {
            if ((a.GetType() != typeof(global::Garvevik.Types.GroupOfPictures)))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.Types.GroupOfPictures), a.GetType());
            }
            // Zero is the omitted default here. A reader that sees no field 1 keeps the
            // IFrameInterval its target already has.
            int val = a.IFrameInterval;
            if ((val != 0))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteInt32(val, b);
            }
            int val2 = a.PFrameInterval;
            if ((val2 != 0))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteInt32(val2, b);
            }
        }
        
        /// <summary>
        /// Reads a GroupOfPictures, either on its own or as the nested reader for EncodingData
        /// field 4. In the nested case the reader is bounded by the sub-item and a is the
        /// EncodingData's current Gop.
        /// </summary>
        private static global::Garvevik.Types.GroupOfPictures Read(global::Garvevik.Types.GroupOfPictures a, global::ProtoBuf.ProtoReader b)
        {
            int num;
            while (((num = b.ReadFieldHeader()) > 0))
            {
                int num2;
                switch (num)
                {
                    case 1:
                        if ((null == a))
                        {
                            global::Garvevik.Types.GroupOfPictures val = new global::Garvevik.Types.GroupOfPictures();
                            ProtoBuf.ProtoReader.NoteObject(val, b);
                            a = val;
                        }
                        // Intervals are stored exactly as read, so a negative number from the wire
                        // reaches the property unchanged.
                        num2 = b.ReadInt32();
                        a.IFrameInterval = num2;
                        continue;
                    case 2:
                        if ((null == a))
                        {
                            global::Garvevik.Types.GroupOfPictures val2 = new global::Garvevik.Types.GroupOfPictures();
                            ProtoBuf.ProtoReader.NoteObject(val2, b);
                            a = val2;
                        }
                        num2 = b.ReadInt32();
                        a.PFrameInterval = num2;
                        continue;
                    // Unknown fields are skipped with SkipField after the target has been ensured.
                    default:
                        if ((null == a))
                        {
                            global::Garvevik.Types.GroupOfPictures val3 = new global::Garvevik.Types.GroupOfPictures();
                            ProtoBuf.ProtoReader.NoteObject(val3, b);
                            a = val3;
                        }
                        b.SkipField();
                        continue;
                }
            }
            // A zero-length Gop sub-item with a null a ends up here, giving the caller a new
            // GroupOfPictures rather than null.
            if ((null == a))
            {
                global::Garvevik.Types.GroupOfPictures val4 = new global::Garvevik.Types.GroupOfPictures();
                ProtoBuf.ProtoReader.NoteObject(val4, b);
                a = val4;
            }
            return a;
        }
        
        /// <summary>
        /// Writes the multicast address as string field 1 and the time-to-live as int32 varint
        /// field 2.
        /// </summary>
        private static void Write(global::Garvevik.Types.MulticastData a, global::ProtoBuf.ProtoWriter b)
        {
            if ((a.GetType() != typeof(global::Garvevik.Types.MulticastData)))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.Types.MulticastData), a.GetType());
            }
            string val = a.MulticastIPAddress;
            // Only null is omitted. An empty address is still written as tag 10 followed by a zero
            // length byte.
            if ((null != val))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, b);
                ProtoBuf.ProtoWriter.WriteString(val, b);
            }
            int val2 = a.MulticastTimeToLive;
            // A time-to-live of 0 is omitted. A value such as 16 is written as tag 16 followed by
            // the byte 16.
            if ((val2 != 0))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteInt32(val2, b);
            }
        }
        
        /// <summary>
        /// Mirrors the MulticastData Write: a string field 1 and an int32 field 2, with unknown
        /// fields skipped.
        /// </summary>
        private static global::Garvevik.Types.MulticastData Read(global::Garvevik.Types.MulticastData a, global::ProtoBuf.ProtoReader b)
        {
            int num;
            while (((num = b.ReadFieldHeader()) > 0))
            {
                int num2;
                switch (num)
                {
                    case 1:
                        if ((null == a))
                        {
                            global::Garvevik.Types.MulticastData val = new global::Garvevik.Types.MulticastData();
                            ProtoBuf.ProtoReader.NoteObject(val, b);
                            a = val;
                        }
                        // Only a non-null string is assigned, so the address already on the target
                        // stays unless field 1 produces a string.
                        string val2 = b.ReadString();
                        if ((null != val2))
                        {
                            a.MulticastIPAddress = val2;
                        }
                        continue;
                    case 2:
                        if ((null == a))
                        {
                            global::Garvevik.Types.MulticastData val3 = new global::Garvevik.Types.MulticastData();
                            ProtoBuf.ProtoReader.NoteObject(val3, b);
                            a = val3;
                        }
                        // The time-to-live is stored as read, with no range check.
                        num2 = b.ReadInt32();
                        a.MulticastTimeToLive = num2;
                        continue;
                    // Unknown fields are skipped after the target has been ensured.
                    default:
                        if ((null == a))
                        {
                            global::Garvevik.Types.MulticastData val4 = new global::Garvevik.Types.MulticastData();
                            ProtoBuf.ProtoReader.NoteObject(val4, b);
                            a = val4;
                        }
                        b.SkipField();
                        continue;
                }
            }
            // Ensures a MulticastData is returned even when the message had no fields and no
            // instance was supplied.
            if ((null == a))
            {
                global::Garvevik.Types.MulticastData val5 = new global::Garvevik.Types.MulticastData();
                ProtoBuf.ProtoReader.NoteObject(val5, b);
                a = val5;
            }
            return a;
        }
        
        /// <summary>
        /// Writes a network adapter's configuration as ten optional string fields, a DHCP flag, a
        /// metric and a link-configuration enum, in field order 1 to 13. Each field is omitted when
        /// it is null, false, zero or Single respectively.
        /// </summary>
        private static void Write(global::Garvevik.Types.NetworkConfigData a, global::ProtoBuf.ProtoWriter b)
        {
            if ((a.GetType() != typeof(global::Garvevik.Types.NetworkConfigData)))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.Types.NetworkConfigData), a.GetType());
            }
            // Each string field is skipped only when null. An empty string is still written as a
            // zero-length field.
            string val = a.AdapterName;
            if ((null != val))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, b);
                ProtoBuf.ProtoWriter.WriteString(val, b);
            }
            string val2 = a.DnsName;
            if ((null != val2))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, b);
                ProtoBuf.ProtoWriter.WriteString(val2, b);
            }
            string val3 = a.MacAddress;
            if ((null != val3))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, b);
                ProtoBuf.ProtoWriter.WriteString(val3, b);
            }
            bool val4 = a.UseDhcp;
            // Only true is written, as tag 32 followed by the byte 1. False is the omitted
            // default.
            if ((val4 != false))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteBoolean(val4, b);
            }
            string val5 = a.Ipv4Address;
            if ((null != val5))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, b);
                ProtoBuf.ProtoWriter.WriteString(val5, b);
            }
            string val6 = a.Ipv4BroadcastAddress;
            if ((null != val6))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, b);
                ProtoBuf.ProtoWriter.WriteString(val6, b);
            }
            string val7 = a.Ipv4Gateway;
            if ((null != val7))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.String, b);
                ProtoBuf.ProtoWriter.WriteString(val7, b);
            }
            string val8 = a.Ipv4NetMask;
            if ((null != val8))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.String, b);
                ProtoBuf.ProtoWriter.WriteString(val8, b);
            }
            int val9 = a.Ipv4Metric;
            // A metric of 0 is omitted. Other values are written as an int32 varint under tag 72.
            if ((val9 != 0))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteInt32(val9, b);
            }
            string val10 = a.Ipv6Address;
            if ((null != val10))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.String, b);
                ProtoBuf.ProtoWriter.WriteString(val10, b);
            }
            string val11 = a.Ipv6NetMask;
            if ((null != val11))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.String, b);
                ProtoBuf.ProtoWriter.WriteString(val11, b);
            }
            string val12 = a.Ipv6Gateway;
            if ((null != val12))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(12, ProtoBuf.WireType.String, b);
                ProtoBuf.ProtoWriter.WriteString(val12, b);
            }
            global::Garvevik.Types.NetworkLinkConfiguration val13 = a.NetworkLinkConfiguration;
            // Single is the omitted default. Field 13 as a varint gives tag (13 << 3) | 0 = 104,
            // which still fits in one byte.
            if ((val13 != global::Garvevik.Types.NetworkLinkConfiguration.Single))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(13, ProtoBuf.WireType.Variant, b);
                // DualLink and Quad are written as their integer values. Any value outside the
                // three named members goes to ThrowEnumException.
                switch (val13)
                {
                    case global::Garvevik.Types.NetworkLinkConfiguration.Single:
                        ProtoBuf.ProtoWriter.WriteInt32(((int)(global::Garvevik.Types.NetworkLinkConfiguration.Single)), b);
                        break;
                    case global::Garvevik.Types.NetworkLinkConfiguration.DualLink:
                        ProtoBuf.ProtoWriter.WriteInt32(((int)(global::Garvevik.Types.NetworkLinkConfiguration.DualLink)), b);
                        break;
                    case global::Garvevik.Types.NetworkLinkConfiguration.Quad:
                        ProtoBuf.ProtoWriter.WriteInt32(((int)(global::Garvevik.Types.NetworkLinkConfiguration.Quad)), b);
                        break;
                    default:
                        ProtoBuf.ProtoWriter.ThrowEnumException(b, val13);
                        break;
                }
            }
        }
    }
#pragma warning restore 1591
