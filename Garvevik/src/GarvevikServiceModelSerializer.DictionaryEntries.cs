/*
 * Reads and writes dictionary entries for a protobuf-net TypeModel, encoding each KeyValuePair as
 * a small message with the key in field 1 and the value in field 2. It also writes a
 * DeviceTimeZone enum value. The Read overloads start from the pair they are given, loop over
 * field headers until ReadFieldHeader returns zero, keep the last value seen for each field and
 * skip unknown field numbers. Nested values (DecodeStreamData, NetworkConfigData) are framed with
 * StartSubItem/EndSubItem around calls to the Read or Write overload for that type. Enum values
 * pass through an explicit chain of accepted numbers, and any other number goes to
 * ThrowEnumException.
 */
using ProtoBuf;
using Garvevik.Types;
using System.Collections.Generic;

public sealed partial class GarvevikServiceModelSerializer : ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Decodes one DecodeStreamId to DecodeStreamData entry. The incoming pair supplies the
    /// defaults, so a message that lacks field 1 or field 2 returns the caller's key or value
    /// unchanged.
    /// </summary>
    private static System.Collections.Generic.KeyValuePair<Garvevik.Types.DecodeStreamId, Garvevik.Types.DecodeStreamData> Read(System.Collections.Generic.KeyValuePair<Garvevik.Types.DecodeStreamId, Garvevik.Types.DecodeStreamData> pair, ProtoBuf.ProtoReader reader)
        {
            // Scratch holder for the decoded enum. It is only copied into key after a field 1
            // number has been matched.
            Garvevik.Types.DecodeStreamId streamId = default(Garvevik.Types.DecodeStreamId);
            // Key and value start from the caller's pair and are overwritten only by fields
            // actually present on the wire.
            Garvevik.Types.DecodeStreamId key = pair.Key;
            Garvevik.Types.DecodeStreamData value = pair.Value;
            int fieldNumber;
            // ReadFieldHeader returns zero at the end of the current message, which ends the loop.
            // A repeated field number is processed again, so the last occurrence wins.
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
                int enumValue;
                switch (fieldNumber)
                {
case 1:
    // Maps wire numbers 0 to 8 to the named DecodeStreamId members. Any other number, for example
    // 9, is passed to ThrowEnumException instead of being stored.
    enumValue = reader.ReadInt32(); if (enumValue == 0) { streamId = Garvevik.Types.DecodeStreamId.None; }
else if (enumValue == 1) { streamId = Garvevik.Types.DecodeStreamId.AudioBalance; }
else if (enumValue == 2) { streamId = Garvevik.Types.DecodeStreamId.AudioErrorConcealment; }
else if (enumValue == 3) { streamId = Garvevik.Types.DecodeStreamId.AudioRecovery; }
else if (enumValue == 4) { streamId = Garvevik.Types.DecodeStreamId.BufferUsageMeasuring; }
else if (enumValue == 5) { streamId = Garvevik.Types.DecodeStreamId.LoadingMeasuring; }
else if (enumValue == 6) { streamId = Garvevik.Types.DecodeStreamId.StatusChanges; }
else if (enumValue == 7) { streamId = Garvevik.Types.DecodeStreamId.ScalingHistoryEdit; }
else if (enumValue == 8) { streamId = Garvevik.Types.DecodeStreamId.ScalingHistoryLog; }
else { reader.ThrowEnumException(typeof(Garvevik.Types.DecodeStreamId), enumValue); }

// Reached only after one of the accepted numbers matched, so key always holds one of the nine
// listed members.
key = streamId;
break;
                    case 2:
                        Garvevik.Types.DecodeStreamData currentData = value;
                        // Field 2 is a length-delimited sub-message. StartSubItem limits reading
                        // to its bytes, and EndSubItem must be called with the same token to
                        // return to the outer message.
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        // The current value is handed to the DecodeStreamData overload, so a
                        // second field 2 is read with the result of the first as its starting
                        // value.
                        Garvevik.Types.DecodeStreamData readData = Read(currentData, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        // A null result leaves the previous value in place rather than clearing
                        // it.
                        if (!object.ReferenceEquals(readData, null)) { value = readData; }
                        break;
                    default:
                        // Field numbers other than 1 and 2 are skipped, so entries carrying extra
                        // fields still decode.
                        reader.SkipField();
                        break;
                }
            }
            // A new pair is built because KeyValuePair cannot be changed once built; the parameter
            // is reused only as the return slot.
            pair = new KeyValuePair<Garvevik.Types.DecodeStreamId, Garvevik.Types.DecodeStreamData>(key, value);
            return pair;
        }
/// <summary>
/// Encodes a DecodeStreamId to StreamAction entry. Both fields are written every time, including
/// when the key or value is the zero member, and the matching Read overload below accepts exactly
/// these numbers.
/// </summary>
private static void Write(System.Collections.Generic.KeyValuePair<Garvevik.Types.DecodeStreamId, Garvevik.Types.StreamAction> pair, ProtoBuf.ProtoWriter writer)
        {
            Garvevik.Types.DecodeStreamId key = pair.Key;
            // Field 1 uses the varint wire type, which the reader's ReadInt32 expects for case 1.
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            Garvevik.Types.DecodeStreamId streamId = key;
            // Each branch writes the same number it tested, so the enum's numeric value goes out
            // unchanged. The chain only limits it to 0 to 8; for example, a value cast from 12
            // reaches ThrowEnumException.
            if ((int)streamId == 0) { ProtoBuf.ProtoWriter.WriteInt32(0, writer); }
            else if ((int)streamId == 1) { ProtoBuf.ProtoWriter.WriteInt32(1, writer); }
            else if ((int)streamId == 2) { ProtoBuf.ProtoWriter.WriteInt32(2, writer); }
            else if ((int)streamId == 3) { ProtoBuf.ProtoWriter.WriteInt32(3, writer); }
            else if ((int)streamId == 4) { ProtoBuf.ProtoWriter.WriteInt32(4, writer); }
            else if ((int)streamId == 5) { ProtoBuf.ProtoWriter.WriteInt32(5, writer); }
            else if ((int)streamId == 6) { ProtoBuf.ProtoWriter.WriteInt32(6, writer); }
            else if ((int)streamId == 7) { ProtoBuf.ProtoWriter.WriteInt32(7, writer); }
            else if ((int)streamId == 8) { ProtoBuf.ProtoWriter.WriteInt32(8, writer); }
            else { ProtoBuf.ProtoWriter.ThrowEnumException(writer, streamId); }
            Garvevik.Types.StreamAction value = pair.Value;
            // The value is also written as a varint in field 2, after the key, the order the
            // reader sees when both fields are present.
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
            Garvevik.Types.StreamAction action = value;
            // Only the numbers 0, 1 and 2 are accepted for StreamAction. The reader maps them back
            // to Start, Stop and PlayStaticImage.
            if ((int)action == 0) { ProtoBuf.ProtoWriter.WriteInt32(0, writer); }
            else if ((int)action == 1) { ProtoBuf.ProtoWriter.WriteInt32(1, writer); }
            else if ((int)action == 2) { ProtoBuf.ProtoWriter.WriteInt32(2, writer); }
            else { ProtoBuf.ProtoWriter.ThrowEnumException(writer, action); }
        }private static System.Collections.Generic.KeyValuePair<Garvevik.Types.DecodeStreamId, Garvevik.Types.StreamAction> Read(System.Collections.Generic.KeyValuePair<Garvevik.Types.DecodeStreamId, Garvevik.Types.StreamAction> pair, ProtoBuf.ProtoReader reader)
        {
            // Decodes a DecodeStreamId to StreamAction entry. Both scratch holders start at their
            // enum defaults but are copied into key or value only after a number has been matched.
            Garvevik.Types.DecodeStreamId streamId = default(Garvevik.Types.DecodeStreamId);
            Garvevik.Types.StreamAction action = default(Garvevik.Types.StreamAction);
            // Fields missing from the message keep the caller's key and value.
            Garvevik.Types.DecodeStreamId key = pair.Key;
            Garvevik.Types.StreamAction value = pair.Value;
            int fieldNumber;
            // The loop runs until the end of the entry message. A repeated field overwrites the
            // earlier result.
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
                int enumValue;
                switch (fieldNumber)
                {
case 1:
    enumValue = reader.ReadInt32(); if (enumValue == 0) { streamId = Garvevik.Types.DecodeStreamId.None; }
else if (enumValue == 1) { streamId = Garvevik.Types.DecodeStreamId.AudioBalance; }
else if (enumValue == 2) { streamId = Garvevik.Types.DecodeStreamId.AudioErrorConcealment; }
else if (enumValue == 3) { streamId = Garvevik.Types.DecodeStreamId.AudioRecovery; }
else if (enumValue == 4) { streamId = Garvevik.Types.DecodeStreamId.BufferUsageMeasuring; }
else if (enumValue == 5) { streamId = Garvevik.Types.DecodeStreamId.LoadingMeasuring; }
else if (enumValue == 6) { streamId = Garvevik.Types.DecodeStreamId.StatusChanges; }
else if (enumValue == 7) { streamId = Garvevik.Types.DecodeStreamId.ScalingHistoryEdit; }
else if (enumValue == 8) { streamId = Garvevik.Types.DecodeStreamId.ScalingHistoryLog; }
else { reader.ThrowEnumException(typeof(Garvevik.Types.DecodeStreamId), enumValue); }

key = streamId;
break;
                    case 2:
                        // Wire numbers 0, 1 and 2 become Start, Stop and PlayStaticImage. Any
                        // other number, such as 3, goes to ThrowEnumException.
                        enumValue = reader.ReadInt32(); if (enumValue == 0) { action = Garvevik.Types.StreamAction.Start; }
else if (enumValue == 1) { action = Garvevik.Types.StreamAction.Stop; }
else if (enumValue == 2) { action = Garvevik.Types.StreamAction.PlayStaticImage; }
else { reader.ThrowEnumException(typeof(Garvevik.Types.StreamAction), enumValue); }

// Only reached with a matched number, so value holds one of the three listed members.
value = action;
break;
                    // Unknown fields are skipped so the entry still decodes.
                    default: reader.SkipField(); break;
                }
            }
            // The result is a new pair built from whatever key and value survived the loop.
            pair = new KeyValuePair<Garvevik.Types.DecodeStreamId, Garvevik.Types.StreamAction>(key, value);
            return pair;
        }
/// <summary>
/// Encodes a string to NetworkConfigData entry. Each field is written only when it is non-null, so
/// a null key or null value leaves that field out of the message entirely.
/// </summary>
private static void Write(System.Collections.Generic.KeyValuePair<string, Garvevik.Types.NetworkConfigData> pair, ProtoBuf.ProtoWriter writer)
        {
            string key = pair.Key;
            // A null key writes nothing for field 1. On reading, key then stays at whatever the
            // pair passed to Read held.
            if (!object.ReferenceEquals(key, null))
            {
                // Strings use the length-delimited wire type, matching ReadString in the reader's
                // case 1.
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(key, writer);
            }
            Garvevik.Types.NetworkConfigData value = pair.Value;
            // A null config is omitted rather than written as an empty sub-message.
            if (!object.ReferenceEquals(value, null))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
                // StartSubItem opens a length-prefixed block for the nested message. The
                // NetworkConfigData overload writes inside it, and EndSubItem closes it with the
                // same token.
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(value, writer);
                Write(value, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
/// <summary>
/// Decodes a string to NetworkConfigData entry. It starts from the caller's pair, so fields the
/// writer left out because they were null come back as the caller's defaults.
/// </summary>
private static System.Collections.Generic.KeyValuePair<string, Garvevik.Types.NetworkConfigData> Read(System.Collections.Generic.KeyValuePair<string, Garvevik.Types.NetworkConfigData> pair, ProtoBuf.ProtoReader reader)
        {
            // Defaults taken from the incoming pair; they are replaced only by fields present on
            // the wire.
            string key = pair.Key;
            Garvevik.Types.NetworkConfigData value = pair.Value;
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        string readKey = reader.ReadString();
                        // A null string result does not overwrite key, so the earlier key or the
                        // caller's default is kept.
                        if (!object.ReferenceEquals(readKey, null)) { key = readKey; }
                        break;
                    case 2:
                        Garvevik.Types.NetworkConfigData currentConfig = value;
                        // The nested config is read within the bounds of its length prefix. The
                        // token from StartSubItem must be passed to EndSubItem to resume the outer
                        // entry.
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        // The current config is passed in, so a repeated field 2 is read with the
                        // earlier result as its starting value.
                        Garvevik.Types.NetworkConfigData readConfig = Read(currentConfig, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        // A null result keeps the previous config instead of replacing it with
                        // null.
                        if (!object.ReferenceEquals(readConfig, null)) { value = readConfig; }
                        break;
                    default:
                        // Any field number other than 1 or 2 is skipped.
                        reader.SkipField();
                        break;
                }
            }
            // The key and config that survived the loop are packed into a new pair for the caller.
            pair = new KeyValuePair<string, Garvevik.Types.NetworkConfigData>(key, value);
            return pair;
        }
/// <summary>
/// Writes a DeviceTimeZone as a varint in field 1. The value must be one of the numbers 0 to 89;
/// anything else goes to ThrowEnumException.
/// </summary>
private static void Write(Garvevik.Types.DeviceTimeZone zone, ProtoBuf.ProtoWriter writer)
        {
            // The header is written before the value is checked, so an out-of-range value reaches
            // ThrowEnumException after field 1's header is already in the output.
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            Garvevik.Types.DeviceTimeZone current = zone;
            // Each branch writes the number it tested, so a value such as 42 goes out as 42. The
            // chain only limits the value to the range 0 to 89.
            if ((int)current == 0) { ProtoBuf.ProtoWriter.WriteInt32(0, writer); }
            else if ((int)current == 1) { ProtoBuf.ProtoWriter.WriteInt32(1, writer); }
            else if ((int)current == 2) { ProtoBuf.ProtoWriter.WriteInt32(2, writer); }
            else if ((int)current == 3) { ProtoBuf.ProtoWriter.WriteInt32(3, writer); }
            else if ((int)current == 4) { ProtoBuf.ProtoWriter.WriteInt32(4, writer); }
            else if ((int)current == 5) { ProtoBuf.ProtoWriter.WriteInt32(5, writer); }
            else if ((int)current == 6) { ProtoBuf.ProtoWriter.WriteInt32(6, writer); }
            else if ((int)current == 7) { ProtoBuf.ProtoWriter.WriteInt32(7, writer); }
            else if ((int)current == 8) { ProtoBuf.ProtoWriter.WriteInt32(8, writer); }
            else if ((int)current == 9) { ProtoBuf.ProtoWriter.WriteInt32(9, writer); }
            else if ((int)current == 10) { ProtoBuf.ProtoWriter.WriteInt32(10, writer); }
            else if ((int)current == 11) { ProtoBuf.ProtoWriter.WriteInt32(11, writer); }
            else if ((int)current == 12) { ProtoBuf.ProtoWriter.WriteInt32(12, writer); }
            else if ((int)current == 13) { ProtoBuf.ProtoWriter.WriteInt32(13, writer); }
            else if ((int)current == 14) { ProtoBuf.ProtoWriter.WriteInt32(14, writer); }
            else if ((int)current == 15) { ProtoBuf.ProtoWriter.WriteInt32(15, writer); }
            else if ((int)current == 16) { ProtoBuf.ProtoWriter.WriteInt32(16, writer); }
            else if ((int)current == 17) { ProtoBuf.ProtoWriter.WriteInt32(17, writer); }
            else if ((int)current == 18) { ProtoBuf.ProtoWriter.WriteInt32(18, writer); }
            else if ((int)current == 19) { ProtoBuf.ProtoWriter.WriteInt32(19, writer); }
            else if ((int)current == 20) { ProtoBuf.ProtoWriter.WriteInt32(20, writer); }
            else if ((int)current == 21) { ProtoBuf.ProtoWriter.WriteInt32(21, writer); }
            else if ((int)current == 22) { ProtoBuf.ProtoWriter.WriteInt32(22, writer); }
            else if ((int)current == 23) { ProtoBuf.ProtoWriter.WriteInt32(23, writer); }
            else if ((int)current == 24) { ProtoBuf.ProtoWriter.WriteInt32(24, writer); }
            else if ((int)current == 25) { ProtoBuf.ProtoWriter.WriteInt32(25, writer); }
            else if ((int)current == 26) { ProtoBuf.ProtoWriter.WriteInt32(26, writer); }
            else if ((int)current == 27) { ProtoBuf.ProtoWriter.WriteInt32(27, writer); }
            else if ((int)current == 28) { ProtoBuf.ProtoWriter.WriteInt32(28, writer); }
            else if ((int)current == 29) { ProtoBuf.ProtoWriter.WriteInt32(29, writer); }
            else if ((int)current == 30) { ProtoBuf.ProtoWriter.WriteInt32(30, writer); }
            else if ((int)current == 31) { ProtoBuf.ProtoWriter.WriteInt32(31, writer); }
            else if ((int)current == 32) { ProtoBuf.ProtoWriter.WriteInt32(32, writer); }
            else if ((int)current == 33) { ProtoBuf.ProtoWriter.WriteInt32(33, writer); }
            else if ((int)current == 34) { ProtoBuf.ProtoWriter.WriteInt32(34, writer); }
            else if ((int)current == 35) { ProtoBuf.ProtoWriter.WriteInt32(35, writer); }
            else if ((int)current == 36) { ProtoBuf.ProtoWriter.WriteInt32(36, writer); }
            else if ((int)current == 37) { ProtoBuf.ProtoWriter.WriteInt32(37, writer); }
            else if ((int)current == 38) { ProtoBuf.ProtoWriter.WriteInt32(38, writer); }
            else if ((int)current == 39) { ProtoBuf.ProtoWriter.WriteInt32(39, writer); }
            else if ((int)current == 40) { ProtoBuf.ProtoWriter.WriteInt32(40, writer); }
            else if ((int)current == 41) { ProtoBuf.ProtoWriter.WriteInt32(41, writer); }
            else if ((int)current == 42) { ProtoBuf.ProtoWriter.WriteInt32(42, writer); }
            else if ((int)current == 43) { ProtoBuf.ProtoWriter.WriteInt32(43, writer); }
            else if ((int)current == 44) { ProtoBuf.ProtoWriter.WriteInt32(44, writer); }
            else if ((int)current == 45) { ProtoBuf.ProtoWriter.WriteInt32(45, writer); }
            else if ((int)current == 46) { ProtoBuf.ProtoWriter.WriteInt32(46, writer); }
            else if ((int)current == 47) { ProtoBuf.ProtoWriter.WriteInt32(47, writer); }
            else if ((int)current == 48) { ProtoBuf.ProtoWriter.WriteInt32(48, writer); }
            else if ((int)current == 49) { ProtoBuf.ProtoWriter.WriteInt32(49, writer); }
            else if ((int)current == 50) { ProtoBuf.ProtoWriter.WriteInt32(50, writer); }
            else if ((int)current == 51) { ProtoBuf.ProtoWriter.WriteInt32(51, writer); }
            else if ((int)current == 52) { ProtoBuf.ProtoWriter.WriteInt32(52, writer); }
            else if ((int)current == 53) { ProtoBuf.ProtoWriter.WriteInt32(53, writer); }
            else if ((int)current == 54) { ProtoBuf.ProtoWriter.WriteInt32(54, writer); }
            else if ((int)current == 55) { ProtoBuf.ProtoWriter.WriteInt32(55, writer); }
            else if ((int)current == 56) { ProtoBuf.ProtoWriter.WriteInt32(56, writer); }
            else if ((int)current == 57) { ProtoBuf.ProtoWriter.WriteInt32(57, writer); }
            else if ((int)current == 58) { ProtoBuf.ProtoWriter.WriteInt32(58, writer); }
            else if ((int)current == 59) { ProtoBuf.ProtoWriter.WriteInt32(59, writer); }
            else if ((int)current == 60) { ProtoBuf.ProtoWriter.WriteInt32(60, writer); }
            else if ((int)current == 61) { ProtoBuf.ProtoWriter.WriteInt32(61, writer); }
            else if ((int)current == 62) { ProtoBuf.ProtoWriter.WriteInt32(62, writer); }
            else if ((int)current == 63) { ProtoBuf.ProtoWriter.WriteInt32(63, writer); }
            else if ((int)current == 64) { ProtoBuf.ProtoWriter.WriteInt32(64, writer); }
            else if ((int)current == 65) { ProtoBuf.ProtoWriter.WriteInt32(65, writer); }
            else if ((int)current == 66) { ProtoBuf.ProtoWriter.WriteInt32(66, writer); }
            else if ((int)current == 67) { ProtoBuf.ProtoWriter.WriteInt32(67, writer); }
            else if ((int)current == 68) { ProtoBuf.ProtoWriter.WriteInt32(68, writer); }
            else if ((int)current == 69) { ProtoBuf.ProtoWriter.WriteInt32(69, writer); }
            else if ((int)current == 70) { ProtoBuf.ProtoWriter.WriteInt32(70, writer); }
            else if ((int)current == 71) { ProtoBuf.ProtoWriter.WriteInt32(71, writer); }
            else if ((int)current == 72) { ProtoBuf.ProtoWriter.WriteInt32(72, writer); }
            else if ((int)current == 73) { ProtoBuf.ProtoWriter.WriteInt32(73, writer); }
            else if ((int)current == 74) { ProtoBuf.ProtoWriter.WriteInt32(74, writer); }
            else if ((int)current == 75) { ProtoBuf.ProtoWriter.WriteInt32(75, writer); }
            else if ((int)current == 76) { ProtoBuf.ProtoWriter.WriteInt32(76, writer); }
            else if ((int)current == 77) { ProtoBuf.ProtoWriter.WriteInt32(77, writer); }
            else if ((int)current == 78) { ProtoBuf.ProtoWriter.WriteInt32(78, writer); }
            else if ((int)current == 79) { ProtoBuf.ProtoWriter.WriteInt32(79, writer); }
            else if ((int)current == 80) { ProtoBuf.ProtoWriter.WriteInt32(80, writer); }
            else if ((int)current == 81) { ProtoBuf.ProtoWriter.WriteInt32(81, writer); }
            else if ((int)current == 82) { ProtoBuf.ProtoWriter.WriteInt32(82, writer); }
            else if ((int)current == 83) { ProtoBuf.ProtoWriter.WriteInt32(83, writer); }
            else if ((int)current == 84) { ProtoBuf.ProtoWriter.WriteInt32(84, writer); }
            else if ((int)current == 85) { ProtoBuf.ProtoWriter.WriteInt32(85, writer); }
            else if ((int)current == 86) { ProtoBuf.ProtoWriter.WriteInt32(86, writer); }
            else if ((int)current == 87) { ProtoBuf.ProtoWriter.WriteInt32(87, writer); }
            else if ((int)current == 88) { ProtoBuf.ProtoWriter.WriteInt32(88, writer); }
            else if ((int)current == 89) { ProtoBuf.ProtoWriter.WriteInt32(89, writer); }
            else { ProtoBuf.ProtoWriter.ThrowEnumException(writer, current); }
        }
}
