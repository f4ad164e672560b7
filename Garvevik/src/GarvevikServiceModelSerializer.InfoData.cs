/*
 * Converts the device-status objects to and from the protocol buffer wire format through paired
 * static Write and Read methods on the serializer model. Write for the device base type first
 * emits the decoder or encoder part as nested field 1 or 2. It then writes the shared base fields,
 * and each nested part goes through its own Write overload. Read reverses this, switching the
 * object it fills to the matching derived type when field 1 or 2 appears. Every Read loops over
 * field headers, creates its target only when a field or the end of input needs it, and skips
 * field numbers it does not know. Enums travel as fixed integer codes mapped by explicit switches
 * in both directions, so each pair of tables must change together.
 */
using System;
using System.Collections.Generic;

#pragma warning disable 1591, 0612
#region Designer generated code

public sealed partial class GarvevikServiceModelSerializer : global::ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Fills obj from one DecoderFailsafeInfo message, or a new instance when obj is null, and
    /// returns it; passing an existing instance merges the incoming fields over its current values,
    /// since fields absent from the input are left untouched.
    /// </summary>
    private static global::Garvevik.Types.DecoderFailsafeInfo Read(global::Garvevik.Types.DecoderFailsafeInfo obj, global::ProtoBuf.ProtoReader source)
    {
        int fieldNumber;
        // ReadFieldHeader yields the next field number, and a value of zero or less at the end of
        // this message or sub-item, which ends the loop.
        while((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            bool b;
            switch(fieldNumber)
            {
                case 1:
                    // Creation waits for the first field read, and NoteObject registers the new
                    // instance with the reader right after construction; the same guard repeats in
                    // every case because any field may arrive first.
                    if(obj == default(global::Garvevik.Types.DecoderFailsafeInfo)) { obj = new global::Garvevik.Types.DecoderFailsafeInfo(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                    b = source.ReadBoolean();
                    obj.Active = b;
                    continue;
                case 2:
                    if(obj == default(global::Garvevik.Types.DecoderFailsafeInfo)) { obj = new global::Garvevik.Types.DecoderFailsafeInfo(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                    // A null string leaves the current FileName in place rather than clearing it.
                    string fileName = source.ReadString();
                    if(fileName != default(string))
                    {
                        obj.FileName = fileName;
                    }
                    continue;
                case 3:
                    if(obj == default(global::Garvevik.Types.DecoderFailsafeInfo)) { obj = new global::Garvevik.Types.DecoderFailsafeInfo(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                    // Fields 3 to 5 are read as signed 64-bit integers; a field missing from the
                    // input keeps the value the object already had, which for a new instance is
                    // whatever its constructor sets.
                    long fileSize_0 = source.ReadInt64();
                    obj.FileSize = fileSize_0;
                    continue;
                case 4:
                    if(obj == default(global::Garvevik.Types.DecoderFailsafeInfo)) { obj = new global::Garvevik.Types.DecoderFailsafeInfo(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                    long freeSpaceSize_1 = source.ReadInt64();
                    obj.FreeSpaceSize = freeSpaceSize_1;
                    continue;
                case 5:
                    if(obj == default(global::Garvevik.Types.DecoderFailsafeInfo)) { obj = new global::Garvevik.Types.DecoderFailsafeInfo(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                    long totalSize_2 = source.ReadInt64();
                    obj.TotalSize = totalSize_2;
                    continue;
                default:
                    if(obj == default(global::Garvevik.Types.DecoderFailsafeInfo)) { obj = new global::Garvevik.Types.DecoderFailsafeInfo(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                    // Unknown field numbers are consumed and discarded so they do not stop the
                    // read; the object is still created, so a message holding only unknown fields
                    // yields an instance.
                    source.SkipField();
                    break;
            }
        }
        // An empty message never enters the loop, so this guard makes the method return a new
        // instance instead of null.
        if(obj == default(global::Garvevik.Types.DecoderFailsafeInfo)) { obj = new global::Garvevik.Types.DecoderFailsafeInfo(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
        return obj;
    }
    /// <summary>
    /// Writes the decoder-specific part of a device record; it is reached as nested field 1 from
    /// the DeviceInfoData Write and writes only the decoder's own fields 1 to 3, leaving the base
    /// fields to that caller.
    /// </summary>
    private static void Write(global::Garvevik.Types.DecoderInfoData obj, global::ProtoBuf.ProtoWriter dest)
    {
        // Only the exact DecoderInfoData type is accepted; an instance of a further subclass makes
        // ThrowUnexpectedSubtype throw, so such a subclass cannot be written through this layout.
        Type type = obj.GetType();
        if(type != typeof(global::Garvevik.Types.DecoderInfoData))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.Types.DecoderInfoData), type);
        }
        global::Garvevik.Types.DecoderState state = obj.State;
        // A value equal to the enum's default is omitted, so a reader sees no field 1 and keeps
        // whatever state it already had.
        if(state != default(global::Garvevik.Types.DecoderState))
        {
            // Field 1 as a varint gives the header byte (1 << 3) | 0 = 8, so
            // DecoderState.Connected goes out as the bytes 8 and 4.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            // Each member maps to a fixed wire code, 0 for Idle through 5 for Disconnected,
            // matching the switch in the Read below; a value outside these members makes
            // ThrowEnumException throw.
            switch(state)
            {
                case global::Garvevik.Types.DecoderState.Idle:
                    global::ProtoBuf.ProtoWriter.WriteInt32((Int32)0, dest);
                    break;
                case global::Garvevik.Types.DecoderState.Open:
                    global::ProtoBuf.ProtoWriter.WriteInt32((Int32)1, dest);
                    break;
                case global::Garvevik.Types.DecoderState.Closed:
                    global::ProtoBuf.ProtoWriter.WriteInt32((Int32)2, dest);
                    break;
                case global::Garvevik.Types.DecoderState.Connecting:
                    global::ProtoBuf.ProtoWriter.WriteInt32((Int32)3, dest);
                    break;
                case global::Garvevik.Types.DecoderState.Connected:
                    global::ProtoBuf.ProtoWriter.WriteInt32((Int32)4, dest);
                    break;
                case global::Garvevik.Types.DecoderState.Disconnected:
                    global::ProtoBuf.ProtoWriter.WriteInt32((Int32)5, dest);
                    break;
                default:
                    global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, state);
                    break;
            }
        }
        // Each dictionary entry becomes its own length-delimited field 2 holding a key/value
        // sub-message written by the KeyValuePair overload of Write; a null or empty dictionary
        // writes nothing.
        Dictionary<global::Garvevik.Types.DecodeStreamId, global::Garvevik.Types.DecodeStreamInfoPair> valueByValueId = obj.InfoByStreamId;
        if(valueByValueId != default(global::System.Collections.Generic.Dictionary<global::Garvevik.Types.DecodeStreamId, global::Garvevik.Types.DecodeStreamInfoPair>))
        {
            foreach (var kvp in valueByValueId)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                // StartSubItem opens a length-delimited sub-message and EndSubItem closes it with
                // the token it returned, so the two calls must pair up around each nested Write.
                global::ProtoBuf.SubItemToken kvpToken = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(kvp, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(kvpToken, dest);
            }
        }
        // The failsafe record is nested as field 3, header byte (3 << 3) | 2 = 26, and is written
        // only when it is not null.
        global::Garvevik.Types.DecoderFailsafeInfo obj0 = obj.FailsafeInfo;
        if(obj0 != default(global::Garvevik.Types.DecoderFailsafeInfo))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token_0 = global::ProtoBuf.ProtoWriter.StartSubItem(obj0, dest);
            Write(obj0, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token_0, dest);
        }
    }
    /// <summary>
    /// Reads the decoder-specific sub-message into obj, creating a DecoderInfoData when obj is
    /// null, and returns the result to the DeviceInfoData Read that opened the sub-item.
    /// </summary>
    private static global::Garvevik.Types.DecoderInfoData Read(global::Garvevik.Types.DecoderInfoData obj, global::ProtoBuf.ProtoReader source)
    {
        int fieldNumber;
        while((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            int num;
            // state is reset on every pass of the loop, so each field 1 is decoded on its own and
            // a repeated field 1 leaves the last value.
            global::Garvevik.Types.DecoderState state = default(global::Garvevik.Types.DecoderState);
            global::System.Collections.Generic.Dictionary<global::Garvevik.Types.DecodeStreamId, global::Garvevik.Types.DecodeStreamInfoPair> infoByStreamId;
            global::System.Collections.Generic.KeyValuePair<global::Garvevik.Types.DecodeStreamId, global::Garvevik.Types.DecodeStreamInfoPair> object0;
            global::ProtoBuf.SubItemToken token;
            switch(fieldNumber)
            {
                case 1:
                    if(obj == default(global::Garvevik.Types.DecoderInfoData)) { obj = new global::Garvevik.Types.DecoderInfoData(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                    num = source.ReadInt32();
                    // Wire codes 0 to 5 map back to the same members the Write above emits; any
                    // other code, such as 6, makes ThrowEnumException throw, so the assignment
                    // after the switch runs only for known codes.
                    switch(num)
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
                            state = global::Garvevik.Types.DecoderState.Connecting;
                            break;
                        case 4:
                            state = global::Garvevik.Types.DecoderState.Connected;
                            break;
                        case 5:
                            state = global::Garvevik.Types.DecoderState.Disconnected;
                            break;
                        default:
                            source.ThrowEnumException(typeof(global::Garvevik.Types.DecoderState), num);
                            break;
                    }
                    obj.State = state;
                    continue;
                case 2:
                    if(obj == default(global::Garvevik.Types.DecoderInfoData)) { obj = new global::Garvevik.Types.DecoderInfoData(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                    // An existing dictionary is reused so new entries are added to it; only a null
                    // one is replaced by a new dictionary, which is assigned back to the object.
                    infoByStreamId = obj.InfoByStreamId;
                    if(infoByStreamId == default(global::System.Collections.Generic.Dictionary<global::Garvevik.Types.DecodeStreamId, global::Garvevik.Types.DecodeStreamInfoPair>)){infoByStreamId = new global::System.Collections.Generic.Dictionary<global::Garvevik.Types.DecodeStreamId, global::Garvevik.Types.DecodeStreamInfoPair>(); obj.InfoByStreamId = infoByStreamId;}
                    {
                        // FieldNumber is the field just read, here 2; the do/while consumes each
                        // directly following field 2 in the same pass, because TryReadFieldHeader
                        // reads the next header only when it carries that number.
                        int fieldNumber0 = source.FieldNumber;
                        do {
                            // Each entry starts from a default pair and is filled by the
                            // KeyValuePair overload of Read inside its own sub-item.
                            object0 = default(global::System.Collections.Generic.KeyValuePair<global::Garvevik.Types.DecodeStreamId, global::Garvevik.Types.DecodeStreamInfoPair>);
                            global::System.Collections.Generic.KeyValuePair<global::Garvevik.Types.DecodeStreamId, global::Garvevik.Types.DecodeStreamInfoPair> object0_0 = object0;
                            token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            global::System.Collections.Generic.KeyValuePair<global::Garvevik.Types.DecodeStreamId, global::Garvevik.Types.DecodeStreamInfoPair> object0_1 = Read(object0_0, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                            // Dictionary.Add throws on a duplicate key, so two entries with the
                            // same stream id, or an entry whose id is already in a reused
                            // dictionary, make the read fail.
                            infoByStreamId.Add(object0_1.Key, object0_1.Value);
                        } while (source.TryReadFieldHeader(fieldNumber0));
                    }
                    continue;
                case 3:
                    if(obj == default(global::Garvevik.Types.DecoderInfoData)) { obj = new global::Garvevik.Types.DecoderInfoData(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                    // The current failsafe record is passed in so the nested fields merge into it;
                    // the Read above creates one when it is null.
                    global::Garvevik.Types.DecoderFailsafeInfo failsafeInfo = obj.FailsafeInfo;
                    token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    global::Garvevik.Types.DecoderFailsafeInfo failsafeInfo_0 = Read(failsafeInfo, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                    global::Garvevik.Types.DecoderFailsafeInfo failsafeInfo_1 = failsafeInfo_0;
                    // That Read does not return null, so the result is always assigned back.
                    if(failsafeInfo_1 != default(global::Garvevik.Types.DecoderFailsafeInfo))
                    {
                        obj.FailsafeInfo = failsafeInfo_1;
                    }
                    continue;
                default:
                    if(obj == default(global::Garvevik.Types.DecoderInfoData)) { obj = new global::Garvevik.Types.DecoderInfoData(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                    source.SkipField();
                    break;
            }
        }
        // Ensures a non-null DecoderInfoData is returned even for an empty sub-message.
        if(obj == default(global::Garvevik.Types.DecoderInfoData)) { obj = new global::Garvevik.Types.DecoderInfoData(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
        return obj;
    }
    /// <summary>
    /// Writes a device record: first the derived part as a nested field, then the base fields 3 to
    /// 7 shared by both device kinds.
    /// </summary>
    private static void Write(global::Garvevik.Types.DeviceInfoData obj, global::ProtoBuf.ProtoWriter dest)
    {
        // Both casts are taken up front; the is-checks below decide which one is used, with
        // DecoderInfoData tested before EncoderInfoData.
        global::Garvevik.Types.DecoderInfoData derived = obj as global::Garvevik.Types.DecoderInfoData;
        global::Garvevik.Types.EncoderInfoData derived_0 = obj as global::Garvevik.Types.EncoderInfoData;
        if(obj is global::Garvevik.Types.DecoderInfoData)
        {
            // A decoder's own fields travel inside field 1 and an encoder's inside field 2;
            // writing this nested part before the base fields lets the reader settle the derived
            // type before it fills base values.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken derivedToken = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
            Write(derived, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(derivedToken, dest);
        }
        else if(obj is global::Garvevik.Types.EncoderInfoData)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken derivedToken_0 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
            Write(derived_0, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(derivedToken_0, dest);
        }
        else
        {
            // A plain DeviceInfoData writes no nested part, while any other subtype of it throws.
            Type type = obj.GetType();
            if(type != typeof(global::Garvevik.Types.DeviceInfoData))
            {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.Types.DeviceInfoData), type);
            }
        }

        // DeviceType follows the same omit-when-default rule; the codes are 0 for Decoder, 1 for
        // Encoder and 2 for None, so None is written as header byte (3 << 3) | 0 = 24 followed by
        // 2.
        global::Garvevik.Types.DeviceType deviceType = obj.DeviceType;
        if(deviceType != default(global::Garvevik.Types.DeviceType))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
            switch(deviceType)
            {
                case global::Garvevik.Types.DeviceType.Decoder:
                    global::ProtoBuf.ProtoWriter.WriteInt32((Int32)0, dest);
                    break;
                case global::Garvevik.Types.DeviceType.Encoder:
                    global::ProtoBuf.ProtoWriter.WriteInt32((Int32)1, dest);
                    break;
                case global::Garvevik.Types.DeviceType.None:
                    global::ProtoBuf.ProtoWriter.WriteInt32((Int32)2, dest);
                    break;
                default:
                    global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, deviceType);
                    break;
            }
        }
        // Strings and the byte array are written only when not null; an empty string or empty
        // array is still written as a zero-length field.
        string valueFirmwareRevision = obj.FirmwareRevision;
        if(valueFirmwareRevision != default(string))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(valueFirmwareRevision, dest);
        }
        string valueSerialNumber = obj.SerialNumber;
        if(valueSerialNumber != default(string))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(valueSerialNumber, dest);
        }
        byte[] valueHdmiOutEdid = obj.HdmiOutEdid;
        if(valueHdmiOutEdid != default(byte[]))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteBytes(valueHdmiOutEdid, dest);
        }
        // Network status entries are written one per field 7, in the dictionary's enumeration
        // order, each as a key/value sub-message.
        Dictionary<global::Garvevik.Types.NetworkPort, global::Garvevik.Types.NetworkStatus> valueByValueId = obj.NetworkStatusByPort;
        if(valueByValueId != default(global::System.Collections.Generic.Dictionary<global::Garvevik.Types.NetworkPort, global::Garvevik.Types.NetworkStatus>))
        {
            foreach (var kvp in valueByValueId)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.SubItemToken kvpToken = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(kvp, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(kvpToken, dest);
            }
        }
    }
    /// <summary>
    /// Reads a device record and returns the filled object, whose runtime type depends on which
    /// nested field was present, 1 for decoder or 2 for encoder.
    /// </summary>
    private static global::Garvevik.Types.DeviceInfoData Read(global::Garvevik.Types.DeviceInfoData obj, global::ProtoBuf.ProtoReader source)
    {
        int fieldNumber;
        while((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            int num;
            global::Garvevik.Types.DeviceType deviceType = default(global::Garvevik.Types.DeviceType);
            global::ProtoBuf.SubItemToken token;
            switch(fieldNumber)
            {
                case 1:
                    // When base fields arrived before field 1, obj exists but is not a decoder; a
                    // new DecoderInfoData is created, Merge carries obj's values into it so
                    // nothing already read is lost, and it replaces obj.
                    if(obj != null && !(obj is global::Garvevik.Types.DecoderInfoData))
                    {
                        global::Garvevik.Types.DecoderInfoData derived = new global::Garvevik.Types.DecoderInfoData();
                        global::ProtoBuf.ProtoReader.NoteObject(derived, source);
                        obj = (global::Garvevik.Types.DeviceInfoData)global::ProtoBuf.ProtoReader.Merge(source, obj, derived);
                    }
                    // If obj is null the cast yields null, and the nested Read creates the
                    // DecoderInfoData itself.
                    global::Garvevik.Types.DecoderInfoData read_Derived = (global::Garvevik.Types.DecoderInfoData)obj;
                    token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    global::Garvevik.Types.DecoderInfoData read_Derived_0 = Read(read_Derived, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                    // obj now refers to the decoder instance, so later base fields 3 to 7 are set
                    // on it.
                    obj = read_Derived_0;
                    continue;
                case 2:
                    // Encoder data in field 2 gets the same handling: a non-encoder obj is carried
                    // over into a new EncoderInfoData before the nested Read.
                    if(obj != null && !(obj is global::Garvevik.Types.EncoderInfoData))
                    {
                        global::Garvevik.Types.EncoderInfoData derived0 = new global::Garvevik.Types.EncoderInfoData();
                        global::ProtoBuf.ProtoReader.NoteObject(derived0, source);
                        obj = (global::Garvevik.Types.DeviceInfoData)global::ProtoBuf.ProtoReader.Merge(source, obj, derived0);
                    }
                    global::Garvevik.Types.EncoderInfoData read_Derived1 = (global::Garvevik.Types.EncoderInfoData)obj;
                    token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    global::Garvevik.Types.EncoderInfoData read_Derived_1 = Read(read_Derived1, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                    obj = read_Derived_1;
                    continue;
                case 3:
                    // Base fields create a plain DeviceInfoData when nothing exists yet; a later
                    // field 1 or 2 then moves its values into the derived type as above.
                    if(obj == default(global::Garvevik.Types.DeviceInfoData)) { obj = new global::Garvevik.Types.DeviceInfoData(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                    num = source.ReadInt32();
                    // Codes 0, 1 and 2 map back to Decoder, Encoder and None as in Write; any
                    // other code throws.
                    switch(num)
                    {
                        case 0:
                            deviceType = global::Garvevik.Types.DeviceType.Decoder;
                            break;
                        case 1:
                            deviceType = global::Garvevik.Types.DeviceType.Encoder;
                            break;
                        case 2:
                            deviceType = global::Garvevik.Types.DeviceType.None;
                            break;
                        default:
                            source.ThrowEnumException(typeof(global::Garvevik.Types.DeviceType), num);
                            break;
                    }
                    obj.DeviceType = deviceType;
                    continue;
                case 4:
                    if(obj == default(global::Garvevik.Types.DeviceInfoData)) { obj = new global::Garvevik.Types.DeviceInfoData(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                    string firmwareRevision = source.ReadString();
                    if(firmwareRevision != default(string))
                    {
                        obj.FirmwareRevision = firmwareRevision;
                    }
                    continue;
                case 5:
                    if(obj == default(global::Garvevik.Types.DeviceInfoData)) { obj = new global::Garvevik.Types.DeviceInfoData(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                    string serialNumber = source.ReadString();
                    if(serialNumber != default(string))
                    {
                        obj.SerialNumber = serialNumber;
                    }
                    continue;
                case 6:
                    if(obj == default(global::Garvevik.Types.DeviceInfoData)) { obj = new global::Garvevik.Types.DeviceInfoData(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                    // AppendBytes adds the incoming bytes after any array already in HdmiOutEdid
                    // instead of replacing it, so reading into an object that already holds EDID
                    // data extends that data.
                    byte[] hdmiOutEdid = global::ProtoBuf.ProtoReader.AppendBytes(obj.HdmiOutEdid, source);
                    if(hdmiOutEdid != default(byte[]))
                    {
                        obj.HdmiOutEdid = hdmiOutEdid;
                    }
                    continue;
                case 7:
                    if(obj == default(global::Garvevik.Types.DeviceInfoData)) { obj = new global::Garvevik.Types.DeviceInfoData(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                    global::System.Collections.Generic.Dictionary<global::Garvevik.Types.NetworkPort, global::Garvevik.Types.NetworkStatus> networkStatusByPort = obj.NetworkStatusByPort;
                    // As with the decoder's stream map, an existing dictionary is reused and only
                    // a null one is replaced.
                    if(networkStatusByPort == default(global::System.Collections.Generic.Dictionary<global::Garvevik.Types.NetworkPort, global::Garvevik.Types.NetworkStatus>)){networkStatusByPort = new global::System.Collections.Generic.Dictionary<global::Garvevik.Types.NetworkPort, global::Garvevik.Types.NetworkStatus>(); obj.NetworkStatusByPort = networkStatusByPort;}
                    {
                        int fieldNumber0 = source.FieldNumber;
                        do {
                            global::System.Collections.Generic.KeyValuePair<global::Garvevik.Types.NetworkPort, global::Garvevik.Types.NetworkStatus> kvp;
                            kvp = default(global::System.Collections.Generic.KeyValuePair<global::Garvevik.Types.NetworkPort, global::Garvevik.Types.NetworkStatus>);
                            global::System.Collections.Generic.KeyValuePair<global::Garvevik.Types.NetworkPort, global::Garvevik.Types.NetworkStatus> kvpTmp = kvp;
                            token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            global::System.Collections.Generic.KeyValuePair<global::Garvevik.Types.NetworkPort, global::Garvevik.Types.NetworkStatus> kvp_0 = Read(kvpTmp, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                            // A repeated port, within the input or already in the reused
                            // dictionary, makes Add throw.
                            networkStatusByPort.Add(kvp_0.Key, kvp_0.Value);
                        } while (source.TryReadFieldHeader(fieldNumber0));
                    }
                    continue;
                default:
                    if(obj == default(global::Garvevik.Types.DeviceInfoData)) { obj = new global::Garvevik.Types.DeviceInfoData(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                    source.SkipField();
                    break;
            }
        }
        if(obj == default(global::Garvevik.Types.DeviceInfoData)) { obj = new global::Garvevik.Types.DeviceInfoData(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
        return obj;
    }
    /// <summary>
    /// Writes the encoder-specific sub-message nested in field 2 of a device record; like the
    /// decoder Write, it accepts only the exact EncoderInfoData type.
    /// </summary>
    private static void Write(global::Garvevik.Types.EncoderInfoData obj, global::ProtoBuf.ProtoWriter dest)
    {
        Type type = obj.GetType();
        if(type != typeof(global::Garvevik.Types.EncoderInfoData))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.Types.EncoderInfoData), type);
        }
        global::Garvevik.Types.EncoderState state = obj.State;
        if(state != default(global::Garvevik.Types.EncoderState))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            // Codes run from 0 for Initializing to 4 for Recording and must match the Read below;
            // Encoding, for instance, goes out as header byte 8 followed by 3.
            switch(state)
            {
                case global::Garvevik.Types.EncoderState.Initializing:
                    global::ProtoBuf.ProtoWriter.WriteInt32((Int32)0, dest);
                    break;
                case global::Garvevik.Types.EncoderState.Ready:
                    global::ProtoBuf.ProtoWriter.WriteInt32((Int32)1, dest);
                    break;
                case global::Garvevik.Types.EncoderState.AwaitingConnection:
                    global::ProtoBuf.ProtoWriter.WriteInt32((Int32)2, dest);
                    break;
                case global::Garvevik.Types.EncoderState.Encoding:
                    global::ProtoBuf.ProtoWriter.WriteInt32((Int32)3, dest);
                    break;
                case global::Garvevik.Types.EncoderState.Recording:
                    global::ProtoBuf.ProtoWriter.WriteInt32((Int32)4, dest);
                    break;
                default:
                    global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, state);
                    break;
            }
        }
        string valueStreamAddress = obj.StreamAddress;
        if(valueStreamAddress != default(string))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(valueStreamAddress, dest);
        }
        // Boolean flags are written only when true, since false is the default; a reader that sees
        // no field 3, 5, 6 or 7 leaves that flag as it was.
        bool valueHdmiInVideoPresent = obj.HdmiInVideoPresent;
        if(valueHdmiInVideoPresent != default(bool))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteBoolean(valueHdmiInVideoPresent, dest);
        }
        // The video mode and the result are nested messages written by their own Write overloads
        // as fields 4 and 8, and only when not null.
        global::Garvevik.Types.VideoMode obj0 = obj.HdmiInVideoMode;
        if(obj0 != default(global::Garvevik.Types.VideoMode))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(obj0, dest);
            Write(obj0, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
        bool valueAnalogInAudioPresent = obj.AnalogInAudioPresent;
        if(valueAnalogInAudioPresent != default(bool))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteBoolean(valueAnalogInAudioPresent, dest);
        }
        bool valueHdmiInAudioPresent = obj.HdmiInAudioPresent;
        if(valueHdmiInAudioPresent != default(bool))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteBoolean(valueHdmiInAudioPresent, dest);
        }
        bool valueDelayedRecordingInProgress = obj.DelayedRecordingInProgress;
        if(valueDelayedRecordingInProgress != default(bool))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteBoolean(valueDelayedRecordingInProgress, dest);
        }
        // Result is the last field, 8, with header byte (8 << 3) | 2 = 66.
        global::Garvevik.Types.Result obj1 = obj.Result;
        if(obj1 != default(global::Garvevik.Types.Result))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token_0 = global::ProtoBuf.ProtoWriter.StartSubItem(obj1, dest);
            Write(obj1, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token_0, dest);
        }
    }
    /// <summary>
    /// Reads the encoder sub-message into obj, creating an EncoderInfoData when obj is null, and
    /// returns it to the DeviceInfoData Read.
    /// </summary>
    private static global::Garvevik.Types.EncoderInfoData Read(global::Garvevik.Types.EncoderInfoData obj, global::ProtoBuf.ProtoReader source)
    {
        int fieldNumber;
        while((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            int num;
            global::Garvevik.Types.EncoderState state = default(global::Garvevik.Types.EncoderState);
            global::ProtoBuf.SubItemToken token;
            switch(fieldNumber)
            {
                case 1:
                    if(obj == default(global::Garvevik.Types.EncoderInfoData)) { obj = new global::Garvevik.Types.EncoderInfoData(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                    num = source.ReadInt32();
                    // Codes 0 to 4 map back to the EncoderState members; any other code throws
                    // through ThrowEnumException.
                    switch(num)
                    {
                        case 0:
                            state = global::Garvevik.Types.EncoderState.Initializing;
                            break;
                        case 1:
                            state = global::Garvevik.Types.EncoderState.Ready;
                            break;
                        case 2:
                            state = global::Garvevik.Types.EncoderState.AwaitingConnection;
                            break;
                        case 3:
                            state = global::Garvevik.Types.EncoderState.Encoding;
                            break;
                        case 4:
                            state = global::Garvevik.Types.EncoderState.Recording;
                            break;
                        default:
                            source.ThrowEnumException(typeof(global::Garvevik.Types.EncoderState), num);
                            break;
                    }
                    obj.State = state;
                    continue;
                case 2:
                    if(obj == default(global::Garvevik.Types.EncoderInfoData)) { obj = new global::Garvevik.Types.EncoderInfoData(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                    string streamAddress = source.ReadString();
                    if(streamAddress != default(string))
                    {
                        obj.StreamAddress = streamAddress;
                    }
                    continue;
                case 3:
                    if(obj == default(global::Garvevik.Types.EncoderInfoData)) { obj = new global::Garvevik.Types.EncoderInfoData(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                    // Each flag read overwrites the property, so a repeated field 3 leaves the
                    // last value.
                    bool hdmiInVideoPresent = source.ReadBoolean();
                    obj.HdmiInVideoPresent = hdmiInVideoPresent;
                    continue;
                case 4:
                    if(obj == default(global::Garvevik.Types.EncoderInfoData)) { obj = new global::Garvevik.Types.EncoderInfoData(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                    // The existing video mode is passed to its Read so incoming fields merge into
                    // it; the result is assigned back only when not null.
                    global::Garvevik.Types.VideoMode hdmiInVideoMode = obj.HdmiInVideoMode;
                    token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    global::Garvevik.Types.VideoMode hdmiInVideoMode_0 = Read(hdmiInVideoMode, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                    global::Garvevik.Types.VideoMode hdmiInVideoMode_1 = hdmiInVideoMode_0;
                    if(hdmiInVideoMode_1 != default(global::Garvevik.Types.VideoMode))
                    {
                        obj.HdmiInVideoMode = hdmiInVideoMode_1;
                    }
                    continue;
                case 5:
                    if(obj == default(global::Garvevik.Types.EncoderInfoData)) { obj = new global::Garvevik.Types.EncoderInfoData(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                    bool analogInAudioPresent = source.ReadBoolean();
                    obj.AnalogInAudioPresent = analogInAudioPresent;
                    continue;
                case 6:
                    if(obj == default(global::Garvevik.Types.EncoderInfoData)) { obj = new global::Garvevik.Types.EncoderInfoData(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                    bool hdmiInAudioPresent = source.ReadBoolean();
                    obj.HdmiInAudioPresent = hdmiInAudioPresent;
                    continue;
                case 7:
                    if(obj == default(global::Garvevik.Types.EncoderInfoData)) { obj = new global::Garvevik.Types.EncoderInfoData(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                    bool delayedRecordingInProgress = source.ReadBoolean();
                    obj.DelayedRecordingInProgress = delayedRecordingInProgress;
                    continue;
                case 8:
                    if(obj == default(global::Garvevik.Types.EncoderInfoData)) { obj = new global::Garvevik.Types.EncoderInfoData(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                    // Result is merged the same way as the video mode, starting from the object's
                    // current value.
                    global::Garvevik.Types.Result result = obj.Result;
                    token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    global::Garvevik.Types.Result result_0 = Read(result, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                    global::Garvevik.Types.Result result_1 = result_0;
                    if(result_1 != default(global::Garvevik.Types.Result))
                    {
                        obj.Result = result_1;
                    }
                    continue;
                default:
                    if(obj == default(global::Garvevik.Types.EncoderInfoData)) { obj = new global::Garvevik.Types.EncoderInfoData(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                    source.SkipField();
                    break;
            }
        }
        // An empty sub-message still yields a new EncoderInfoData rather than null.
        if(obj == default(global::Garvevik.Types.EncoderInfoData)) { obj = new global::Garvevik.Types.EncoderInfoData(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
        return obj;
    }
}

#endregion
#pragma warning restore 1591, 0612
