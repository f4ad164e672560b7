/*
 * Maps types to serializer keys and converts the RS232, user-role, display and network-port enums,
 * plus the ResponseStatus and ResponseError messages with their string Meta dictionaries, to and
 * from protobuf wire data. Each enum writer emits field 1 as a varint using an explicit table from
 * member to number. Its reader turns that number back through the mirror table and throws on
 * anything outside it. The message writers emit only non-null members and nest each ResponseError
 * and each Meta entry as a length-prefixed sub-item. The message readers create their object on
 * the first field header, so an empty message still yields an instance. ResponseStatus relies on
 * the ResponseError writer and reader, and both message types send Meta through WriteMeta and
 * ReadMeta, which call the KeyValuePair writer and reader.
 */
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

/// <summary>
/// The last piece: the key lookup, and Write/Read for keys 148 to 160 that Serialize and
/// Deserialize dispatch to. Enum wire values are the ones RS232Data, VideoOutData, the user
/// requests and the NetworkPort entry already write inline.
/// </summary>
public sealed partial class GarvevikServiceModelSerializer : TypeModel
{
    /// <summary>
    /// Subtypes share their base type's key (see the static constructor); an unknown type gives -1.
    /// </summary>
    protected override int GetKeyImpl(System.Type key)
    {
        // TryGetValue leaves value at 0 on a miss, so the ternary is what turns a miss into -1
        // instead of returning that 0.
        int value;
        return knownTypes.TryGetValue(key, out value) ? value : -1;
    }

    private static void Write(Garvevik.Types.RS232ParityCheck value, ProtoWriter writer)
    {
        // Field 1 with wire type Variant comes before the number. The matching Read below consumes
        // only the number, not a header.
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        // Each member maps to a fixed wire number written in these cases, not to its underlying
        // enum value. Renumbering the enum members leaves the bytes unchanged; only editing these
        // cases changes them.
        switch (value)
        {
            case Garvevik.Types.RS232ParityCheck.None:
                ProtoWriter.WriteInt32(0, writer);
                break;
            case Garvevik.Types.RS232ParityCheck.Odd:
                ProtoWriter.WriteInt32(1, writer);
                break;
            case Garvevik.Types.RS232ParityCheck.Even:
                ProtoWriter.WriteInt32(2, writer);
                break;
            default:
                // An undefined value, such as a cast (RS232ParityCheck)7, matches no case, and
                // ThrowEnumException raises instead of writing a number.
                ProtoWriter.ThrowEnumException(writer, value);
                break;
        }
    }

    private static Garvevik.Types.RS232ParityCheck Read(Garvevik.Types.RS232ParityCheck value, ProtoReader reader)
    {
        // The value parameter is only a slot: every matched case overwrites it and any other wire
        // number throws, so the incoming value is never what comes back.
        int wireValue = reader.ReadInt32();
        // This table must stay the exact inverse of the Write table above. For example, wire 2
        // reads back as Even, just as Even writes 2.
        switch (wireValue)
        {
            case 0:
                value = Garvevik.Types.RS232ParityCheck.None;
                break;
            case 1:
                value = Garvevik.Types.RS232ParityCheck.Odd;
                break;
            case 2:
                value = Garvevik.Types.RS232ParityCheck.Even;
                break;
            default:
                // Throws, so the break and return are not reached. For example, wire 3, which the
                // writer above never produces, ends here.
                reader.ThrowEnumException(typeof(Garvevik.Types.RS232ParityCheck), wireValue);
                break;
        }
        return value;
    }

    private static void Write(Garvevik.Types.RS232DataBitCount value, ProtoWriter writer)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        // The numbers are not consecutive: 0, then 5 through 8, so DataBits005 writes 5, not 1.
        switch (value)
        {
            case Garvevik.Types.RS232DataBitCount.DataBits000:
                ProtoWriter.WriteInt32(0, writer);
                break;
            case Garvevik.Types.RS232DataBitCount.DataBits005:
                ProtoWriter.WriteInt32(5, writer);
                break;
            case Garvevik.Types.RS232DataBitCount.DataBits006:
                ProtoWriter.WriteInt32(6, writer);
                break;
            case Garvevik.Types.RS232DataBitCount.DataBits007:
                ProtoWriter.WriteInt32(7, writer);
                break;
            case Garvevik.Types.RS232DataBitCount.DataBits008:
                ProtoWriter.WriteInt32(8, writer);
                break;
            default:
                ProtoWriter.ThrowEnumException(writer, value);
                break;
        }
    }

    private static Garvevik.Types.RS232DataBitCount Read(Garvevik.Types.RS232DataBitCount value, ProtoReader reader)
    {
        int wireValue = reader.ReadInt32();
        // Wire values 1 to 4, and anything above 8, fall to the default and throw, since only 0
        // and 5 to 8 are mapped.
        switch (wireValue)
        {
            case 0:
                value = Garvevik.Types.RS232DataBitCount.DataBits000;
                break;
            case 5:
                value = Garvevik.Types.RS232DataBitCount.DataBits005;
                break;
            case 6:
                value = Garvevik.Types.RS232DataBitCount.DataBits006;
                break;
            case 7:
                value = Garvevik.Types.RS232DataBitCount.DataBits007;
                break;
            case 8:
                value = Garvevik.Types.RS232DataBitCount.DataBits008;
                break;
            default:
                reader.ThrowEnumException(typeof(Garvevik.Types.RS232DataBitCount), wireValue);
                break;
        }
        return value;
    }

    private static void Write(Garvevik.Types.RS232StopBitCount value, ProtoWriter writer)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        // Default writes 0, and the other two members write 1 and 2.
        switch (value)
        {
            case Garvevik.Types.RS232StopBitCount.Default:
                ProtoWriter.WriteInt32(0, writer);
                break;
            case Garvevik.Types.RS232StopBitCount.Stopbits010:
                ProtoWriter.WriteInt32(1, writer);
                break;
            case Garvevik.Types.RS232StopBitCount.Stopbits020:
                ProtoWriter.WriteInt32(2, writer);
                break;
            default:
                ProtoWriter.ThrowEnumException(writer, value);
                break;
        }
    }

    private static Garvevik.Types.RS232StopBitCount Read(Garvevik.Types.RS232StopBitCount value, ProtoReader reader)
    {
        // A wire value of 3 or more, or a negative one, has no member here and throws.
        int wireValue = reader.ReadInt32();
        switch (wireValue)
        {
            case 0:
                value = Garvevik.Types.RS232StopBitCount.Default;
                break;
            case 1:
                value = Garvevik.Types.RS232StopBitCount.Stopbits010;
                break;
            case 2:
                value = Garvevik.Types.RS232StopBitCount.Stopbits020;
                break;
            default:
                reader.ThrowEnumException(typeof(Garvevik.Types.RS232StopBitCount), wireValue);
                break;
        }
        return value;
    }

    private static void Write(Garvevik.Types.RS232FlowControl value, ProtoWriter writer)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        // Only two members are mapped, so any other value, including a cast 2, throws.
        switch (value)
        {
            case Garvevik.Types.RS232FlowControl.None:
                ProtoWriter.WriteInt32(0, writer);
                break;
            case Garvevik.Types.RS232FlowControl.XonXoff:
                ProtoWriter.WriteInt32(1, writer);
                break;
            default:
                ProtoWriter.ThrowEnumException(writer, value);
                break;
        }
    }

    private static Garvevik.Types.RS232FlowControl Read(Garvevik.Types.RS232FlowControl value, ProtoReader reader)
    {
        int wireValue = reader.ReadInt32();
        // Wire 2 or higher throws here, keeping reads limited to the two values the writer can
        // produce.
        switch (wireValue)
        {
            case 0:
                value = Garvevik.Types.RS232FlowControl.None;
                break;
            case 1:
                value = Garvevik.Types.RS232FlowControl.XonXoff;
                break;
            default:
                reader.ThrowEnumException(typeof(Garvevik.Types.RS232FlowControl), wireValue);
                break;
        }
        return value;
    }

    private static void Write(Garvevik.Types.RS232Mode value, ProtoWriter writer)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        // SerialPort, Tcp and TcpOverHttp write 0, 1 and 2 in that order; reordering the cases
        // does not change the numbers.
        switch (value)
        {
            case Garvevik.Types.RS232Mode.SerialPort:
                ProtoWriter.WriteInt32(0, writer);
                break;
            case Garvevik.Types.RS232Mode.Tcp:
                ProtoWriter.WriteInt32(1, writer);
                break;
            case Garvevik.Types.RS232Mode.TcpOverHttp:
                ProtoWriter.WriteInt32(2, writer);
                break;
            default:
                ProtoWriter.ThrowEnumException(writer, value);
                break;
        }
    }

    private static Garvevik.Types.RS232Mode Read(Garvevik.Types.RS232Mode value, ProtoReader reader)
    {
        int wireValue = reader.ReadInt32();
        switch (wireValue)
        {
            case 0:
                value = Garvevik.Types.RS232Mode.SerialPort;
                break;
            case 1:
                value = Garvevik.Types.RS232Mode.Tcp;
                break;
            case 2:
                value = Garvevik.Types.RS232Mode.TcpOverHttp;
                break;
            default:
                reader.ThrowEnumException(typeof(Garvevik.Types.RS232Mode), wireValue);
                break;
        }
        return value;
    }

    private static void Write(Garvevik.Types.RS232TcpMode value, ProtoWriter writer)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        // Client is 0, Server 1 and MDXRS232Proxy 2; the reader below must keep the same three
        // pairs.
        switch (value)
        {
            case Garvevik.Types.RS232TcpMode.Client:
                ProtoWriter.WriteInt32(0, writer);
                break;
            case Garvevik.Types.RS232TcpMode.Server:
                ProtoWriter.WriteInt32(1, writer);
                break;
            case Garvevik.Types.RS232TcpMode.MDXRS232Proxy:
                ProtoWriter.WriteInt32(2, writer);
                break;
            default:
                ProtoWriter.ThrowEnumException(writer, value);
                break;
        }
    }

    private static Garvevik.Types.RS232TcpMode Read(Garvevik.Types.RS232TcpMode value, ProtoReader reader)
    {
        int wireValue = reader.ReadInt32();
        switch (wireValue)
        {
            case 0:
                value = Garvevik.Types.RS232TcpMode.Client;
                break;
            case 1:
                value = Garvevik.Types.RS232TcpMode.Server;
                break;
            case 2:
                value = Garvevik.Types.RS232TcpMode.MDXRS232Proxy;
                break;
            default:
                reader.ThrowEnumException(typeof(Garvevik.Types.RS232TcpMode), wireValue);
                break;
        }
        return value;
    }

    private static void Write(Garvevik.Types.UserRole value, ProtoWriter writer)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        // Four members map to 0 through 3, with NotLogged last at 3.
        switch (value)
        {
            case Garvevik.Types.UserRole.Administrator:
                ProtoWriter.WriteInt32(0, writer);
                break;
            case Garvevik.Types.UserRole.Operator:
                ProtoWriter.WriteInt32(1, writer);
                break;
            case Garvevik.Types.UserRole.User:
                ProtoWriter.WriteInt32(2, writer);
                break;
            case Garvevik.Types.UserRole.NotLogged:
                ProtoWriter.WriteInt32(3, writer);
                break;
            default:
                ProtoWriter.ThrowEnumException(writer, value);
                break;
        }
    }

    private static Garvevik.Types.UserRole Read(Garvevik.Types.UserRole value, ProtoReader reader)
    {
        // Wire 4 or above throws, since 3 is the highest role number.
        int wireValue = reader.ReadInt32();
        switch (wireValue)
        {
            case 0:
                value = Garvevik.Types.UserRole.Administrator;
                break;
            case 1:
                value = Garvevik.Types.UserRole.Operator;
                break;
            case 2:
                value = Garvevik.Types.UserRole.User;
                break;
            case 3:
                value = Garvevik.Types.UserRole.NotLogged;
                break;
            default:
                reader.ThrowEnumException(typeof(Garvevik.Types.UserRole), wireValue);
                break;
        }
        return value;
    }

    private static void Write(Garvevik.Types.DisplayModeOrigin value, ProtoWriter writer)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        // FromFrameGrabber writes 0 and FromParameters writes 1; anything else throws.
        switch (value)
        {
            case Garvevik.Types.DisplayModeOrigin.FromFrameGrabber:
                ProtoWriter.WriteInt32(0, writer);
                break;
            case Garvevik.Types.DisplayModeOrigin.FromParameters:
                ProtoWriter.WriteInt32(1, writer);
                break;
            default:
                ProtoWriter.ThrowEnumException(writer, value);
                break;
        }
    }

    private static Garvevik.Types.DisplayModeOrigin Read(Garvevik.Types.DisplayModeOrigin value, ProtoReader reader)
    {
        int wireValue = reader.ReadInt32();
        switch (wireValue)
        {
            case 0:
                value = Garvevik.Types.DisplayModeOrigin.FromFrameGrabber;
                break;
            case 1:
                value = Garvevik.Types.DisplayModeOrigin.FromParameters;
                break;
            default:
                reader.ThrowEnumException(typeof(Garvevik.Types.DisplayModeOrigin), wireValue);
                break;
        }
        return value;
    }

    private static void Write(Garvevik.Types.DisplayScaling value, ProtoWriter writer)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        // Unscaled, ScaleToOutputMode and ScaleToFrameSize write 0, 1 and 2.
        switch (value)
        {
            case Garvevik.Types.DisplayScaling.Unscaled:
                ProtoWriter.WriteInt32(0, writer);
                break;
            case Garvevik.Types.DisplayScaling.ScaleToOutputMode:
                ProtoWriter.WriteInt32(1, writer);
                break;
            case Garvevik.Types.DisplayScaling.ScaleToFrameSize:
                ProtoWriter.WriteInt32(2, writer);
                break;
            default:
                ProtoWriter.ThrowEnumException(writer, value);
                break;
        }
    }

    private static Garvevik.Types.DisplayScaling Read(Garvevik.Types.DisplayScaling value, ProtoReader reader)
    {
        int wireValue = reader.ReadInt32();
        switch (wireValue)
        {
            case 0:
                value = Garvevik.Types.DisplayScaling.Unscaled;
                break;
            case 1:
                value = Garvevik.Types.DisplayScaling.ScaleToOutputMode;
                break;
            case 2:
                value = Garvevik.Types.DisplayScaling.ScaleToFrameSize;
                break;
            default:
                reader.ThrowEnumException(typeof(Garvevik.Types.DisplayScaling), wireValue);
                break;
        }
        return value;
    }

    private static void Write(ServiceStack.ResponseStatus value, ProtoWriter writer)
    {
        // The exact-type test rejects any subclass instance, which throws rather than being
        // written with only the base members.
        if (value.GetType() != typeof(ServiceStack.ResponseStatus)) ThrowUnexpectedSubtype(typeof(ServiceStack.ResponseStatus), value.GetType());
        // Null strings are skipped because protobuf has no null. On read, an absent field leaves
        // the property untouched, so a null comes back as null on a new object.
        if (value.ErrorCode != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(value.ErrorCode, writer); }
        if (value.Message != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); ProtoWriter.WriteString(value.Message, writer); }
        if (value.StackTrace != null) { ProtoWriter.WriteFieldHeader(3, WireType.String, writer); ProtoWriter.WriteString(value.StackTrace, writer); }
        if (value.Errors != null)
        {
            // Each error becomes its own field-4 entry holding a length-prefixed sub-message.
            // StartSubItem and EndSubItem supply that length around the body written by
            // Write(error).
            foreach (ServiceStack.ResponseError error in value.Errors)
            {
                // Null list items are dropped, so a list of a, null, b reads back as a, b with two
                // items.
                if (error == null) continue;
                ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(error, writer);
                Write(error, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }
        // Meta is written last, as field 5, and a null dictionary writes nothing.
        WriteMeta(value.Meta, 5, writer);
    }

    private static ServiceStack.ResponseStatus Read(ServiceStack.ResponseStatus value, ProtoReader reader)
    {
        int num;
        string text;
        // ReadFieldHeader returns 0 at the end of this message or sub-item, which ends the loop.
        // Field numbers not handled below go to SkipField.
        while ((num = reader.ReadFieldHeader()) > 0)
        {
            // The object is created on the first header and registered with NoteObject before any
            // member is read. An instance passed in is filled instead of replaced.
            if (value == null) { value = new ServiceStack.ResponseStatus(); ProtoReader.NoteObject(value, reader); }
            switch (num)
            {
                case 1: text = reader.ReadString(); if (text != null) value.ErrorCode = text; break;
                case 2: text = reader.ReadString(); if (text != null) value.Message = text; break;
                case 3: text = reader.ReadString(); if (text != null) value.StackTrace = text; break;
                case 4:
                    // Items are appended to the existing list, as the other repeated fields are.
                    if (value.Errors == null) value.Errors = new List<ServiceStack.ResponseError>();
                    // Consumes a run of consecutive field-4 entries: TryReadFieldHeader(4) takes
                    // the next header only if it is field 4, otherwise leaving it for the outer
                    // loop. Entries separated by other fields still land in the same list because
                    // the list is reused.
                    do
                    {
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        // Passing null makes the ResponseError reader build a fresh instance for
                        // each entry.
                        value.Errors.Add(Read((ServiceStack.ResponseError)null, reader));
                        ProtoReader.EndSubItem(token, reader);
                    } while (reader.TryReadFieldHeader(4));
                    break;
                // Meta entries are added into the existing dictionary by ReadMeta rather than
                // replacing it.
                case 5: value.Meta = ReadMeta(value.Meta, 5, reader); break;
                default: reader.SkipField(); break;
            }
        }
        // A message with no fields, such as a zero-length sub-item, still yields a new
        // ResponseStatus rather than null.
        if (value == null) { value = new ServiceStack.ResponseStatus(); ProtoReader.NoteObject(value, reader); }
        return value;
    }

    private static void Write(Garvevik.Types.NetworkPort value, ProtoWriter writer)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        switch (value)
        {
            case Garvevik.Types.NetworkPort.Port1:
                ProtoWriter.WriteInt32(0, writer);
                break;
            case Garvevik.Types.NetworkPort.Port2:
                ProtoWriter.WriteInt32(1, writer);
                break;
            default:
                ProtoWriter.ThrowEnumException(writer, value);
                break;
        }
    }

    private static Garvevik.Types.NetworkPort Read(Garvevik.Types.NetworkPort value, ProtoReader reader)
    {
        int wireValue = reader.ReadInt32();
        switch (wireValue)
        {
            case 0:
                value = Garvevik.Types.NetworkPort.Port1;
                break;
            case 1:
                value = Garvevik.Types.NetworkPort.Port2;
                break;
            default:
                reader.ThrowEnumException(typeof(Garvevik.Types.NetworkPort), wireValue);
                break;
        }
        return value;
    }

    private static void Write(ServiceStack.ResponseError value, ProtoWriter writer)
    {
        // Same exact-type rule as ResponseStatus: only a plain ResponseError is written.
        if (value.GetType() != typeof(ServiceStack.ResponseError)) ThrowUnexpectedSubtype(typeof(ServiceStack.ResponseError), value.GetType());
        if (value.ErrorCode != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(value.ErrorCode, writer); }
        if (value.FieldName != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); ProtoWriter.WriteString(value.FieldName, writer); }
        if (value.Message != null) { ProtoWriter.WriteFieldHeader(3, WireType.String, writer); ProtoWriter.WriteString(value.Message, writer); }
        // ResponseError numbers Meta as field 4 while ResponseStatus uses 5, which is why
        // WriteMeta takes the field number as a parameter.
        WriteMeta(value.Meta, 4, writer);
    }

    private static ServiceStack.ResponseError Read(ServiceStack.ResponseError value, ProtoReader reader)
    {
        int num;
        string text;
        while ((num = reader.ReadFieldHeader()) > 0)
        {
            // Created and noted on the first header, as in the ResponseStatus reader.
            if (value == null) { value = new ServiceStack.ResponseError(); ProtoReader.NoteObject(value, reader); }
            switch (num)
            {
                case 1: text = reader.ReadString(); if (text != null) value.ErrorCode = text; break;
                case 2: text = reader.ReadString(); if (text != null) value.FieldName = text; break;
                case 3: text = reader.ReadString(); if (text != null) value.Message = text; break;
                case 4: value.Meta = ReadMeta(value.Meta, 4, reader); break;
                default: reader.SkipField(); break;
            }
        }
        // An empty sub-item gives a new ResponseError with all members left null.
        if (value == null) { value = new ServiceStack.ResponseError(); ProtoReader.NoteObject(value, reader); }
        return value;
    }

    /// <summary>
    /// A Meta dictionary goes out as one KeyValuePair&lt;string, string&gt; entry (key 160) per item.
    /// </summary>
    private static void WriteMeta(Dictionary<string, string> meta, int fieldNumber, ProtoWriter writer)
    {
        // Null and empty dictionaries both write nothing. After reading into a new object, Meta is
        // null in both cases, so an empty dictionary does not come back as empty.
        if (meta == null) return;
        // Each entry is its own repeated field in the dictionary's enumeration order; the reader
        // adds them in that same order.
        foreach (KeyValuePair<string, string> entry in meta)
        {
            ProtoWriter.WriteFieldHeader(fieldNumber, WireType.String, writer);
            // No instance is passed, because a KeyValuePair is a struct and has no object to
            // track.
            SubItemToken token = ProtoWriter.StartSubItem(null, writer);
            Write(entry, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
    }

    /// <summary>
    /// Adds the run of entries into the existing dictionary, creating it when there is none; a key
    /// sent twice throws, as in the other dictionary readers.
    /// </summary>
    private static Dictionary<string, string> ReadMeta(Dictionary<string, string> meta, int fieldNumber, ProtoReader reader)
    {
        // ReadMeta runs only after a Meta field header has been read, so the dictionary is created
        // only when at least one entry arrived.
        if (meta == null) meta = new Dictionary<string, string>();
        do
        {
            SubItemToken token = ProtoReader.StartSubItem(reader);
            // default(KeyValuePair) gives the pair reader a null key and value to start from, so a
            // field missing on the wire stays null.
            KeyValuePair<string, string> entry = Read(default(KeyValuePair<string, string>), reader);
            ProtoReader.EndSubItem(token, reader);
            // An entry sent without a key field leaves Key null, which Dictionary.Add rejects with
            // ArgumentNullException. A repeated key raises ArgumentException.
            meta.Add(entry.Key, entry.Value);
        } while (reader.TryReadFieldHeader(fieldNumber));
        return meta;
    }

    private static void Write(KeyValuePair<string, string> pair, ProtoWriter writer)
    {
        // Each half is written only when non-null. A null Value writes just field 1 and reads back
        // as null.
        if (pair.Key != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(pair.Key, writer); }
        if (pair.Value != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); ProtoWriter.WriteString(pair.Value, writer); }
    }

    private static KeyValuePair<string, string> Read(KeyValuePair<string, string> pair, ProtoReader reader)
    {
        // Starts from the pair passed in, so a field absent on the wire keeps the incoming half;
        // ReadMeta passes default, giving null.
        string key = pair.Key;
        string value = pair.Value;
        int num;
        string text;
        while ((num = reader.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                // A repeated field number overwrites the earlier one, so the last key or value on
                // the wire wins.
                case 1: text = reader.ReadString(); if (text != null) key = text; break;
                case 2: text = reader.ReadString(); if (text != null) value = text; break;
                default: reader.SkipField(); break;
            }
        }
        // KeyValuePair is immutable, so a new pair is built from the two locals.
        return new KeyValuePair<string, string>(key, value);
    }
}
