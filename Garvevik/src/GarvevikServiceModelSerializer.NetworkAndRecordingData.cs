/*
 * Protocol Buffers serialization routines for network configuration and status, time-protocol
 * settings, picture adjustment values, encoder rate control, recording settings and result
 * collections, written as static Write and Read overloads on the partial TypeModel. Each Write
 * emits only the fields that differ from their default (false, 0, null or Unknown), and puts a
 * field header with the field number and wire type before each one. Each Read loops over field
 * headers until the reader reports 0, dispatches on the field number, and skips numbers it does
 * not know, so a message with extra fields still loads. Instances are created lazily and
 * registered with NoteObject, so a caller can pass an existing object for the data to be merged
 * into. Nested messages (SystemTime, Result) are bracketed by StartSubItem and EndSubItem around
 * the matching overload, which bounds the inner read or write to its own length prefix.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
public sealed partial class GarvevikServiceModelSerializer : global::ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Decodes a NetworkConfigData message. Fields 1 to 12 are strings, a bool and an int that map
    /// straight onto properties, and field 13 is an enum checked against its three known values.
    /// The passed instance is updated in place; if null was passed, a new one is returned, even
    /// when the message holds no fields.
    /// </summary>
    private static Garvevik.Types.NetworkConfigData Read(Garvevik.Types.NetworkConfigData instance, global::ProtoBuf.ProtoReader source)
    {
        int num;
        // ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends the
        // loop. A positive value is the field number of the next value, and the reader keeps that
        // value's wire type for the following Read call.
        while ((num = source.ReadFieldHeader()) > 0)
        {
            // Reset to the enum default for every header, although only field 13 uses it.
            Garvevik.Types.NetworkLinkConfiguration networkLinkConfiguration = default(Garvevik.Types.NetworkLinkConfiguration);
            switch (num)
            {
                case 1:
                    // Creation waits until a field actually arrives, so a non-null instance from
                    // the caller is merged into rather than replaced. NoteObject registers the new
                    // object with the reader right after construction, before any property is set.
                    // The same guard repeats in every case below.
                    if (instance == null)
                    {
                        instance = new global::Garvevik.Types.NetworkConfigData()
                        ;
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    string s = source.ReadString();
                    // A null result leaves the existing AdapterName untouched, so merging never
                    // clears a value that is already set. An empty string is non-null and is still
                    // assigned.
                    if (s != null)
                    {
                        instance.AdapterName = s;
                    }
                    continue;
                case 2:
                    if (instance == null)
                    {
                        instance = new global::Garvevik.Types.NetworkConfigData()
                        ;
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    string s1 = source.ReadString();
                    if (s1 != null)
                    {
                        instance.DnsName = s1;
                    }
                    continue;
                case 3:
                    if (instance == null)
                    {
                        instance = new global::Garvevik.Types.NetworkConfigData()
                        ;
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    string s2 = source.ReadString();
                    if (s2 != null)
                    {
                        instance.MacAddress = s2;
                    }
                    continue;
                case 4:
                    if (instance == null)
                    {
                        instance = new global::Garvevik.Types.NetworkConfigData()
                        ;
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    // Booleans arrive as varints. UseDhcp is assigned even when false, because a
                    // field that is present on the wire overrides whatever the instance held.
                    bool flag = source.ReadBoolean();
                    instance.UseDhcp = flag;
                    continue;
                case 5:
                    if (instance == null)
                    {
                        instance = new global::Garvevik.Types.NetworkConfigData()
                        ;
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    string s3 = source.ReadString();
                    if (s3 != null)
                    {
                        instance.Ipv4Address = s3;
                    }
                    continue;
                case 6:
                    if (instance == null)
                    {
                        instance = new global::Garvevik.Types.NetworkConfigData()
                        ;
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    string s4 = source.ReadString();
                    if (s4 != null)
                    {
                        instance.Ipv4BroadcastAddress = s4;
                    }
                    continue;
                case 7:
                    if (instance == null)
                    {
                        instance = new global::Garvevik.Types.NetworkConfigData()
                        ;
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    string s5 = source.ReadString();
                    if (s5 != null)
                    {
                        instance.Ipv4Gateway = s5;
                    }
                    continue;
                case 8:
                    if (instance == null)
                    {
                        instance = new global::Garvevik.Types.NetworkConfigData()
                        ;
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    string s6 = source.ReadString();
                    if (s6 != null)
                    {
                        instance.Ipv4NetMask = s6;
                    }
                    continue;
                case 9:
                    if (instance == null)
                    {
                        instance = new global::Garvevik.Types.NetworkConfigData()
                        ;
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    // Ipv4Metric is read as a 32-bit varint. A negative metric takes ten bytes on
                    // the wire, because int32 values are sign-extended to 64 bits before encoding.
                    int i = source.ReadInt32();
                    instance.Ipv4Metric = i;
                    continue;
                case 10:
                    if (instance == null)
                    {
                        instance = new global::Garvevik.Types.NetworkConfigData()
                        ;
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    string s7 = source.ReadString();
                    if (s7 != null)
                    {
                        instance.Ipv6Address = s7;
                    }
                    continue;
                case 11:
                    if (instance == null)
                    {
                        instance = new global::Garvevik.Types.NetworkConfigData()
                        ;
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    string s8 = source.ReadString();
                    if (s8 != null)
                    {
                        instance.Ipv6NetMask = s8;
                    }
                    continue;
                case 12:
                    if (instance == null)
                    {
                        instance = new global::Garvevik.Types.NetworkConfigData()
                        ;
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    string s9 = source.ReadString();
                    if (s9 != null)
                    {
                        instance.Ipv6Gateway = s9;
                    }
                    continue;
                case 13:
                    if (instance == null)
                    {
                        instance = new global::Garvevik.Types.NetworkConfigData()
                        ;
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    int num1 = source.ReadInt32();
                    // Wire value 0 maps to Single, 1 to DualLink and 2 to Quad. For example, the
                    // bytes 0x68 0x01 are field 13 ((13 << 3) | 0 = 0x68) as a varint with value
                    // 1, and they yield DualLink.
                    if (num1 == 0)
                    {
                        networkLinkConfiguration = global::Garvevik.Types.NetworkLinkConfiguration.Single;
                    }
                    else if (num1 == 1)
                    {
                        networkLinkConfiguration = global::Garvevik.Types.NetworkLinkConfiguration.DualLink;
                    }
                    else if (num1 == 2)
                    {
                        networkLinkConfiguration = global::Garvevik.Types.NetworkLinkConfiguration.Quad;
                    }
                    else
                    {
                        // Any other number, for example 3, goes to ThrowEnumException, so an
                        // unrecognised link configuration fails the read.
                        source.ThrowEnumException(typeof(global::Garvevik.Types.NetworkLinkConfiguration), num1);
                    }
                    instance.NetworkLinkConfiguration = networkLinkConfiguration;
                    continue;
            }
            // Reached only for field numbers outside 1 to 13. The instance is still created so the
            // result is non-null, and SkipField then steps over the unknown value using its wire
            // type.
            if (instance == null)
            {
                instance = new global::Garvevik.Types.NetworkConfigData()
                ;
                global::ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            source.SkipField();
        }
        // A message with no fields at all still produces a fresh NetworkConfigData that has only
        // its constructor defaults.
        if (instance == null)
        {
            instance = new global::Garvevik.Types.NetworkConfigData()
            ;
            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
        }
        return instance;
    }

    /// <summary>
    /// Encodes LinkStatus, Speed and Duplex as fields 1 to 3, leaving out any that holds its
    /// default.
    /// </summary>
    private static void Write(Garvevik.Types.NetworkStatus instance, global::ProtoBuf.ProtoWriter dest)
    {
        // Only the exact type is accepted. An instance of a subclass is rejected through
        // ThrowUnexpectedSubtype before any byte is written.
        if (instance.GetType() != typeof(global::Garvevik.Types.NetworkStatus))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.Types.NetworkStatus), instance.GetType());
        }
        bool linkStatus = instance.LinkStatus;
        // false is the default and is left off the wire. A reader that sees no field 1 keeps
        // LinkStatus at its own default.
        if (linkStatus)
        {
            // Header for field 1 with the varint wire type. The tag byte is (1 << 3) | 0 = 0x08,
            // followed by 0x01 for true.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteBoolean(linkStatus, dest);
        }
        int speed = instance.Speed;
        // Zero is omitted. A Speed of 1000 would be written as tag 0x10 followed by the varint
        // bytes 0xE8 0x07 (the low seven bits 0x68 with the continuation bit set, then 1000 >> 7 =
        // 7).
        if (speed != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(speed, dest);
        }
        Garvevik.Types.NetworkDuplex duplex = instance.Duplex;
        // Unknown is the default and is not written. Half and Full become 1 and 2, so Full is
        // encoded as 0x18 0x02.
        if (duplex != Garvevik.Types.NetworkDuplex.Unknown)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
            Garvevik.Types.NetworkDuplex networkDuplex = duplex;
            if (networkDuplex == Garvevik.Types.NetworkDuplex.Unknown)
            {
                global::ProtoBuf.ProtoWriter.WriteInt32(0, dest);
                return;
            }
            else if (networkDuplex == Garvevik.Types.NetworkDuplex.Half)
            {
                // Returning straight after the value only skips code below this method's last
                // field, so nothing else is lost.
                global::ProtoBuf.ProtoWriter.WriteInt32(1, dest);
                return;
            }
            else if (networkDuplex == Garvevik.Types.NetworkDuplex.Full)
            {
                global::ProtoBuf.ProtoWriter.WriteInt32(2, dest);
                return;
            }
            // A Duplex outside the named values is passed to ThrowEnumException rather than
            // written as a raw number.
            global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, networkDuplex);
        }
    }

    /// <summary>
    /// Reverses the NetworkStatus Write. Fields 1 to 3 fill LinkStatus, Speed and Duplex, with the
    /// same lazy creation and unknown-field skipping as the other readers.
    /// </summary>
    private static Garvevik.Types.NetworkStatus Read(Garvevik.Types.NetworkStatus instance, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            Garvevik.Types.NetworkDuplex networkDuplex = default(Garvevik.Types.NetworkDuplex);
            switch (num)
            {
                case 1:
                    if (instance == null)
                    {
                        instance = new global::Garvevik.Types.NetworkStatus()
                        ;
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    // Assigned unconditionally, so a true that arrives on the wire overrides a
                    // false already held by a merged instance.
                    bool flag = source.ReadBoolean();
                    instance.LinkStatus = flag;
                    continue;
                case 2:
                    if (instance == null)
                    {
                        instance = new global::Garvevik.Types.NetworkStatus()
                        ;
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    int i = source.ReadInt32();
                    instance.Speed = i;
                    continue;
                case 3:
                    if (instance == null)
                    {
                        instance = new global::Garvevik.Types.NetworkStatus()
                        ;
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    // Duplex wire values 0, 1 and 2 map back to Unknown, Half and Full, the same
                    // numbers Write emits. Any other value goes to ThrowEnumException.
                    int num1 = source.ReadInt32();
                    if (num1 == 0)
                    {
                        networkDuplex = global::Garvevik.Types.NetworkDuplex.Unknown;
                    }
                    else if (num1 == 1)
                    {
                        networkDuplex = global::Garvevik.Types.NetworkDuplex.Half;
                    }
                    else if (num1 == 2)
                    {
                        networkDuplex = global::Garvevik.Types.NetworkDuplex.Full;
                    }
                    else
                    {
                        source.ThrowEnumException(typeof(global::Garvevik.Types.NetworkDuplex), num1);
                    }
                    instance.Duplex = networkDuplex;
                    continue;
            }
            // Field numbers above 3 end up here. The instance is created if needed and the value
            // is skipped.
            if (instance == null)
            {
                instance = new global::Garvevik.Types.NetworkStatus()
                ;
                global::ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            source.SkipField();
        }
        // An empty message still returns a new instance, so the caller never receives null from
        // this reader.
        if (instance == null)
        {
            instance = new global::Garvevik.Types.NetworkStatus()
            ;
            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
        }
        return instance;
    }

    /// <summary>
    /// Encodes Enable as field 1 and ServerAddress as field 2. Both are optional on the wire.
    /// </summary>
    private static void Write(Garvevik.Types.NetworkTimeProtocolData instance, global::ProtoBuf.ProtoWriter dest)
    {
        if (instance.GetType() != typeof(global::Garvevik.Types.NetworkTimeProtocolData))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.Types.NetworkTimeProtocolData), instance.GetType());
        }
        bool enable = instance.Enable;
        if (enable)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteBoolean(enable, dest);
        }
        string serverAddress = instance.ServerAddress;
        // A null address ends the method early. It is the last field, so the early return drops
        // nothing else.
        if (serverAddress == null)
        {
            return;
        }
        // Field 2 uses the length-delimited wire type with tag (2 << 3) | 2 = 0x12, followed by
        // the UTF-8 byte length and the bytes. A three-character ASCII address takes five bytes in
        // total.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(serverAddress, dest);
    }

    /// <summary>
    /// Decodes a NetworkTimeProtocolData message, merging into the instance passed in if there is
    /// one.
    /// </summary>
    private static Garvevik.Types.NetworkTimeProtocolData Read(Garvevik.Types.NetworkTimeProtocolData instance, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    if (instance == null)
                    {
                        instance = new global::Garvevik.Types.NetworkTimeProtocolData()
                        ;
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    bool flag = source.ReadBoolean();
                    instance.Enable = flag;
                    continue;
                case 2:
                    if (instance == null)
                    {
                        instance = new global::Garvevik.Types.NetworkTimeProtocolData()
                        ;
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    string s = source.ReadString();
                    // An empty string on the wire is still assigned. Only a null result is
                    // ignored.
                    if (s != null)
                    {
                        instance.ServerAddress = s;
                    }
                    continue;
            }
            // Any field other than 1 or 2 is skipped, so newer senders with extra fields stay
            // readable.
            if (instance == null)
            {
                instance = new global::Garvevik.Types.NetworkTimeProtocolData()
                ;
                global::ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            source.SkipField();
        }
        if (instance == null)
        {
            instance = new global::Garvevik.Types.NetworkTimeProtocolData()
            ;
            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
        }
        return instance;
    }

    /// <summary>
    /// Encodes four signed picture values (Hue, Brightness, Contrast, Saturation) as fields 1 to 4.
    /// Zero counts as the default and is omitted, so a reader recognises a zero only by the field
    /// being absent.
    /// </summary>
    private static void Write(Garvevik.Types.ProcampsData instance, global::ProtoBuf.ProtoWriter dest)
    {
        if (instance.GetType() != typeof(global::Garvevik.Types.ProcampsData))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.Types.ProcampsData), instance.GetType());
        }
        int hue = instance.Hue;
        if (hue != 0)
        {
            // Negative adjustments go through as well. WriteInt32 sign-extends them, so a Hue of
            // -5 takes ten varint bytes after the 0x08 tag, while a Hue of 5 takes one.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(hue, dest);
        }
        int brightness = instance.Brightness;
        if (brightness != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(brightness, dest);
        }
        int contrast = instance.Contrast;
        if (contrast != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(contrast, dest);
        }
        int saturation = instance.Saturation;
        if (saturation != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(saturation, dest);
        }
    }

    /// <summary>
    /// Decodes the four picture values. A field that is missing leaves the property as the instance
    /// already had it.
    /// </summary>
    private static Garvevik.Types.ProcampsData Read(Garvevik.Types.ProcampsData instance, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    if (instance == null)
                    {
                        instance = new global::Garvevik.Types.ProcampsData()
                        ;
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    // ReadInt32 undoes the sign extension, turning the ten-byte encoding of -5
                    // back into -5.
                    int i = source.ReadInt32();
                    instance.Hue = i;
                    continue;
                case 2:
                    if (instance == null)
                    {
                        instance = new global::Garvevik.Types.ProcampsData()
                        ;
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    int i1 = source.ReadInt32();
                    instance.Brightness = i1;
                    continue;
                case 3:
                    if (instance == null)
                    {
                        instance = new global::Garvevik.Types.ProcampsData()
                        ;
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    int i2 = source.ReadInt32();
                    instance.Contrast = i2;
                    continue;
                case 4:
                    if (instance == null)
                    {
                        instance = new global::Garvevik.Types.ProcampsData()
                        ;
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    int i3 = source.ReadInt32();
                    instance.Saturation = i3;
                    continue;
            }
            // Numbers above 4 are skipped after the instance has been ensured.
            if (instance == null)
            {
                instance = new global::Garvevik.Types.ProcampsData()
                ;
                global::ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            source.SkipField();
        }
        if (instance == null)
        {
            instance = new global::Garvevik.Types.ProcampsData()
            ;
            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
        }
        return instance;
    }

    /// <summary>
    /// Encodes two booleans and then six quantizer bounds as fields 1 to 8. The bounds come in
    /// min/max pairs for I, P and B, and each is written only when it is non-zero.
    /// </summary>
    private static void Write(Garvevik.Types.RateControl instance, global::ProtoBuf.ProtoWriter dest)
    {
        if (instance.GetType() != typeof(global::Garvevik.Types.RateControl))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.Types.RateControl), instance.GetType());
        }
        bool allowFrameSkipping = instance.AllowFrameSkipping;
        if (allowFrameSkipping)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteBoolean(allowFrameSkipping, dest);
        }
        bool allowFillingBits = instance.AllowFillingBits;
        if (allowFillingBits)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteBoolean(allowFillingBits, dest);
        }
        // Each bound is written on its own. The serializer does not compare a minimum with its
        // matching maximum.
        int qPMinI = instance.QPMinI;
        if (qPMinI != 0)
        {
            // The tag for field 3 as a varint is 0x18, so a QPMinI of 20 is encoded as 0x18 0x14.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(qPMinI, dest);
        }
        int qPMaxI = instance.QPMaxI;
        if (qPMaxI != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(qPMaxI, dest);
        }
        int qPMinP = instance.QPMinP;
        if (qPMinP != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(qPMinP, dest);
        }
        int qPMaxP = instance.QPMaxP;
        if (qPMaxP != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(qPMaxP, dest);
        }
        int qPMinB = instance.QPMinB;
        if (qPMinB != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(qPMinB, dest);
        }
        int qPMaxB = instance.QPMaxB;
        if (qPMaxB != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(qPMaxB, dest);
        }
    }

    /// <summary>
    /// Decodes RateControl. Each of the eight cases sets exactly one property, and any other number
    /// is skipped.
    /// </summary>
    private static Garvevik.Types.RateControl Read(Garvevik.Types.RateControl instance, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    if (instance == null)
                    {
                        instance = new global::Garvevik.Types.RateControl()
                        ;
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    bool flag = source.ReadBoolean();
                    instance.AllowFrameSkipping = flag;
                    continue;
                case 2:
                    if (instance == null)
                    {
                        instance = new global::Garvevik.Types.RateControl()
                        ;
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    bool flag1 = source.ReadBoolean();
                    instance.AllowFillingBits = flag1;
                    continue;
                case 3:
                    if (instance == null)
                    {
                        instance = new global::Garvevik.Types.RateControl()
                        ;
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    // Fields can arrive in any order. A later repeat of the same field number
                    // simply overwrites the earlier value.
                    int i = source.ReadInt32();
                    instance.QPMinI = i;
                    continue;
                case 4:
                    if (instance == null)
                    {
                        instance = new global::Garvevik.Types.RateControl()
                        ;
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    int i1 = source.ReadInt32();
                    instance.QPMaxI = i1;
                    continue;
                case 5:
                    if (instance == null)
                    {
                        instance = new global::Garvevik.Types.RateControl()
                        ;
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    int i2 = source.ReadInt32();
                    instance.QPMinP = i2;
                    continue;
                case 6:
                    if (instance == null)
                    {
                        instance = new global::Garvevik.Types.RateControl()
                        ;
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    int i3 = source.ReadInt32();
                    instance.QPMaxP = i3;
                    continue;
                case 7:
                    if (instance == null)
                    {
                        instance = new global::Garvevik.Types.RateControl()
                        ;
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    int i4 = source.ReadInt32();
                    instance.QPMinB = i4;
                    continue;
                case 8:
                    if (instance == null)
                    {
                        instance = new global::Garvevik.Types.RateControl()
                        ;
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    int i5 = source.ReadInt32();
                    instance.QPMaxB = i5;
                    continue;
            }
            if (instance == null)
            {
                instance = new global::Garvevik.Types.RateControl()
                ;
                global::ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            source.SkipField();
        }
        if (instance == null)
        {
            instance = new global::Garvevik.Types.RateControl()
            ;
            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
        }
        return instance;
    }

    /// <summary>
    /// Encodes RecordingData: two flags, two strings, one nested SystemTime and two integers as
    /// fields 1 to 7, leaving out defaults.
    /// </summary>
    private static void Write(Garvevik.Types.RecordingData instance, global::ProtoBuf.ProtoWriter dest)
    {
        if (instance.GetType() != typeof(global::Garvevik.Types.RecordingData))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.Types.RecordingData), instance.GetType());
        }
        bool enable = instance.Enable;
        if (enable)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteBoolean(enable, dest);
        }
        string baseName = instance.BaseName;
        // BaseName and Path are optional strings. Null leaves the field out, while an empty string
        // is still written as a zero-length value (tag then 0x00).
        if (baseName != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(baseName, dest);
        }
        string str = instance.Path;
        if (str != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(str, dest);
        }
        bool isDelayed = instance.IsDelayed;
        if (isDelayed)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteBoolean(isDelayed, dest);
        }
        Garvevik.Types.SystemTime delayedStartTime = instance.DelayedStartTime;
        // DelayedStartTime is a nested message, written length-delimited under tag (5 << 3) | 2 =
        // 0x2A. A null value omits it.
        if (delayedStartTime != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
            // StartSubItem opens the length-prefixed body, the SystemTime overload of Write fills
            // it, and EndSubItem closes it using the token. The three calls must stay paired and
            // in this order, or the length prefix will not match the body.
            global::ProtoBuf.SubItemToken subItemToken = global::ProtoBuf.ProtoWriter.StartSubItem(delayedStartTime, dest);
            Write(delayedStartTime, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(subItemToken, dest);
        }
        int delayedDuration = instance.DelayedDuration;
        // DelayedDuration and MaxFileDuration are plain int32 values that are omitted when they
        // are 0.
        if (delayedDuration != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(delayedDuration, dest);
        }
        int maxFileDuration = instance.MaxFileDuration;
        if (maxFileDuration != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(maxFileDuration, dest);
        }
    }

    /// <summary>
    /// Decodes RecordingData, including the nested SystemTime under field 5.
    /// </summary>
    private static Garvevik.Types.RecordingData Read(Garvevik.Types.RecordingData instance, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    if (instance == null)
                    {
                        instance = new global::Garvevik.Types.RecordingData()
                        ;
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    bool flag = source.ReadBoolean();
                    instance.Enable = flag;
                    continue;
                case 2:
                    if (instance == null)
                    {
                        instance = new global::Garvevik.Types.RecordingData()
                        ;
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    string s = source.ReadString();
                    if (s != null)
                    {
                        instance.BaseName = s;
                    }
                    continue;
                case 3:
                    if (instance == null)
                    {
                        instance = new global::Garvevik.Types.RecordingData()
                        ;
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    string s1 = source.ReadString();
                    if (s1 != null)
                    {
                        instance.Path = s1;
                    }
                    continue;
                case 4:
                    if (instance == null)
                    {
                        instance = new global::Garvevik.Types.RecordingData()
                        ;
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    bool flag1 = source.ReadBoolean();
                    instance.IsDelayed = flag1;
                    continue;
                case 5:
                    if (instance == null)
                    {
                        instance = new global::Garvevik.Types.RecordingData()
                        ;
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    // The current DelayedStartTime is passed to the SystemTime reader, so an
                    // incoming nested message merges into the existing object.
                    Garvevik.Types.SystemTime delayedStartTime = instance.DelayedStartTime;
                    // StartSubItem reads the length prefix and limits the reader to that many
                    // bytes, so the nested field loop stops at the end of its own body. EndSubItem
                    // must follow to restore the outer limit before the next outer field is read.
                    global::ProtoBuf.SubItemToken subItemToken = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    Garvevik.Types.SystemTime systemTime = Read(delayedStartTime, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(subItemToken, source);
                    Garvevik.Types.SystemTime systemTime1 = systemTime;
                    // Only a non-null result is stored, so reading the nested message never clears
                    // the property.
                    if (systemTime1 != null)
                    {
                        instance.DelayedStartTime = systemTime1;
                    }
                    continue;
                case 6:
                    if (instance == null)
                    {
                        instance = new global::Garvevik.Types.RecordingData()
                        ;
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    int i = source.ReadInt32();
                    instance.DelayedDuration = i;
                    continue;
                case 7:
                    if (instance == null)
                    {
                        instance = new global::Garvevik.Types.RecordingData()
                        ;
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    int i1 = source.ReadInt32();
                    instance.MaxFileDuration = i1;
                    continue;
            }
            if (instance == null)
            {
                instance = new global::Garvevik.Types.RecordingData()
                ;
                global::ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            // Unknown fields, including any above 7, are skipped after the instance exists.
            source.SkipField();
        }
        if (instance == null)
        {
            instance = new global::Garvevik.Types.RecordingData()
            ;
            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
        }
        return instance;
    }

    /// <summary>
    /// Encodes each element as its own field-1 entry (tag 0x0A) that holds a length-prefixed
    /// Result. An empty collection writes no bytes at all.
    /// </summary>
    private static void Write(Garvevik.Types.ResultCollection instance, global::ProtoBuf.ProtoWriter dest)
    {
        if (instance.GetType() != typeof(global::Garvevik.Types.ResultCollection))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.Types.ResultCollection), instance.GetType());
        }
        // The using block disposes the enumerator even when a nested write throws.
        using (global::System.Collections.Generic.IEnumerator<Garvevik.Types.Result> enumerator = instance.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                Garvevik.Types.Result current = enumerator.Current;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                // Each element gets its own StartSubItem/EndSubItem pair, so every Result carries
                // its own length prefix.
                global::ProtoBuf.SubItemToken subItemToken = global::ProtoBuf.ProtoWriter.StartSubItem(current, dest);
                Write(current, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(subItemToken, dest);
            }
        }
    }

    /// <summary>
    /// Decodes a sequence of Result entries under field 1 and appends them to the collection.
    /// </summary>
    private static Garvevik.Types.ResultCollection Read(Garvevik.Types.ResultCollection instance, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            // Only field 1 carries elements. Any other number is skipped.
            if (num != 1)
            {
                if (instance == null)
                {
                    instance = new global::Garvevik.Types.ResultCollection()
                    ;
                    global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                }
                source.SkipField();
            }
            else
            {
                if (instance == null)
                {
                    instance = new global::Garvevik.Types.ResultCollection()
                    ;
                    global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                }
                // The field number is kept so the inner loop can go on consuming consecutive
                // headers that have the same number.
                int num1 = source.FieldNumber;
                // The outer loop has already read the first element's header, so the do-while
                // decodes one Result before it checks for more. TryReadFieldHeader consumes the
                // next header only if it is field 1 again, so three adjacent results run the body
                // three times before control returns to the outer loop.
                do
                {
                    Garvevik.Types.ResultCollection resultCollection = instance;
                    global::ProtoBuf.SubItemToken subItemToken = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    // Null is passed, so each element is decoded as a new Result rather than
                    // merged into an earlier one.
                    Garvevik.Types.Result result = Read((Garvevik.Types.Result)null, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(subItemToken, source);
                    // Elements are appended. A collection passed in with items keeps those items
                    // and gains the decoded ones after them.
                    resultCollection.Add(result);
                }
                while (source.TryReadFieldHeader(num1));
            }
        }
        // When there are no field-1 entries, an empty collection is returned rather than null.
        if (instance == null)
        {
            instance = new global::Garvevik.Types.ResultCollection()
            ;
            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
        }
        return instance;
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
