/*
 * Converts the command, context and file-upload request and response objects to and from the
 * protocol buffer wire format, with one Write and one Read overload per message type. Nested
 * messages are handled by calling the overload for the nested type between a StartSubItem and
 * EndSubItem pair. Each Write rejects subclasses, leaves out null or zero members and writes
 * nested messages as length-delimited fields. Each Read walks field headers until the current
 * message ends, creates its target lazily and registers it with the reader, merges nested data
 * into objects already present and skips field numbers it does not know. Types with no mapped
 * fields write nothing and read back as fresh instances.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;
using Garvevik.WebServiceModel;
using Garvevik.Types;

    /// <summary>
    /// Precompiled protobuf-net .NET Portable serializer for the
    /// Garvevik.WebServiceModel types.
    /// </summary>
    public sealed partial class GarvevikServiceModelSerializer : TypeModel
    {
        #region Nested serializer types

        /// <summary>
        /// Reads one AudioOutRequest message, merging into instance when the caller passes one and
        /// creating it otherwise. Field 1 fills AnalogAudioOut and field 2 fills HdmiAudioOut, both
        /// nested AudioOutData messages read by the AudioOutData overload.
        /// </summary>
        private static Garvevik.WebServiceModel.AudioOutRequest Read(Garvevik.WebServiceModel.AudioOutRequest instance, global::ProtoBuf.ProtoReader source)
        {
            int field;
            // ReadFieldHeader returns 0 when the current message or sub-item ends, so the loop
            // consumes exactly this message's fields. Fields may arrive in any order, and a
            // repeated field number simply runs its case again.
            while((field = source.ReadFieldHeader()) > 0)
            {
                global::ProtoBuf.SubItemToken token;
                Garvevik.Types.AudioOutData tmp;
                switch(field)
                {
                    case 1:
                        // The object is made only once a field arrives, and NoteObject records it
                        // with the reader so that reference-tracked data decoded later can point
                        // back at it. The same guard repeats in every case because any field may
                        // be the first.
                        if(instance == null)
                        {
                            instance = new Garvevik.WebServiceModel.AudioOutRequest();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // Passing the current AnalogAudioOut into the nested Read makes a second
                        // occurrence of field 1 merge into the existing object rather than replace
                        // it, following protobuf merge rules.
                        tmp = instance.AnalogAudioOut;
                        // StartSubItem reads the length prefix and limits the reader to that many
                        // bytes, so the nested Read stops at the sub-message's end. EndSubItem
                        // must get the same token to restore the outer limit; without it the
                        // reader would stay confined to the inner message.
                        token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        tmp = Read(tmp, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                        // Assigning back matters when the property was null and the nested Read
                        // built a new object; the null check leaves the property alone if no
                        // object comes back.
                        if(tmp != null) instance.AnalogAudioOut = tmp;
                        break;
                    case 2:
                        if(instance == null)
                        {
                            instance = new Garvevik.WebServiceModel.AudioOutRequest();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        tmp = instance.HdmiAudioOut;
                        token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        tmp = Read(tmp, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                        if(tmp != null) instance.HdmiAudioOut = tmp;
                        break;
                    // Unknown field numbers are skipped according to their wire type, so messages
                    // carrying extra fields still decode, but the skipped contents are discarded
                    // and not kept for writing out again.
                    default:
                        if(instance == null)
                        {
                            instance = new Garvevik.WebServiceModel.AudioOutRequest();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        source.SkipField();
                        break;
                }
            }
            // A zero-length message produces no field headers, so without this block an empty but
            // present message would come back as null; with it the caller always receives an
            // object.
            if(instance == null)
            {
                instance = new Garvevik.WebServiceModel.AudioOutRequest();
                global::ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            return instance;
        }


        /// <summary>
        /// Writes fields 1 and 2 for the two AudioOutData outputs and field 3 for the Result, in
        /// ascending field order, each as a length-delimited nested message.
        /// </summary>
        private static void Write(Garvevik.WebServiceModel.AudioOutRequestResponse instance, global::ProtoBuf.ProtoWriter dest)
        {
            // Instances of a derived type are rejected through ThrowUnexpectedSubtype, because
            // this method writes only the fields declared for this exact type.
            if(instance.GetType() != typeof(Garvevik.WebServiceModel.AudioOutRequestResponse)) TypeModel.ThrowUnexpectedSubtype(typeof(Garvevik.WebServiceModel.AudioOutRequestResponse), instance.GetType());
            Garvevik.Types.AudioOutData tmp;
            tmp = instance.AnalogAudioOut;
            // Null members are left out entirely, so on reading they stay at whatever value the
            // target object already has.
            if(tmp != null)
            {
                // WireType.String means length-delimited: field 1 with it gives the header byte (1
                // << 3) | 2 = 0x0A, and field 3 gives (3 << 3) | 2 = 0x1A.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                // StartSubItem and EndSubItem bracket the nested Write so the writer can place the
                // nested message's byte length in front of it. The token must be handed back to
                // EndSubItem, and the pair must close before another sub-item at this level opens.
                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(tmp, dest);
                Write(tmp, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
            tmp = instance.HdmiAudioOut;
            if(tmp != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(tmp, dest);
                Write(tmp, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
            // Result is a different type from AudioOutData, so a second temporary holds it; field
            // 3 follows the same null-skip and nested-message pattern.
            Garvevik.Types.Result tmp1;
            tmp1 = instance.Result;
            if(tmp1 != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(tmp1, dest);
                Write(tmp1, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }
        /// <summary>
        /// Reads the response form of AudioOutRequest. Fields 1 and 2 are handled as in the request
        /// Read, and field 3 adds a nested Result.
        /// </summary>
        private static Garvevik.WebServiceModel.AudioOutRequestResponse Read(Garvevik.WebServiceModel.AudioOutRequestResponse instance, global::ProtoBuf.ProtoReader source)
        {
            int field;
            while((field = source.ReadFieldHeader()) > 0)
            {
                global::ProtoBuf.SubItemToken token;
                Garvevik.Types.AudioOutData tmp;
                switch(field)
                {
                    case 1:
                        if(instance == null)
                        {
                            instance = new Garvevik.WebServiceModel.AudioOutRequestResponse();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        tmp = instance.AnalogAudioOut;
                        token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        tmp = Read(tmp, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                        if(tmp != null) instance.AnalogAudioOut = tmp;
                        break;
                    case 2:
                        if(instance == null)
                        {
                            instance = new Garvevik.WebServiceModel.AudioOutRequestResponse();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        tmp = instance.HdmiAudioOut;
                        token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        tmp = Read(tmp, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                        if(tmp != null) instance.HdmiAudioOut = tmp;
                        break;
                    case 3:
                        if(instance == null)
                        {
                            instance = new Garvevik.WebServiceModel.AudioOutRequestResponse();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        Garvevik.Types.Result tmp1;
                        tmp1 = instance.Result;
                        token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        // Merging applies here too: a Result already on the instance, or one built
                        // by an earlier field 3, is passed in and extended.
                        tmp1 = Read(tmp1, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                        if(tmp1 != null) instance.Result = tmp1;
                        break;
                    default:
                        if(instance == null)
                        {
                            instance = new Garvevik.WebServiceModel.AudioOutRequestResponse();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        source.SkipField();
                        break;
                }
            }
            if(instance == null)
            {
                instance = new Garvevik.WebServiceModel.AudioOutRequestResponse();
                global::ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            return instance;
        }


        /// <summary>
        /// BeginFileUpload maps no fields, so writing it emits nothing beyond the subtype check,
        /// and as a nested message it is zero bytes long.
        /// </summary>
        private static void Write(Garvevik.WebServiceModel.BeginFileUpload instance, global::ProtoBuf.ProtoWriter dest)
        {
            if(instance.GetType() != typeof(Garvevik.WebServiceModel.BeginFileUpload)) TypeModel.ThrowUnexpectedSubtype(typeof(Garvevik.WebServiceModel.BeginFileUpload), instance.GetType());
        }
        /// <summary>
        /// With no mapped fields every header is skipped, but the first one still triggers
        /// creation. Skipping consumes each field's bytes so the reader ends just past the message,
        /// and any input yields a BeginFileUpload with its constructor defaults.
        /// </summary>
        private static Garvevik.WebServiceModel.BeginFileUpload Read(Garvevik.WebServiceModel.BeginFileUpload instance, global::ProtoBuf.ProtoReader source)
        {
            int field;
            while((field = source.ReadFieldHeader()) > 0)
            {
                {
                    if(instance == null)
                    {
                        instance = new Garvevik.WebServiceModel.BeginFileUpload();
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    source.SkipField();
                }
            }
            if(instance == null)
            {
                instance = new Garvevik.WebServiceModel.BeginFileUpload();
                global::ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            return instance;
        }


        /// <summary>
        /// Writes SessionKey as field 1 and UploadFolder as field 2 as length-prefixed strings,
        /// then writes each entry of Results as its own field 3.
        /// </summary>
        private static void Write(Garvevik.WebServiceModel.BeginFileUploadResponse instance, global::ProtoBuf.ProtoWriter dest)
        {
            if(instance.GetType() != typeof(Garvevik.WebServiceModel.BeginFileUploadResponse)) TypeModel.ThrowUnexpectedSubtype(typeof(Garvevik.WebServiceModel.BeginFileUploadResponse), instance.GetType());
            string tmp;
            tmp = instance.SessionKey;
            // Only null is skipped. An empty string is still written as a header plus a zero
            // length byte, so it reads back as an empty string rather than as absent.
            if(tmp != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(tmp, dest);
            }
            tmp = instance.UploadFolder;
            if(tmp != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(tmp, dest);
            }
            Garvevik.Types.ResultCollection tmp1;
            tmp1 = instance.Results;
            if(tmp1 != null)
            {
                // The repeated field is written unpacked: three results produce three separate
                // field 3 headers, each followed by its own length-prefixed Result. An empty
                // collection writes nothing.
                foreach(Garvevik.Types.Result tmp2 in tmp1)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(tmp2, dest);
                    Write(tmp2, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                }
            }
        }
        /// <summary>
        /// Reads the upload session response. The strings are assigned directly, and field 3
        /// entries accumulate into the Results collection.
        /// </summary>
        private static Garvevik.WebServiceModel.BeginFileUploadResponse Read(Garvevik.WebServiceModel.BeginFileUploadResponse instance, global::ProtoBuf.ProtoReader source)
        {
            int field;
            while((field = source.ReadFieldHeader()) > 0)
            {
                string x;
                switch(field)
                {
                    case 1:
                        if(instance == null)
                        {
                            instance = new Garvevik.WebServiceModel.BeginFileUploadResponse();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // A later occurrence of field 1 or 2 overwrites the earlier value, since
                        // strings are scalars under protobuf merge rules.
                        x = source.ReadString();
                        if(x != null) instance.SessionKey = x;
                        break;
                    case 2:
                        if(instance == null)
                        {
                            instance = new Garvevik.WebServiceModel.BeginFileUploadResponse();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        x = source.ReadString();
                        if(x != null) instance.UploadFolder = x;
                        break;
                    case 3:
                        if(instance == null)
                        {
                            instance = new Garvevik.WebServiceModel.BeginFileUploadResponse();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // Field 3 entries are appended to the instance's existing Results when
                        // there is one; a new ResultCollection is made only when the property is
                        // null.
                        Garvevik.Types.ResultCollection tmp;
                        Garvevik.Types.ResultCollection prev = default(Garvevik.Types.ResultCollection);
                        tmp = instance.Results;
                        global::ProtoBuf.SubItemToken token;
                        // prev remembers the collection that was on the instance before reading,
                        // so the check after the loop can tell whether a new one had to be made.
                        prev = tmp;
                        if(tmp == null)
                        {
                            tmp = new Garvevik.Types.ResultCollection();
                        }
                        // The current field number is kept so the loop below can take consecutive
                        // entries of the same field without going back through the outer switch.
                        int num2 = source.FieldNumber;
                        // TryReadFieldHeader consumes the next header only if it carries the same
                        // field number. For input with field 3 three times in a row, the body runs
                        // three times, and a header with any other number is left for the outer
                        // loop.
                        do
                        {
                            // Each element is read with a null target, so every entry becomes a
                            // new Result rather than merging into an earlier one.
                            token = global::ProtoBuf.ProtoReader.StartSubItem(source); tmp.Add(Read(default(Garvevik.Types.Result), source)); global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                        }
                        while(source.TryReadFieldHeader(num2));
                        // The property is set only when a new collection was created. If Results
                        // already existed, prev and tmp are the same object, which was filled in
                        // place. Field 3 entries split by other fields still land in one
                        // collection, because the second run finds the first run's collection on
                        // the instance.
                        prev = (object)prev == (object)tmp ? null : tmp;
                        if(prev != null) instance.Results = prev;
                        break;
                    default:
                        if(instance == null)
                        {
                            instance = new Garvevik.WebServiceModel.BeginFileUploadResponse();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        source.SkipField();
                        break;
                }
            }
            if(instance == null)
            {
                instance = new Garvevik.WebServiceModel.BeginFileUploadResponse();
                global::ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            return instance;
        }


        /// <summary>
        /// Writes Partition as varint field 1 and Result as nested field 2.
        /// </summary>
        private static void Write(Garvevik.WebServiceModel.BootPartitionRequestResponse instance, global::ProtoBuf.ProtoWriter dest)
        {
            if(instance.GetType() != typeof(Garvevik.WebServiceModel.BootPartitionRequestResponse)) TypeModel.ThrowUnexpectedSubtype(typeof(Garvevik.WebServiceModel.BootPartitionRequestResponse), instance.GetType());
            Garvevik.Types.PartitionSelect tmp;
            tmp = instance.Partition;
            // An enum whose underlying value is 0 is not written at all, so a reader sees the
            // field as absent and keeps whatever Partition its target already holds.
            if(tmp != 0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
                Garvevik.Types.PartitionSelect val = (Garvevik.Types.PartitionSelect)tmp;
                // The enum members are mapped to explicit wire numbers rather than cast, so
                // Running goes out as 0 and Restore as 1.
                switch(val)
                {
                    case Garvevik.Types.PartitionSelect.Running:
                        global::ProtoBuf.ProtoWriter.WriteInt32((Int32)0, dest);
                        break;
                    case Garvevik.Types.PartitionSelect.Restore:
                        global::ProtoBuf.ProtoWriter.WriteInt32((Int32)1, dest);
                        break;
                    default:
                        // Any value not listed raises an exception through the writer, so no
                        // unmapped number reaches the output; the field header has already been
                        // written by then.
                        global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, val);
                        break;
                }
            }
            Garvevik.Types.Result tmp1;
            tmp1 = instance.Result;
            if(tmp1 != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(tmp1, dest);
                Write(tmp1, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }
        /// <summary>
        /// Reads the boot partition response: field 1 is a varint mapped back to PartitionSelect,
        /// and field 2 is a nested Result.
        /// </summary>
        private static Garvevik.WebServiceModel.BootPartitionRequestResponse Read(Garvevik.WebServiceModel.BootPartitionRequestResponse instance, global::ProtoBuf.ProtoReader source)
        {
            // Declared outside the loop but assigned on every path of the inner switch before it
            // is stored.
            Garvevik.Types.PartitionSelect pPartition;
            int field;
            while((field = source.ReadFieldHeader()) > 0)
            {
                int num;
                switch(field)
                {
                    case 1:
                        if(instance == null)
                        {
                            instance = new Garvevik.WebServiceModel.BootPartitionRequestResponse();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // Wire value 0 decodes to Running and 1 to Restore, the reverse of the
                        // mapping in Write.
                        num = source.ReadInt32();
                        switch(num)
                        {
                            case 0:
                                pPartition = Garvevik.Types.PartitionSelect.Running;
                                break;
                            case 1:
                                pPartition = Garvevik.Types.PartitionSelect.Restore;
                                break;
                            default:
                                // Unknown numbers such as 2 go to ThrowEnumException; the default
                                // assignment after it keeps pPartition definitely assigned on
                                // every path.
                                source.ThrowEnumException(typeof(Garvevik.Types.PartitionSelect), num);
                                pPartition = default(Garvevik.Types.PartitionSelect);
                                break;
                        }
                        // Enum values are replaced, not merged, so the last field 1 in the input
                        // wins.
                        instance.Partition = pPartition;
                        break;
                    case 2:
                        if(instance == null)
                        {
                            instance = new Garvevik.WebServiceModel.BootPartitionRequestResponse();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        Garvevik.Types.Result tmp;
                        tmp = instance.Result;
                        global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        tmp = Read(tmp, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                        if(tmp != null) instance.Result = tmp;
                        break;
                    default:
                        if(instance == null)
                        {
                            instance = new Garvevik.WebServiceModel.BootPartitionRequestResponse();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        source.SkipField();
                        break;
                }
            }
            if(instance == null)
            {
                instance = new Garvevik.WebServiceModel.BootPartitionRequestResponse();
                global::ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            return instance;
        }


        /// <summary>
        /// CommandReboot maps no fields: writing emits nothing, and its Read returns a default
        /// instance after skipping whatever fields arrive.
        /// </summary>
        private static void Write(Garvevik.WebServiceModel.CommandReboot instance, global::ProtoBuf.ProtoWriter dest)
        {
            if(instance.GetType() != typeof(Garvevik.WebServiceModel.CommandReboot)) TypeModel.ThrowUnexpectedSubtype(typeof(Garvevik.WebServiceModel.CommandReboot), instance.GetType());
        }
        private static Garvevik.WebServiceModel.CommandReboot Read(Garvevik.WebServiceModel.CommandReboot instance, global::ProtoBuf.ProtoReader source)
        {
            int field;
            while((field = source.ReadFieldHeader()) > 0)
            {
                {
                    if(instance == null)
                    {
                        instance = new Garvevik.WebServiceModel.CommandReboot();
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    source.SkipField();
                }
            }
            if(instance == null)
            {
                instance = new Garvevik.WebServiceModel.CommandReboot();
                global::ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            return instance;
        }


        /// <summary>
        /// CommandStart follows the same empty pattern as CommandReboot.
        /// </summary>
        private static void Write(Garvevik.WebServiceModel.CommandStart instance, global::ProtoBuf.ProtoWriter dest)
        {
            if(instance.GetType() != typeof(Garvevik.WebServiceModel.CommandStart)) TypeModel.ThrowUnexpectedSubtype(typeof(Garvevik.WebServiceModel.CommandStart), instance.GetType());
        }
        private static Garvevik.WebServiceModel.CommandStart Read(Garvevik.WebServiceModel.CommandStart instance, global::ProtoBuf.ProtoReader source)
        {
            int field;
            while((field = source.ReadFieldHeader()) > 0)
            {
                {
                    if(instance == null)
                    {
                        instance = new Garvevik.WebServiceModel.CommandStart();
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    source.SkipField();
                }
            }
            if(instance == null)
            {
                instance = new Garvevik.WebServiceModel.CommandStart();
                global::ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            return instance;
        }


        /// <summary>
        /// CommandStop also maps no fields, so its Write is only the subtype check and its Read
        /// only creates the object and skips fields.
        /// </summary>
        private static void Write(Garvevik.WebServiceModel.CommandStop instance, global::ProtoBuf.ProtoWriter dest)
        {
            if(instance.GetType() != typeof(Garvevik.WebServiceModel.CommandStop)) TypeModel.ThrowUnexpectedSubtype(typeof(Garvevik.WebServiceModel.CommandStop), instance.GetType());
        }
        private static Garvevik.WebServiceModel.CommandStop Read(Garvevik.WebServiceModel.CommandStop instance, global::ProtoBuf.ProtoReader source)
        {
            int field;
            while((field = source.ReadFieldHeader()) > 0)
            {
                {
                    if(instance == null)
                    {
                        instance = new Garvevik.WebServiceModel.CommandStop();
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    source.SkipField();
                }
            }
            if(instance == null)
            {
                instance = new Garvevik.WebServiceModel.CommandStop();
                global::ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            return instance;
        }


        /// <summary>
        /// Writes the five Int64 marks as fields 1 to 5, each as a varint and only when it is
        /// non-zero.
        /// </summary>
        private static void Write(Garvevik.WebServiceModel.ContextRequest instance, global::ProtoBuf.ProtoWriter dest)
        {
            if(instance.GetType() != typeof(Garvevik.WebServiceModel.ContextRequest)) TypeModel.ThrowUnexpectedSubtype(typeof(Garvevik.WebServiceModel.ContextRequest), instance.GetType());
            Int64 tmp;
            tmp = instance.InfoMark;
            // Zero is the default and is omitted. For InfoMark = 300 the output is the header 0x08
            // followed by the varint bytes 0xAC 0x02. A negative mark takes ten varint bytes,
            // because int64 varints carry the two's complement value without zigzag encoding.
            if(tmp != 0L)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt64(tmp, dest);
            }
            tmp = instance.SettingsMark;
            if(tmp != 0L)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt64(tmp, dest);
            }
            tmp = instance.StatisticsMark;
            if(tmp != 0L)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt64(tmp, dest);
            }
            tmp = instance.BootMark;
            if(tmp != 0L)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt64(tmp, dest);
            }
            tmp = instance.GeneralMark;
            if(tmp != 0L)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt64(tmp, dest);
            }
        }
        /// <summary>
        /// Each mark field overwrites the matching property. Marks absent from the input, including
        /// those Write left out because they were zero, keep the value the target already had.
        /// </summary>
        private static Garvevik.WebServiceModel.ContextRequest Read(Garvevik.WebServiceModel.ContextRequest instance, global::ProtoBuf.ProtoReader source)
        {
            int field;
            while((field = source.ReadFieldHeader()) > 0)
            {
                Int64 tmp;
                switch(field)
                {
                    case 1:
                        if(instance == null)
                        {
                            instance = new Garvevik.WebServiceModel.ContextRequest();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // ReadInt64 decodes the same varint form, so the bytes 0xAC 0x02 from the
                        // example above come back as 300.
                        tmp = source.ReadInt64();
                        instance.InfoMark = tmp;
                        break;
                    case 2:
                        if(instance == null)
                        {
                            instance = new Garvevik.WebServiceModel.ContextRequest();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        tmp = source.ReadInt64();
                        instance.SettingsMark = tmp;
                        break;
                    case 3:
                        if(instance == null)
                        {
                            instance = new Garvevik.WebServiceModel.ContextRequest();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        tmp = source.ReadInt64();
                        instance.StatisticsMark = tmp;
                        break;
                    case 4:
                        if(instance == null)
                        {
                            instance = new Garvevik.WebServiceModel.ContextRequest();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        tmp = source.ReadInt64();
                        instance.BootMark = tmp;
                        break;
                    case 5:
                        if(instance == null)
                        {
                            instance = new Garvevik.WebServiceModel.ContextRequest();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        tmp = source.ReadInt64();
                        instance.GeneralMark = tmp;
                        break;
                    default:
                        if(instance == null)
                        {
                            instance = new Garvevik.WebServiceModel.ContextRequest();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        source.SkipField();
                        break;
                }
            }
            if(instance == null)
            {
                instance = new Garvevik.WebServiceModel.ContextRequest();
                global::ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            return instance;
        }


        /// <summary>
        /// Writes ContextData as nested field 1 and Result as nested field 2, leaving out each one
        /// that is null.
        /// </summary>
        private static void Write(Garvevik.WebServiceModel.ContextRequestResponse instance, global::ProtoBuf.ProtoWriter dest)
        {
            if(instance.GetType() != typeof(Garvevik.WebServiceModel.ContextRequestResponse)) TypeModel.ThrowUnexpectedSubtype(typeof(Garvevik.WebServiceModel.ContextRequestResponse), instance.GetType());
            Garvevik.Types.ContextData tmp;
            tmp = instance.ContextData;
            if(tmp != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(tmp, dest);
                Write(tmp, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
            Garvevik.Types.Result tmp1;
            tmp1 = instance.Result;
            if(tmp1 != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(tmp1, dest);
                Write(tmp1, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }
        /// <summary>
        /// Reads both nested fields, merging into any ContextData or Result already present on the
        /// instance.
        /// </summary>
        private static Garvevik.WebServiceModel.ContextRequestResponse Read(Garvevik.WebServiceModel.ContextRequestResponse instance, global::ProtoBuf.ProtoReader source)
        {
            int field;
            while((field = source.ReadFieldHeader()) > 0)
            {
                global::ProtoBuf.SubItemToken token;
                Garvevik.Types.ContextData tmp;
                switch(field)
                {
                    case 1:
                        if(instance == null)
                        {
                            instance = new Garvevik.WebServiceModel.ContextRequestResponse();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        tmp = instance.ContextData;
                        token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        tmp = Read(tmp, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                        if(tmp != null) instance.ContextData = tmp;
                        break;
                    case 2:
                        if(instance == null)
                        {
                            instance = new Garvevik.WebServiceModel.ContextRequestResponse();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        Garvevik.Types.Result tmp1;
                        tmp1 = instance.Result;
                        token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        tmp1 = Read(tmp1, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                        if(tmp1 != null) instance.Result = tmp1;
                        break;
                    default:
                        if(instance == null)
                        {
                            instance = new Garvevik.WebServiceModel.ContextRequestResponse();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        source.SkipField();
                        break;
                }
            }
            if(instance == null)
            {
                instance = new Garvevik.WebServiceModel.ContextRequestResponse();
                global::ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            return instance;
        }


        /// <summary>
        /// DeleteFile maps no fields, so it writes nothing, and its Read returns a default instance
        /// for any input.
        /// </summary>
        private static void Write(Garvevik.WebServiceModel.DeleteFile instance, global::ProtoBuf.ProtoWriter dest)
        {
            if(instance.GetType() != typeof(Garvevik.WebServiceModel.DeleteFile)) TypeModel.ThrowUnexpectedSubtype(typeof(Garvevik.WebServiceModel.DeleteFile), instance.GetType());
        }
        /// <summary>
        /// Skipping still consumes each field's bytes, so extra data inside a DeleteFile sub-item
        /// is passed over without disturbing the enclosing message.
        /// </summary>
        private static Garvevik.WebServiceModel.DeleteFile Read(Garvevik.WebServiceModel.DeleteFile instance, global::ProtoBuf.ProtoReader source)
        {
            int field;
            while((field = source.ReadFieldHeader()) > 0)
            {
                {
                    if(instance == null)
                    {
                        instance = new Garvevik.WebServiceModel.DeleteFile();
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    source.SkipField();
                }
            }
            if(instance == null)
            {
                instance = new Garvevik.WebServiceModel.DeleteFile();
                global::ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            return instance;
        }


        /// <summary>
        /// Writes ContextData as nested field 1 and every Result in Results as a separate field 2
        /// entry, using the same unpacked repeated layout as BeginFileUploadResponse.
        /// </summary>
        private static void Write(Garvevik.WebServiceModel.DeleteFileResponse instance, global::ProtoBuf.ProtoWriter dest)
        {
            if(instance.GetType() != typeof(Garvevik.WebServiceModel.DeleteFileResponse)) TypeModel.ThrowUnexpectedSubtype(typeof(Garvevik.WebServiceModel.DeleteFileResponse), instance.GetType());
            Garvevik.Types.ContextData tmp;
            tmp = instance.ContextData;
            if(tmp != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(tmp, dest);
                Write(tmp, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
            Garvevik.Types.ResultCollection tmp1;
            tmp1 = instance.Results;
            if(tmp1 != null)
            {
                // An empty Results collection writes no field 2 entries, so on the wire it looks
                // the same as a null collection.
                foreach(Garvevik.Types.Result tmp2 in tmp1)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(tmp2, dest);
                    Write(tmp2, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                }
            }
        }
        #endregion
    }
