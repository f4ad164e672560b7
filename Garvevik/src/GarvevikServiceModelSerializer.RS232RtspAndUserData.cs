    /*
     * Converts RS232Data, RtspData, Size, SystemTime, User and VideoMode objects to and from the
     * protocol buffers wire format through protobuf-net's ProtoWriter and ProtoReader. Each Write
     * overload first rejects any instance whose runtime type is not exactly the declared type. It
     * then emits one field header and value per property, skipping properties equal to their
     * type's default. Each Read overload loops over field headers until the reader reports none
     * left, creating the target object lazily and registering it with the reader before assigning
     * properties. Enums pass through explicit switches that map each member to a fixed wire number
     * and back, and unmapped values raise an enum exception. VideoMode nests a Size as a
     * length-delimited sub-item by calling the Size Write overload between StartSubItem and
     * EndSubItem.
     */
    using System;
    using ProtoBuf;
    using ProtoBuf.Meta;

    public sealed partial class GarvevikServiceModelSerializer : TypeModel
    {
        /// <summary>
        /// Writes up to ten RS232Data fields in field-number order 1 to 10. obj must be non-null,
        /// because the subtype check calls GetType on it first. Nothing here delimits the message,
        /// so a caller nesting it must wrap the call in StartSubItem and EndSubItem, as the
        /// VideoMode writer does for Size.
        /// </summary>
        static void Write(global::Garvevik.Types.RS232Data obj, ProtoWriter writer)
        {
            // The comparison is on the exact type, so an instance of a class derived from
            // RS232Data is refused. This writer knows only these ten properties and would
            // otherwise drop anything the subclass adds.
            if (obj.GetType() != typeof(global::Garvevik.Types.RS232Data)) TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.Types.RS232Data), obj.GetType());
            {
                global::System.Boolean value = obj.Enable;
                // A false Enable is not written at all. On reading, an absent field 1 leaves
                // Enable as it was, so false and "not sent" look the same on the wire.
                if (value != default(global::System.Boolean))
                {
                    // Field 1 with wire type Variant gives the key byte (1 << 3) | 0 = 0x08,
                    // followed by 0x01 for true.
                    ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                    ProtoWriter.WriteBoolean(value, writer);
                }
            }
            {
                global::Garvevik.Types.RS232BaudRate value = obj.BaudRate;
                // Whichever BaudRate member has the underlying value zero equals default, so it is
                // skipped here even though the switch below has a case for it.
                if (value != default(global::Garvevik.Types.RS232BaudRate))
                {
                    ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
                    // The wire carries the literal baud number, not the enum's underlying value.
                    // For example, Baud9600 writes key 0x10 and then 9600 as the varint 0x80 0x4B.
                    // Baud115200 needs a three-byte varint.
                    switch (value)
                    {
                        case global::Garvevik.Types.RS232BaudRate.Baud000: ProtoWriter.WriteInt32(0, writer); break;
                        case global::Garvevik.Types.RS232BaudRate.Baud075: ProtoWriter.WriteInt32(75, writer); break;
                        case global::Garvevik.Types.RS232BaudRate.Baud110: ProtoWriter.WriteInt32(110, writer); break;
                        case global::Garvevik.Types.RS232BaudRate.Baud300: ProtoWriter.WriteInt32(300, writer); break;
                        case global::Garvevik.Types.RS232BaudRate.Baud1200: ProtoWriter.WriteInt32(1200, writer); break;
                        case global::Garvevik.Types.RS232BaudRate.Baud2400: ProtoWriter.WriteInt32(2400, writer); break;
                        case global::Garvevik.Types.RS232BaudRate.Baud4800: ProtoWriter.WriteInt32(4800, writer); break;
                        case global::Garvevik.Types.RS232BaudRate.Baud9600: ProtoWriter.WriteInt32(9600, writer); break;
                        case global::Garvevik.Types.RS232BaudRate.Baud19200: ProtoWriter.WriteInt32(19200, writer); break;
                        case global::Garvevik.Types.RS232BaudRate.Baud38400: ProtoWriter.WriteInt32(38400, writer); break;
                        case global::Garvevik.Types.RS232BaudRate.Baud57600: ProtoWriter.WriteInt32(57600, writer); break;
                        case global::Garvevik.Types.RS232BaudRate.Baud115200: ProtoWriter.WriteInt32(115200, writer); break;
                        // A value outside the twelve named cases, such as an arbitrary integer
                        // cast to RS232BaudRate, goes to ThrowEnumException and is not written.
                        default: ProtoWriter.ThrowEnumException(writer, value); break;
                    }
                }
            }
            {
                global::Garvevik.Types.RS232ParityCheck value = obj.Parity;
                if (value != default(global::Garvevik.Types.RS232ParityCheck))
                {
                    ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
                    // Parity goes out as 0, 1 or 2. These numbers must stay in step with the
                    // field-3 read switch, or Odd and Even would swap on a round trip.
                    switch (value)
                    {
                        case global::Garvevik.Types.RS232ParityCheck.None: ProtoWriter.WriteInt32(0, writer); break;
                        case global::Garvevik.Types.RS232ParityCheck.Odd: ProtoWriter.WriteInt32(1, writer); break;
                        case global::Garvevik.Types.RS232ParityCheck.Even: ProtoWriter.WriteInt32(2, writer); break;
                        default: ProtoWriter.ThrowEnumException(writer, value); break;
                    }
                }
            }
            {
                global::Garvevik.Types.RS232DataBitCount value = obj.DataBits;
                if (value != default(global::Garvevik.Types.RS232DataBitCount))
                {
                    ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
                    // Data bits are sent as the actual bit count 5 to 8, or 0 for DataBits000.
                    // This matches the field-4 read switch.
                    switch (value)
                    {
                        case global::Garvevik.Types.RS232DataBitCount.DataBits000: ProtoWriter.WriteInt32(0, writer); break;
                        case global::Garvevik.Types.RS232DataBitCount.DataBits005: ProtoWriter.WriteInt32(5, writer); break;
                        case global::Garvevik.Types.RS232DataBitCount.DataBits006: ProtoWriter.WriteInt32(6, writer); break;
                        case global::Garvevik.Types.RS232DataBitCount.DataBits007: ProtoWriter.WriteInt32(7, writer); break;
                        case global::Garvevik.Types.RS232DataBitCount.DataBits008: ProtoWriter.WriteInt32(8, writer); break;
                        default: ProtoWriter.ThrowEnumException(writer, value); break;
                    }
                }
            }
            {
                global::Garvevik.Types.RS232StopBitCount value = obj.StopBits;
                if (value != default(global::Garvevik.Types.RS232StopBitCount))
                {
                    ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
                    // Stop-bit settings map Default to 0, Stopbits010 to 1 and Stopbits020 to 2.
                    // The same numbers are decoded in the field-5 read case.
                    switch (value)
                    {
                        case global::Garvevik.Types.RS232StopBitCount.Default: ProtoWriter.WriteInt32(0, writer); break;
                        case global::Garvevik.Types.RS232StopBitCount.Stopbits010: ProtoWriter.WriteInt32(1, writer); break;
                        case global::Garvevik.Types.RS232StopBitCount.Stopbits020: ProtoWriter.WriteInt32(2, writer); break;
                        default: ProtoWriter.ThrowEnumException(writer, value); break;
                    }
                }
            }
            {
                global::Garvevik.Types.RS232FlowControl value = obj.FlowControl;
                if (value != default(global::Garvevik.Types.RS232FlowControl))
                {
                    ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
                    // Only two flow-control settings have wire numbers. Any other value of the
                    // enum reaches ThrowEnumException.
                    switch (value)
                    {
                        case global::Garvevik.Types.RS232FlowControl.None: ProtoWriter.WriteInt32(0, writer); break;
                        case global::Garvevik.Types.RS232FlowControl.XonXoff: ProtoWriter.WriteInt32(1, writer); break;
                        default: ProtoWriter.ThrowEnumException(writer, value); break;
                    }
                }
            }
            {
                global::System.String value = obj.TargetDeviceAddress;
                // A null TargetDeviceAddress is omitted. An empty string is not null, so it is
                // written as key 0x3A followed by a zero length byte.
                if (value != default(global::System.String))
                {
                    ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, writer);
                    ProtoWriter.WriteString(value, writer);
                }
            }
            {
                global::Garvevik.Types.RS232Mode value = obj.Mode;
                if (value != default(global::Garvevik.Types.RS232Mode))
                {
                    ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, writer);
                    // Mode numbers 0 to 2 are fixed jointly by this switch and the field-8 read
                    // case. Adding a Mode member means adding a case to both.
                    switch (value)
                    {
                        case global::Garvevik.Types.RS232Mode.SerialPort: ProtoWriter.WriteInt32(0, writer); break;
                        case global::Garvevik.Types.RS232Mode.Tcp: ProtoWriter.WriteInt32(1, writer); break;
                        case global::Garvevik.Types.RS232Mode.TcpOverHttp: ProtoWriter.WriteInt32(2, writer); break;
                        default: ProtoWriter.ThrowEnumException(writer, value); break;
                    }
                }
            }
            {
                global::Garvevik.Types.RS232TcpMode value = obj.TcpMode;
                if (value != default(global::Garvevik.Types.RS232TcpMode))
                {
                    ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, writer);
                    // TcpMode uses the same pairing with the field-9 read case: Client is 0,
                    // Server is 1 and MDXRS232Proxy is 2.
                    switch (value)
                    {
                        case global::Garvevik.Types.RS232TcpMode.Client: ProtoWriter.WriteInt32(0, writer); break;
                        case global::Garvevik.Types.RS232TcpMode.Server: ProtoWriter.WriteInt32(1, writer); break;
                        case global::Garvevik.Types.RS232TcpMode.MDXRS232Proxy: ProtoWriter.WriteInt32(2, writer); break;
                        default: ProtoWriter.ThrowEnumException(writer, value); break;
                    }
                }
            }
            {
                global::System.Int32 value = obj.TcpPort;
                // TcpPort has no range check. A port of 0 is skipped, and 502 writes key 0x50
                // followed by the varint 0xF6 0x03. A negative value takes a ten-byte varint,
                // because int32 varints are sign-extended.
                if (value != default(global::System.Int32))
                {
                    ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, writer);
                    ProtoWriter.WriteInt32(value, writer);
                }
            }
        }
        /// <summary>
        /// Reads an RS232Data message into obj, or into a new instance when obj is null, and
        /// returns it. Passing an existing instance merges: only fields present in the stream
        /// overwrite properties, and the rest keep their current values.
        /// </summary>
        static global::Garvevik.Types.RS232Data Read(global::Garvevik.Types.RS232Data obj, ProtoReader reader)
        {
            int field;
            // ReadFieldHeader returns 0 at the end of the stream or of the enclosing sub-item,
            // which ends the loop. If a field number appears twice, each occurrence is assigned in
            // turn, so the last one wins.
            while ((field = reader.ReadFieldHeader()) > 0)
                switch (field)
                {
                    case 1:
                        {
                            // Creation is repeated in every case because any field may arrive
                            // first. NoteObject registers the new instance with the reader
                            // immediately after construction, before any property is set.
                            if (obj == null) { obj = new global::Garvevik.Types.RS232Data(); ProtoReader.NoteObject(obj, reader); }
                            global::System.Boolean value = reader.ReadBoolean();
                            obj.Enable = value;
                        }
                        break;
                    case 2:
                        {
                            if (obj == null) { obj = new global::Garvevik.Types.RS232Data(); ProtoReader.NoteObject(obj, reader); }
                            // ReadInt32 returns the raw wire number, which the switch turns back
                            // into a member; raw 9600 becomes Baud9600, the inverse of the Write
                            // switch.
                            int raw = reader.ReadInt32();
                            global::Garvevik.Types.RS232BaudRate value;
                            switch (raw)
                            {
                                case 0: value = global::Garvevik.Types.RS232BaudRate.Baud000; break;
                                case 75: value = global::Garvevik.Types.RS232BaudRate.Baud075; break;
                                case 110: value = global::Garvevik.Types.RS232BaudRate.Baud110; break;
                                case 300: value = global::Garvevik.Types.RS232BaudRate.Baud300; break;
                                case 1200: value = global::Garvevik.Types.RS232BaudRate.Baud1200; break;
                                case 2400: value = global::Garvevik.Types.RS232BaudRate.Baud2400; break;
                                case 4800: value = global::Garvevik.Types.RS232BaudRate.Baud4800; break;
                                case 9600: value = global::Garvevik.Types.RS232BaudRate.Baud9600; break;
                                case 19200: value = global::Garvevik.Types.RS232BaudRate.Baud19200; break;
                                case 38400: value = global::Garvevik.Types.RS232BaudRate.Baud38400; break;
                                case 57600: value = global::Garvevik.Types.RS232BaudRate.Baud57600; break;
                                case 115200: value = global::Garvevik.Types.RS232BaudRate.Baud115200; break;
                                // A number with no case, such as 14400, goes to
                                // reader.ThrowEnumException. The default assignment after it only
                                // satisfies C#'s definite-assignment rule for value.
                                default: reader.ThrowEnumException(typeof(global::Garvevik.Types.RS232BaudRate), raw); value = default(global::Garvevik.Types.RS232BaudRate); break;
                            }
                            obj.BaudRate = value;
                        }
                        break;
                    case 3:
                        {
                            if (obj == null) { obj = new global::Garvevik.Types.RS232Data(); ProtoReader.NoteObject(obj, reader); }
                            int raw = reader.ReadInt32();
                            global::Garvevik.Types.RS232ParityCheck value;
                            // Raw 2 yields Even, while raw 3 or any other number goes to
                            // ThrowEnumException, so parity is only ever set to one of the three
                            // named members.
                            switch (raw)
                            {
                                case 0: value = global::Garvevik.Types.RS232ParityCheck.None; break;
                                case 1: value = global::Garvevik.Types.RS232ParityCheck.Odd; break;
                                case 2: value = global::Garvevik.Types.RS232ParityCheck.Even; break;
                                default: reader.ThrowEnumException(typeof(global::Garvevik.Types.RS232ParityCheck), raw); value = default(global::Garvevik.Types.RS232ParityCheck); break;
                            }
                            obj.Parity = value;
                        }
                        break;
                    case 4:
                        {
                            if (obj == null) { obj = new global::Garvevik.Types.RS232Data(); ProtoReader.NoteObject(obj, reader); }
                            int raw = reader.ReadInt32();
                            global::Garvevik.Types.RS232DataBitCount value;
                            // Raw 7 becomes DataBits007. Raw 9, or any count outside 0 and 5 to 8,
                            // has no case.
                            switch (raw)
                            {
                                case 0: value = global::Garvevik.Types.RS232DataBitCount.DataBits000; break;
                                case 5: value = global::Garvevik.Types.RS232DataBitCount.DataBits005; break;
                                case 6: value = global::Garvevik.Types.RS232DataBitCount.DataBits006; break;
                                case 7: value = global::Garvevik.Types.RS232DataBitCount.DataBits007; break;
                                case 8: value = global::Garvevik.Types.RS232DataBitCount.DataBits008; break;
                                default: reader.ThrowEnumException(typeof(global::Garvevik.Types.RS232DataBitCount), raw); value = default(global::Garvevik.Types.RS232DataBitCount); break;
                            }
                            obj.DataBits = value;
                        }
                        break;
                    case 5:
                        {
                            if (obj == null) { obj = new global::Garvevik.Types.RS232Data(); ProtoReader.NoteObject(obj, reader); }
                            int raw = reader.ReadInt32();
                            global::Garvevik.Types.RS232StopBitCount value;
                            // An explicit 0 on the wire sets StopBits to Default. An absent field
                            // 5 instead leaves the current value untouched, which matters when
                            // merging into an existing instance.
                            switch (raw)
                            {
                                case 0: value = global::Garvevik.Types.RS232StopBitCount.Default; break;
                                case 1: value = global::Garvevik.Types.RS232StopBitCount.Stopbits010; break;
                                case 2: value = global::Garvevik.Types.RS232StopBitCount.Stopbits020; break;
                                default: reader.ThrowEnumException(typeof(global::Garvevik.Types.RS232StopBitCount), raw); value = default(global::Garvevik.Types.RS232StopBitCount); break;
                            }
                            obj.StopBits = value;
                        }
                        break;
                    case 6:
                        {
                            if (obj == null) { obj = new global::Garvevik.Types.RS232Data(); ProtoReader.NoteObject(obj, reader); }
                            int raw = reader.ReadInt32();
                            global::Garvevik.Types.RS232FlowControl value;
                            // Only raw 0 and 1 decode, to None and XonXoff respectively.
                            switch (raw)
                            {
                                case 0: value = global::Garvevik.Types.RS232FlowControl.None; break;
                                case 1: value = global::Garvevik.Types.RS232FlowControl.XonXoff; break;
                                default: reader.ThrowEnumException(typeof(global::Garvevik.Types.RS232FlowControl), raw); value = default(global::Garvevik.Types.RS232FlowControl); break;
                            }
                            obj.FlowControl = value;
                        }
                        break;
                    case 7:
                        {
                            if (obj == null) { obj = new global::Garvevik.Types.RS232Data(); ProtoReader.NoteObject(obj, reader); }
                            global::System.String value = reader.ReadString();
                            // The null guard means TargetDeviceAddress is overwritten only with an
                            // actual string. When merging, a previous address survives if field 7
                            // is absent.
                            if (value != default(global::System.String))
                                obj.TargetDeviceAddress = value;
                        }
                        break;
                    case 8:
                        {
                            if (obj == null) { obj = new global::Garvevik.Types.RS232Data(); ProtoReader.NoteObject(obj, reader); }
                            int raw = reader.ReadInt32();
                            global::Garvevik.Types.RS232Mode value;
                            // A raw 2 restores TcpOverHttp, mirroring the field-8 write switch. A
                            // newer Mode number unknown to this switch ends in an enum exception
                            // rather than a wrong mode.
                            switch (raw)
                            {
                                case 0: value = global::Garvevik.Types.RS232Mode.SerialPort; break;
                                case 1: value = global::Garvevik.Types.RS232Mode.Tcp; break;
                                case 2: value = global::Garvevik.Types.RS232Mode.TcpOverHttp; break;
                                default: reader.ThrowEnumException(typeof(global::Garvevik.Types.RS232Mode), raw); value = default(global::Garvevik.Types.RS232Mode); break;
                            }
                            obj.Mode = value;
                        }
                        break;
                    case 9:
                        {
                            if (obj == null) { obj = new global::Garvevik.Types.RS232Data(); ProtoReader.NoteObject(obj, reader); }
                            int raw = reader.ReadInt32();
                            global::Garvevik.Types.RS232TcpMode value;
                            // Raw 2 restores MDXRS232Proxy. The numbers must match the field-9
                            // write switch exactly.
                            switch (raw)
                            {
                                case 0: value = global::Garvevik.Types.RS232TcpMode.Client; break;
                                case 1: value = global::Garvevik.Types.RS232TcpMode.Server; break;
                                case 2: value = global::Garvevik.Types.RS232TcpMode.MDXRS232Proxy; break;
                                default: reader.ThrowEnumException(typeof(global::Garvevik.Types.RS232TcpMode), raw); value = default(global::Garvevik.Types.RS232TcpMode); break;
                            }
                            obj.TcpMode = value;
                        }
                        break;
                    case 10:
                        {
                            if (obj == null) { obj = new global::Garvevik.Types.RS232Data(); ProtoReader.NoteObject(obj, reader); }
                            // Any int32 is accepted here, including 0 and negatives, with no
                            // port-range check.
                            global::System.Int32 value = reader.ReadInt32();
                            obj.TcpPort = value;
                        }
                        break;
                    // Unknown field numbers, such as 11 from a writer with more properties, are
                    // skipped with SkipField so that the rest of the message still parses. obj is
                    // created first, so a message made only of unknown fields still yields an
                    // instance.
                    default:
                        if (obj == null) { obj = new global::Garvevik.Types.RS232Data(); ProtoReader.NoteObject(obj, reader); }
                        reader.SkipField();
                        break;
                }
            // Reached with obj still null when the message had no fields at all, for example when
            // every property was default on the write side. The caller gets a fresh instance
            // rather than null.
            if (obj == null) { obj = new global::Garvevik.Types.RS232Data(); ProtoReader.NoteObject(obj, reader); }
            return obj;
        }
        /// <summary>
        /// Writes Path as field 1 and Port as field 2. A null Path and a zero Port are both left
        /// out, so an RtspData with neither set produces an empty message.
        /// </summary>
        static void Write(global::Garvevik.Types.RtspData obj, ProtoWriter writer)
        {
            if (obj.GetType() != typeof(global::Garvevik.Types.RtspData)) TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.Types.RtspData), obj.GetType());
            {
                global::System.String value = obj.Path;
                if (value != default(global::System.String))
                {
                    // A four-character ASCII path becomes key 0x0A, the length byte 0x04, and then
                    // its four UTF-8 bytes.
                    ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                    ProtoWriter.WriteString(value, writer);
                }
            }
            {
                global::System.Int32 value = obj.Port;
                if (value != default(global::System.Int32))
                {
                    ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
                    ProtoWriter.WriteInt32(value, writer);
                }
            }
        }
        /// <summary>
        /// Uses the same lazy-create and merge pattern as the RS232Data reader, for two fields.
        /// Absent fields keep the target's existing values.
        /// </summary>
        static global::Garvevik.Types.RtspData Read(global::Garvevik.Types.RtspData obj, ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
                switch (field)
                {
                    case 1:
                        {
                            if (obj == null) { obj = new global::Garvevik.Types.RtspData(); ProtoReader.NoteObject(obj, reader); }
                            global::System.String value = reader.ReadString();
                            // Path is assigned only for a non-null string, so a merged instance
                            // keeps its earlier Path when field 1 is missing.
                            if (value != default(global::System.String))
                                obj.Path = value;
                        }
                        break;
                    case 2:
                        {
                            if (obj == null) { obj = new global::Garvevik.Types.RtspData(); ProtoReader.NoteObject(obj, reader); }
                            global::System.Int32 value = reader.ReadInt32();
                            // Port takes any int32 as read, with no range check.
                            obj.Port = value;
                        }
                        break;
                    default:
                        if (obj == null) { obj = new global::Garvevik.Types.RtspData(); ProtoReader.NoteObject(obj, reader); }
                        reader.SkipField();
                        break;
                }
            if (obj == null) { obj = new global::Garvevik.Types.RtspData(); ProtoReader.NoteObject(obj, reader); }
            return obj;
        }
        /// <summary>
        /// Writes Width and Height as fields 1 and 2, omitting any zero dimension. For example,
        /// 1920 x 1080 gives 0x08 0x80 0x0F 0x10 0xB8 0x08. The VideoMode writer calls this
        /// overload inside a sub-item.
        /// </summary>
        static void Write(global::Garvevik.Types.Size obj, ProtoWriter writer)
        {
            if (obj.GetType() != typeof(global::Garvevik.Types.Size)) TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.Types.Size), obj.GetType());
            {
                global::System.Int32 value = obj.Width;
                if (value != default(global::System.Int32))
                {
                    ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                    ProtoWriter.WriteInt32(value, writer);
                }
            }
            {
                global::System.Int32 value = obj.Height;
                if (value != default(global::System.Int32))
                {
                    ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
                    ProtoWriter.WriteInt32(value, writer);
                }
            }
        }
        /// <summary>
        /// Width and Height accept any int32, including negatives. A 0 x 0 size arrives as an empty
        /// message and still returns a Size instance from the final null check.
        /// </summary>
        static global::Garvevik.Types.Size Read(global::Garvevik.Types.Size obj, ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
                switch (field)
                {
                    case 1:
                        {
                            if (obj == null) { obj = new global::Garvevik.Types.Size(); ProtoReader.NoteObject(obj, reader); }
                            global::System.Int32 value = reader.ReadInt32();
                            obj.Width = value;
                        }
                        break;
                    case 2:
                        {
                            if (obj == null) { obj = new global::Garvevik.Types.Size(); ProtoReader.NoteObject(obj, reader); }
                            global::System.Int32 value = reader.ReadInt32();
                            obj.Height = value;
                        }
                        break;
                    default:
                        if (obj == null) { obj = new global::Garvevik.Types.Size(); ProtoReader.NoteObject(obj, reader); }
                        reader.SkipField();
                        break;
                }
            if (obj == null) { obj = new global::Garvevik.Types.Size(); ProtoReader.NoteObject(obj, reader); }
            return obj;
        }
        /// <summary>
        /// Writes six date and time parts as separate int32 fields 1 to 6 with no validation. Month
        /// 13 or Hour 25 round-trips unchanged, and each zero part, such as Hour 0 and Minute 0 at
        /// midnight, is omitted.
        /// </summary>
        static void Write(global::Garvevik.Types.SystemTime obj, ProtoWriter writer)
        {
            if (obj.GetType() != typeof(global::Garvevik.Types.SystemTime)) TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.Types.SystemTime), obj.GetType());
            {
                global::System.Int32 value = obj.Year;
                if (value != default(global::System.Int32))
                {
                    ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                    ProtoWriter.WriteInt32(value, writer);
                }
            }
            {
                global::System.Int32 value = obj.Month;
                // Month 12 goes out as key 0x10 followed by the single byte 0x0C. Values up to 127
                // fit in one varint byte.
                if (value != default(global::System.Int32))
                {
                    ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
                    ProtoWriter.WriteInt32(value, writer);
                }
            }
            {
                global::System.Int32 value = obj.Day;
                if (value != default(global::System.Int32))
                {
                    ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
                    ProtoWriter.WriteInt32(value, writer);
                }
            }
            {
                global::System.Int32 value = obj.Hour;
                if (value != default(global::System.Int32))
                {
                    ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
                    ProtoWriter.WriteInt32(value, writer);
                }
            }
            {
                global::System.Int32 value = obj.Minute;
                if (value != default(global::System.Int32))
                {
                    ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
                    ProtoWriter.WriteInt32(value, writer);
                }
            }
            {
                global::System.Int32 value = obj.Second;
                if (value != default(global::System.Int32))
                {
                    ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
                    ProtoWriter.WriteInt32(value, writer);
                }
            }
        }
        /// <summary>
        /// Assigns each part as it arrives, so parts missing from the stream keep whatever the
        /// target held. Reading a midnight time into a reused instance that held Hour 14 leaves
        /// Hour at 14, because Hour 0 was never written.
        /// </summary>
        static global::Garvevik.Types.SystemTime Read(global::Garvevik.Types.SystemTime obj, ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
                switch (field)
                {
                    case 1:
                        {
                            if (obj == null) { obj = new global::Garvevik.Types.SystemTime(); ProtoReader.NoteObject(obj, reader); }
                            global::System.Int32 value = reader.ReadInt32();
                            obj.Year = value;
                        }
                        break;
                    case 2:
                        {
                            if (obj == null) { obj = new global::Garvevik.Types.SystemTime(); ProtoReader.NoteObject(obj, reader); }
                            global::System.Int32 value = reader.ReadInt32();
                            obj.Month = value;
                        }
                        break;
                    case 3:
                        {
                            if (obj == null) { obj = new global::Garvevik.Types.SystemTime(); ProtoReader.NoteObject(obj, reader); }
                            global::System.Int32 value = reader.ReadInt32();
                            obj.Day = value;
                        }
                        break;
                    case 4:
                        {
                            if (obj == null) { obj = new global::Garvevik.Types.SystemTime(); ProtoReader.NoteObject(obj, reader); }
                            // Hour is assigned the raw int32 with no range check. Any value that
                            // was written comes back as is.
                            global::System.Int32 value = reader.ReadInt32();
                            obj.Hour = value;
                        }
                        break;
                    case 5:
                        {
                            if (obj == null) { obj = new global::Garvevik.Types.SystemTime(); ProtoReader.NoteObject(obj, reader); }
                            global::System.Int32 value = reader.ReadInt32();
                            obj.Minute = value;
                        }
                        break;
                    case 6:
                        {
                            if (obj == null) { obj = new global::Garvevik.Types.SystemTime(); ProtoReader.NoteObject(obj, reader); }
                            global::System.Int32 value = reader.ReadInt32();
                            obj.Second = value;
                        }
                        break;
                    // Unknown field numbers, for example a seventh part from another writer, are
                    // skipped, so the six known parts still decode.
                    default:
                        if (obj == null) { obj = new global::Garvevik.Types.SystemTime(); ProtoReader.NoteObject(obj, reader); }
                        reader.SkipField();
                        break;
                }
            // An all-zero SystemTime is written as an empty message and reaches this point with
            // obj still null when no target was passed.
            if (obj == null) { obj = new global::Garvevik.Types.SystemTime(); ProtoReader.NoteObject(obj, reader); }
            return obj;
        }
        /// <summary>
        /// Writes Username as field 1 and Role as field 2. Roles map Administrator to 0, Operator
        /// to 1, User to 2 and NotLogged to 3.
        /// </summary>
        static void Write(global::Garvevik.Types.User obj, ProtoWriter writer)
        {
            if (obj.GetType() != typeof(global::Garvevik.Types.User)) TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.Types.User), obj.GetType());
            {
                global::System.String value = obj.Username;
                // A null Username is omitted. Any non-null string, including an empty one, is
                // written length-prefixed.
                if (value != default(global::System.String))
                {
                    ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                    ProtoWriter.WriteString(value, writer);
                }
            }
            {
                global::Garvevik.Types.UserRole value = obj.Role;
                // The UserRole member whose underlying value is zero is not written. The reader
                // then leaves Role at whatever value the target already held.
                if (value != default(global::Garvevik.Types.UserRole))
                {
                    ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
                    switch (value)
                    {
                        case global::Garvevik.Types.UserRole.Administrator: ProtoWriter.WriteInt32(0, writer); break;
                        case global::Garvevik.Types.UserRole.Operator: ProtoWriter.WriteInt32(1, writer); break;
                        case global::Garvevik.Types.UserRole.User: ProtoWriter.WriteInt32(2, writer); break;
                        case global::Garvevik.Types.UserRole.NotLogged: ProtoWriter.WriteInt32(3, writer); break;
                        default: ProtoWriter.ThrowEnumException(writer, value); break;
                    }
                }
            }
        }
        /// <summary>
        /// Reads a User message using the same lazy-create, merge and skip-unknown pattern as the
        /// other readers in this class.
        /// </summary>
        static global::Garvevik.Types.User Read(global::Garvevik.Types.User obj, ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
                switch (field)
                {
                    case 1:
                        {
                            if (obj == null) { obj = new global::Garvevik.Types.User(); ProtoReader.NoteObject(obj, reader); }
                            global::System.String value = reader.ReadString();
                            // Username changes only for a non-null string. When merging, an
                            // existing name survives an absent field 1.
                            if (value != default(global::System.String))
                                obj.Username = value;
                        }
                        break;
                    case 2:
                        {
                            if (obj == null) { obj = new global::Garvevik.Types.User(); ProtoReader.NoteObject(obj, reader); }
                            int raw = reader.ReadInt32();
                            global::Garvevik.Types.UserRole value;
                            // Raw 3 restores NotLogged. Raw 4 or above, or a negative number, has
                            // no member and goes to ThrowEnumException.
                            switch (raw)
                            {
                                case 0: value = global::Garvevik.Types.UserRole.Administrator; break;
                                case 1: value = global::Garvevik.Types.UserRole.Operator; break;
                                case 2: value = global::Garvevik.Types.UserRole.User; break;
                                case 3: value = global::Garvevik.Types.UserRole.NotLogged; break;
                                default: reader.ThrowEnumException(typeof(global::Garvevik.Types.UserRole), raw); value = default(global::Garvevik.Types.UserRole); break;
                            }
                            obj.Role = value;
                        }
                        break;
                    default:
                        // Unknown fields are skipped after obj exists, so a User message with
                        // extra fields still returns the two known properties.
                        if (obj == null) { obj = new global::Garvevik.Types.User(); ProtoReader.NoteObject(obj, reader); }
                        reader.SkipField();
                        break;
                }
            if (obj == null) { obj = new global::Garvevik.Types.User(); ProtoReader.NoteObject(obj, reader); }
            return obj;
        }
        /// <summary>
        /// Writes a nested FrameSize, a double FrameRate and a bool IsInterlaced as fields 1 to 3,
        /// after the same exact-type check as the other writers.
        /// </summary>
        static void Write(global::Garvevik.Types.VideoMode obj, ProtoWriter writer)
        {
            if (obj.GetType() != typeof(global::Garvevik.Types.VideoMode)) TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.Types.VideoMode), obj.GetType());
            {
                global::Garvevik.Types.Size value = obj.FrameSize;
                // Casting to object forces a plain reference comparison, bypassing any equality
                // operator Size might define. A null FrameSize is omitted entirely.
                if ((object)value != null)
                {
                    // Field 1 uses wire type String because the sub-item is length-delimited.
                    // StartSubItem and EndSubItem must pair up around exactly one Write, linked by
                    // the token. For example, 1920 x 1080 gives key 0x0A, length 0x06, then the
                    // six Size bytes.
                    ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                    SubItemToken token = ProtoWriter.StartSubItem(value, writer);
                    // Overload resolution picks Write(Size, ProtoWriter) from the static type of
                    // value, so a Size subclass is refused by that overload's type check.
                    Write(value, writer);
                    ProtoWriter.EndSubItem(token, writer);
                }
            }
            {
                global::System.Double value = obj.FrameRate;
                if (value != default(global::System.Double))
                {
                    // Fixed64 is the wire type for double, so any rate takes eight bytes after key
                    // 0x11. Exactly 0.0, and -0.0, which compares equal to it, are skipped, while
                    // NaN compares unequal to 0.0 and is written.
                    ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Fixed64, writer);
                    ProtoWriter.WriteDouble(value, writer);
                }
            }
            {
                global::System.Boolean value = obj.IsInterlaced;
                // A false IsInterlaced is omitted. True goes out as key 0x18 followed by 0x01.
                if (value != default(global::System.Boolean))
                {
                    ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
                    ProtoWriter.WriteBoolean(value, writer);
                }
            }
        }
    }
