/*
 * Converts a set of request and response messages to and from protobuf wire format using
 * protobuf-net's ProtoWriter and ProtoReader. Each Write method first checks that the object is
 * exactly the expected type. It then emits each member that is non-null, or not the default for an
 * enum, under a fixed field number. Nested messages are wrapped in StartSubItem/EndSubItem so they
 * become length-delimited sub-messages, written by the overload for their type. Each Read method
 * loops over field headers until the current message ends, creates its target object lazily,
 * merges nested messages into any existing member value, appends repeated fields to an existing or
 * new collection, and skips unknown field numbers. A type's Write and Read must agree on field
 * numbers and wire types, because the reader dispatches only on the number it sees.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

public sealed partial class GarvevikServiceModelSerializer : global::ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Reads a NetworkRequestResponse: field 1 is ResponseStatus, field 2 is Result and field 3
    /// holds the Interfaces entries. If obj is supplied, the fields read are merged into it and it
    /// is returned. If obj is null, a new instance is built. The result is never null, even when
    /// the message carries no fields at all.
    /// </summary>
    private static global::Garvevik.WebServiceModel.NetworkRequestResponse Read(global::Garvevik.WebServiceModel.NetworkRequestResponse obj, global::ProtoBuf.ProtoReader reader)
    {
        global::ProtoBuf.SubItemToken token;
        int num;
        // ReadFieldHeader returns 0 at the end of the current sub-item or stream, so the loop
        // processes one field per pass in whatever order the fields arrive. A field number that
        // appears twice is handled twice: a nested message is merged again, and a repeated field
        // is appended to again.
        while ((num = reader.ReadFieldHeader()) > 0)
            switch (num)
            {
                case 1:
                    // The instance is created only when the first field is seen, so a
                    // caller-supplied obj is never replaced. The same guard is repeated in every
                    // case because any field may be the first one.
                    if (obj == null)
                    {
                        global::Garvevik.WebServiceModel.NetworkRequestResponse tmp = new global::Garvevik.WebServiceModel.NetworkRequestResponse();
                        // The new instance is registered with the reader before any of its fields
                        // are filled, so the reader knows about the object while its children are
                        // being read.
                        global::ProtoBuf.ProtoReader.NoteObject(tmp, reader);
                        obj = tmp;
                    }
                    // The current member value is passed to the nested Read so that a repeated or
                    // split occurrence of field 1 merges into the existing ResponseStatus rather
                    // than discarding what was already read.
                    global::ServiceStack.ResponseStatus tmpResponseStatus1 = obj.ResponseStatus;
                    // StartSubItem reads the length prefix and limits the reader to that many
                    // bytes. The nested Read's header loop therefore stops at the end of the
                    // sub-message, not at the end of the whole stream.
                    token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    global::ServiceStack.ResponseStatus newResponseStatus = Read(tmpResponseStatus1, reader);
                    // EndSubItem must be paired with the token from StartSubItem. It restores the
                    // outer message's limit so the loop continues with the next field of this
                    // message.
                    global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    // The nested Read returns a non-null object after it runs, so this check only
                    // guards against a null result. An existing value that was merged in place is
                    // simply assigned back to itself.
                    if (newResponseStatus != null)
                    {
                        obj.ResponseStatus = newResponseStatus;
                    }
                    continue;
                case 2:
                    if (obj == null)
                    {
                        global::Garvevik.WebServiceModel.NetworkRequestResponse tmp = new global::Garvevik.WebServiceModel.NetworkRequestResponse();
                        global::ProtoBuf.ProtoReader.NoteObject(tmp, reader);
                        obj = tmp;
                    }
                    global::Garvevik.Types.Result tmpResult1 = obj.Result;
                    token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    global::Garvevik.Types.Result newResult = Read(tmpResult1, reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    if (newResult != null)
                    {
                        obj.Result = newResult;
                    }
                    continue;
                case 3:
                    if (obj == null)
                    {
                        global::Garvevik.WebServiceModel.NetworkRequestResponse tmp = new global::Garvevik.WebServiceModel.NetworkRequestResponse();
                        global::ProtoBuf.ProtoReader.NoteObject(tmp, reader);
                        obj = tmp;
                    }
                    var tmpInterfaces = obj.Interfaces;
                    // If Interfaces is null, a new dictionary is created and later assigned to the
                    // property. If it already exists, entries are added to it in place, and
                    // oldInterfaces equals newInterfaces, so no assignment happens.
                    Dictionary<string, global::Garvevik.Types.NetworkConfigData> oldInterfaces = tmpInterfaces, newInterfaces = tmpInterfaces ?? (tmpInterfaces = new Dictionary<string, global::Garvevik.Types.NetworkConfigData>());
                    // The field number is captured so the do-while can keep consuming consecutive
                    // entries of this same repeated field without going back through the switch.
                    int field = reader.FieldNumber;
                    // Each map entry is its own length-delimited sub-message holding a key and a
                    // value. TryReadFieldHeader consumes the next header only if it carries this
                    // field number. For example, for headers 3, 3, 1 it reads two entries and then
                    // leaves header 1 for the outer loop.
                    do
                    {
                        // KeyValuePair is a struct, so there is nothing to merge into. Each entry
                        // is read starting from its default value and returned as a new pair.
                        KeyValuePair<string, global::Garvevik.Types.NetworkConfigData> tmpInterfaces2 = default;
                        token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        var __tmpInterfaces2 = Read(tmpInterfaces2, reader);
                        // The entry is added through ICollection<KeyValuePair>.Add, which for a
                        // Dictionary behaves like Add(key, value). A key that is already present,
                        // from this message or from a pre-filled dictionary, therefore throws
                        // ArgumentException instead of overwriting.
                        global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        ((ICollection<KeyValuePair<string, global::Garvevik.Types.NetworkConfigData>>)tmpInterfaces).Add(__tmpInterfaces2);
                    } while (reader.TryReadFieldHeader(field));
                    // This compares by reference: it is true only when a fresh dictionary was
                    // created because the property was null.
                    if ((object)oldInterfaces != (object)newInterfaces)
                    {
                        obj.Interfaces = newInterfaces;
                    }
                    continue;
                default:
                    if (obj == null)
                    {
                        global::Garvevik.WebServiceModel.NetworkRequestResponse tmp = new global::Garvevik.WebServiceModel.NetworkRequestResponse();
                        global::ProtoBuf.ProtoReader.NoteObject(tmp, reader);
                        obj = tmp;
                    }
                    // Unknown field numbers are skipped whatever their wire type, so messages that
                    // carry extra fields still read without error.
                    reader.SkipField();
                    continue;
            }
        // Reached when the message had no fields at all, for example an empty sub-message of
        // length 0. An empty instance is then returned instead of null.
        if (obj == null)
        {
            global::Garvevik.WebServiceModel.NetworkRequestResponse tmp = new global::Garvevik.WebServiceModel.NetworkRequestResponse();
            global::ProtoBuf.ProtoReader.NoteObject(tmp, reader);
            obj = tmp;
        }
        return obj;
    }

    /// <summary>
    /// Writes a ProcampsRequest. Its only member, Procamps, goes under field 1 as a nested message,
    /// and a null Procamps produces no bytes at all.
    /// </summary>
    private static void Write(global::Garvevik.WebServiceModel.ProcampsRequest obj, global::ProtoBuf.ProtoWriter writer)
    {
        // Only the exact declared type is accepted. A subclass would carry members this method
        // does not know how to write, so it is rejected through ThrowUnexpectedSubtype rather than
        // silently truncated.
        if (obj.GetType() != typeof(global::Garvevik.WebServiceModel.ProcampsRequest))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.WebServiceModel.ProcampsRequest), obj.GetType());
        }
        global::Garvevik.Types.ProcampsData tmpProcamps;
        // Null members are omitted entirely. On reading, an absent field leaves the member at
        // whatever the new or supplied instance holds.
        if ((tmpProcamps = obj.Procamps) == null)
        {
        }
        else
        {
            // A field header is encoded as (field << 3) | wire type. Field 1 with WireType.String
            // (length-delimited, value 2) gives (1 << 3) | 2 = 10, which is the tag byte 0x0A.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
            // StartSubItem reserves space for the length prefix that EndSubItem fills in once the
            // nested Write has finished. The instance passed in lets the writer notice an object
            // that contains itself while it is being written.
            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(tmpProcamps, writer);
            Write(tmpProcamps, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
    }

    /// <summary>
    /// Reads a ProcampsRequest by merging field 1 into Procamps and skipping any other field. It
    /// follows the same lazy-creation and never-null rules as the other Read methods.
    /// </summary>
    private static global::Garvevik.WebServiceModel.ProcampsRequest Read(global::Garvevik.WebServiceModel.ProcampsRequest obj, global::ProtoBuf.ProtoReader reader)
    {
        global::ProtoBuf.SubItemToken token;
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
            switch (num)
            {
                case 1:
                    if (obj == null)
                    {
                        global::Garvevik.WebServiceModel.ProcampsRequest tmp = new global::Garvevik.WebServiceModel.ProcampsRequest();
                        global::ProtoBuf.ProtoReader.NoteObject(tmp, reader);
                        obj = tmp;
                    }
                    global::Garvevik.Types.ProcampsData tmpProcamps1 = obj.Procamps;
                    token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    global::Garvevik.Types.ProcampsData newProcamps = Read(tmpProcamps1, reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    if (newProcamps != null)
                    {
                        obj.Procamps = newProcamps;
                    }
                    continue;
                default:
                    if (obj == null)
                    {
                        global::Garvevik.WebServiceModel.ProcampsRequest tmp = new global::Garvevik.WebServiceModel.ProcampsRequest();
                        global::ProtoBuf.ProtoReader.NoteObject(tmp, reader);
                        obj = tmp;
                    }
                    reader.SkipField();
                    continue;
            }
        if (obj == null)
        {
            global::Garvevik.WebServiceModel.ProcampsRequest tmp = new global::Garvevik.WebServiceModel.ProcampsRequest();
            global::ProtoBuf.ProtoReader.NoteObject(tmp, reader);
            obj = tmp;
        }
        return obj;
    }

    /// <summary>
    /// Writes a ProcampsRequestResponse as up to three nested messages: ResponseStatus as field 1,
    /// Result as field 2 and Procamps as field 3. Each is written only when non-null, in ascending
    /// field order.
    /// </summary>
    private static void Write(global::Garvevik.WebServiceModel.ProcampsRequestResponse obj, global::ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(global::Garvevik.WebServiceModel.ProcampsRequestResponse))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.WebServiceModel.ProcampsRequestResponse), obj.GetType());
        }
        global::ServiceStack.ResponseStatus tmpResponseStatus;
        // One token variable is reused for all three sub-items. This works because each
        // StartSubItem is closed by its EndSubItem before the next one opens.
        global::ProtoBuf.SubItemToken token;
        if ((tmpResponseStatus = obj.ResponseStatus) == null)
        {
        }
        else
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
            token = global::ProtoBuf.ProtoWriter.StartSubItem(tmpResponseStatus, writer);
            Write(tmpResponseStatus, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        global::Garvevik.Types.Result tmpResult;
        if ((tmpResult = obj.Result) == null)
        {
        }
        else
        {
            // Field 2 with wire type 2 gives (2 << 3) | 2 = 18, which is the tag byte 0x12.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
            token = global::ProtoBuf.ProtoWriter.StartSubItem(tmpResult, writer);
            Write(tmpResult, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        global::Garvevik.Types.ProcampsData tmpProcamps;
        if ((tmpProcamps = obj.Procamps) == null)
        {
        }
        else
        {
            // Field 3 with wire type 2 gives (3 << 3) | 2 = 26, which is the tag byte 0x1A.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
            token = global::ProtoBuf.ProtoWriter.StartSubItem(tmpProcamps, writer);
            Write(tmpProcamps, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
    }

    /// <summary>
    /// Reads a ProcampsRequestResponse. Fields 1 to 3 are each merged into the existing member when
    /// one is present, which matches the field layout used by the Write above.
    /// </summary>
    private static global::Garvevik.WebServiceModel.ProcampsRequestResponse Read(global::Garvevik.WebServiceModel.ProcampsRequestResponse obj, global::ProtoBuf.ProtoReader reader)
    {
        global::ProtoBuf.SubItemToken token;
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
            switch (num)
            {
                case 1:
                    if (obj == null)
                    {
                        global::Garvevik.WebServiceModel.ProcampsRequestResponse tmp = new global::Garvevik.WebServiceModel.ProcampsRequestResponse();
                        global::ProtoBuf.ProtoReader.NoteObject(tmp, reader);
                        obj = tmp;
                    }
                    global::ServiceStack.ResponseStatus tmpResponseStatus1 = obj.ResponseStatus;
                    token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    global::ServiceStack.ResponseStatus newResponseStatus = Read(tmpResponseStatus1, reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    if (newResponseStatus != null)
                    {
                        obj.ResponseStatus = newResponseStatus;
                    }
                    continue;
                case 2:
                    if (obj == null)
                    {
                        global::Garvevik.WebServiceModel.ProcampsRequestResponse tmp = new global::Garvevik.WebServiceModel.ProcampsRequestResponse();
                        global::ProtoBuf.ProtoReader.NoteObject(tmp, reader);
                        obj = tmp;
                    }
                    global::Garvevik.Types.Result tmpResult1 = obj.Result;
                    token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    global::Garvevik.Types.Result newResult = Read(tmpResult1, reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    if (newResult != null)
                    {
                        obj.Result = newResult;
                    }
                    continue;
                case 3:
                    if (obj == null)
                    {
                        global::Garvevik.WebServiceModel.ProcampsRequestResponse tmp = new global::Garvevik.WebServiceModel.ProcampsRequestResponse();
                        global::ProtoBuf.ProtoReader.NoteObject(tmp, reader);
                        obj = tmp;
                    }
                    global::Garvevik.Types.ProcampsData tmpProcamps1 = obj.Procamps;
                    token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    global::Garvevik.Types.ProcampsData newProcamps = Read(tmpProcamps1, reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    if (newProcamps != null)
                    {
                        obj.Procamps = newProcamps;
                    }
                    continue;
                default:
                    if (obj == null)
                    {
                        global::Garvevik.WebServiceModel.ProcampsRequestResponse tmp = new global::Garvevik.WebServiceModel.ProcampsRequestResponse();
                        global::ProtoBuf.ProtoReader.NoteObject(tmp, reader);
                        obj = tmp;
                    }
                    reader.SkipField();
                    continue;
            }
        if (obj == null)
        {
            global::Garvevik.WebServiceModel.ProcampsRequestResponse tmp = new global::Garvevik.WebServiceModel.ProcampsRequestResponse();
            global::ProtoBuf.ProtoReader.NoteObject(tmp, reader);
            obj = tmp;
        }
        return obj;
    }

    /// <summary>
    /// Writes SetBootPartitionRequest.Partition as field 1, encoded as a varint. A value equal to
    /// the enum's default is not written at all.
    /// </summary>
    private static void Write(global::Garvevik.WebServiceModel.SetBootPartitionRequest obj, global::ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(global::Garvevik.WebServiceModel.SetBootPartitionRequest))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.WebServiceModel.SetBootPartitionRequest), obj.GetType());
        }
        global::Garvevik.Types.PartitionSelect tmpPartition;
        // Skipping the default value keeps the message short. The reader then leaves Partition at
        // its default, so a round trip still gives back the same value.
        if ((tmpPartition = obj.Partition) != default(global::Garvevik.Types.PartitionSelect))
        {
            // Field 1 with WireType.Variant (0) gives (1 << 3) | 0 = 8, which is the tag byte
            // 0x08. The enum's integer value follows as a varint.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
            // Only the named members Running and Restore are written, each as its own integer
            // value.
            switch (tmpPartition)
            {
                case global::Garvevik.Types.PartitionSelect.Running:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)global::Garvevik.Types.PartitionSelect.Running, writer);
                    break;
                case global::Garvevik.Types.PartitionSelect.Restore:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)global::Garvevik.Types.PartitionSelect.Restore, writer);
                    break;
                // Any other value, such as an integer cast to PartitionSelect that matches no
                // named member, makes ThrowEnumException raise an error. This happens after the
                // field header has already been written.
                default:
                    global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, tmpPartition);
                    break;
            }
        }
    }

    /// <summary>
    /// Reads a SetBootPartitionRequest. The integer in field 1 is accepted only when it equals
    /// Running or Restore, and any other integer throws instead of being stored.
    /// </summary>
    private static global::Garvevik.WebServiceModel.SetBootPartitionRequest Read(global::Garvevik.WebServiceModel.SetBootPartitionRequest obj, global::ProtoBuf.ProtoReader reader)
    {
        // Declared outside the loop and overwritten on each occurrence of field 1, so if the field
        // appears more than once the last valid value wins.
        global::Garvevik.Types.PartitionSelect newPartition = default;
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
            switch (num)
            {
                case 1:
                    if (obj == null)
                    {
                        global::Garvevik.WebServiceModel.SetBootPartitionRequest tmp = new global::Garvevik.WebServiceModel.SetBootPartitionRequest();
                        global::ProtoBuf.ProtoReader.NoteObject(tmp, reader);
                        obj = tmp;
                    }
                    // The varint is read as a 32-bit integer and matched against the enum's
                    // defined values. No cast is applied to an unchecked number.
                    int value = reader.ReadInt32();
                    switch (value)
                    {
                        case (int)global::Garvevik.Types.PartitionSelect.Running:
                            newPartition = global::Garvevik.Types.PartitionSelect.Running;
                            break;
                        case (int)global::Garvevik.Types.PartitionSelect.Restore:
                            newPartition = global::Garvevik.Types.PartitionSelect.Restore;
                            break;
                        // ThrowEnumException throws, so an unrecognized value never reaches the
                        // assignment below and obj.Partition keeps its earlier value.
                        default:
                            reader.ThrowEnumException(typeof(global::Garvevik.Types.PartitionSelect), value);
                            break;
                    }
                    obj.Partition = newPartition;
                    continue;
                default:
                    if (obj == null)
                    {
                        global::Garvevik.WebServiceModel.SetBootPartitionRequest tmp = new global::Garvevik.WebServiceModel.SetBootPartitionRequest();
                        global::ProtoBuf.ProtoReader.NoteObject(tmp, reader);
                        obj = tmp;
                    }
                    reader.SkipField();
                    continue;
            }
        if (obj == null)
        {
            global::Garvevik.WebServiceModel.SetBootPartitionRequest tmp = new global::Garvevik.WebServiceModel.SetBootPartitionRequest();
            global::ProtoBuf.ProtoReader.NoteObject(tmp, reader);
            obj = tmp;
        }
        return obj;
    }

    /// <summary>
    /// Writes SetFriendlyNameRequest.FriendlyName as string field 1. The field is left out when the
    /// name is null, but an empty string is still written as a zero-length field.
    /// </summary>
    private static void Write(global::Garvevik.WebServiceModel.SetFriendlyNameRequest obj, global::ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(global::Garvevik.WebServiceModel.SetFriendlyNameRequest))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.WebServiceModel.SetFriendlyNameRequest), obj.GetType());
        }
        string tmpFriendlyName;
        if ((tmpFriendlyName = obj.FriendlyName) == null)
        {
        }
        else
        {
            // Strings are written as a length prefix followed by UTF-8 bytes. For example, "ab"
            // becomes 0A 02 61 62: tag, length 2, then the two bytes.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(tmpFriendlyName, writer);
        }
    }

    /// <summary>
    /// Reads a SetFriendlyNameRequest. Field 1 sets FriendlyName, and if the field repeats, the
    /// last occurrence wins.
    /// </summary>
    private static global::Garvevik.WebServiceModel.SetFriendlyNameRequest Read(global::Garvevik.WebServiceModel.SetFriendlyNameRequest obj, global::ProtoBuf.ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
            switch (num)
            {
                case 1:
                    if (obj == null)
                    {
                        global::Garvevik.WebServiceModel.SetFriendlyNameRequest tmp = new global::Garvevik.WebServiceModel.SetFriendlyNameRequest();
                        global::ProtoBuf.ProtoReader.NoteObject(tmp, reader);
                        obj = tmp;
                    }
                    // The null check keeps a non-null name from being cleared. A zero-length field
                    // still assigns an empty string.
                    string tmpFriendlyName1 = reader.ReadString();
                    if (tmpFriendlyName1 != null)
                    {
                        obj.FriendlyName = tmpFriendlyName1;
                    }
                    continue;
                default:
                    if (obj == null)
                    {
                        global::Garvevik.WebServiceModel.SetFriendlyNameRequest tmp = new global::Garvevik.WebServiceModel.SetFriendlyNameRequest();
                        global::ProtoBuf.ProtoReader.NoteObject(tmp, reader);
                        obj = tmp;
                    }
                    reader.SkipField();
                    continue;
            }
        if (obj == null)
        {
            global::Garvevik.WebServiceModel.SetFriendlyNameRequest tmp = new global::Garvevik.WebServiceModel.SetFriendlyNameRequest();
            global::ProtoBuf.ProtoReader.NoteObject(tmp, reader);
            obj = tmp;
        }
        return obj;
    }

    /// <summary>
    /// Writes SetNetworkRequest.Interfaces as repeated field 1, one length-delimited map entry per
    /// dictionary pair. A null dictionary writes nothing, and an empty one also writes nothing, so
    /// both read back as a missing field.
    /// </summary>
    private static void Write(global::Garvevik.WebServiceModel.SetNetworkRequest obj, global::ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(global::Garvevik.WebServiceModel.SetNetworkRequest))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.WebServiceModel.SetNetworkRequest), obj.GetType());
        }
        Dictionary<string, global::Garvevik.Types.NetworkConfigData> tmpInterfaces;
        if ((tmpInterfaces = obj.Interfaces) == null)
        {
        }
        else
        {
            // Entries are emitted in the dictionary's enumeration order, which Dictionary does not
            // define. Readers must not depend on the order of entries.
            foreach (var item in tmpInterfaces)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                // The entry is a KeyValuePair struct with no reference identity, so no instance is
                // passed for the writer's self-reference tracking.
                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                // Resolves to the KeyValuePair overload, which writes the key and the
                // NetworkConfigData value inside this sub-item.
                Write(item, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
    }

    /// <summary>
    /// Reads a SetNetworkRequest. All occurrences of field 1 are collected into Interfaces, and
    /// other fields are skipped.
    /// </summary>
    private static global::Garvevik.WebServiceModel.SetNetworkRequest Read(global::Garvevik.WebServiceModel.SetNetworkRequest obj, global::ProtoBuf.ProtoReader reader)
    {
        global::ProtoBuf.SubItemToken token;
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
            switch (num)
            {
                case 1:
                    if (obj == null)
                    {
                        global::Garvevik.WebServiceModel.SetNetworkRequest tmp = new global::Garvevik.WebServiceModel.SetNetworkRequest();
                        global::ProtoBuf.ProtoReader.NoteObject(tmp, reader);
                        obj = tmp;
                    }
                    var tmpInterfaces = obj.Interfaces;
                    // Reuses an existing Interfaces dictionary when there is one. Otherwise a new
                    // dictionary is filled and assigned only after all consecutive entries have
                    // been read.
                    Dictionary<string, global::Garvevik.Types.NetworkConfigData> oldInterfaces = tmpInterfaces, newInterfaces = tmpInterfaces ?? (tmpInterfaces = new Dictionary<string, global::Garvevik.Types.NetworkConfigData>());
                    int field = reader.FieldNumber;
                    do
                    {
                        KeyValuePair<string, global::Garvevik.Types.NetworkConfigData> tmpInterfaces2 = default;
                        token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        // Reads one entry's key and value from the sub-message. The entry is added
                        // to the dictionary by the Add call that follows, which throws on a key
                        // that is already present.
                        var __tmpInterfaces2 = Read(tmpInterfaces2, reader);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        ((ICollection<KeyValuePair<string, global::Garvevik.Types.NetworkConfigData>>)tmpInterfaces).Add(__tmpInterfaces2);
                    } while (reader.TryReadFieldHeader(field));
                    // True only when the dictionary was newly created. An existing dictionary has
                    // already received the entries in place.
                    if ((object)oldInterfaces != (object)newInterfaces)
                    {
                        obj.Interfaces = newInterfaces;
                    }
                    continue;
                default:
                    if (obj == null)
                    {
                        global::Garvevik.WebServiceModel.SetNetworkRequest tmp = new global::Garvevik.WebServiceModel.SetNetworkRequest();
                        global::ProtoBuf.ProtoReader.NoteObject(tmp, reader);
                        obj = tmp;
                    }
                    reader.SkipField();
                    continue;
            }
        if (obj == null)
        {
            global::Garvevik.WebServiceModel.SetNetworkRequest tmp = new global::Garvevik.WebServiceModel.SetNetworkRequest();
            global::ProtoBuf.ProtoReader.NoteObject(tmp, reader);
            obj = tmp;
        }
        return obj;
    }

    /// <summary>
    /// Writes SetSettingsRequest with UnitSettings as nested field 1 and ExtraData as nested field
    /// 2. Either one may be left out when null, independently of the other.
    /// </summary>
    private static void Write(global::Garvevik.WebServiceModel.SetSettingsRequest obj, global::ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(global::Garvevik.WebServiceModel.SetSettingsRequest))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.WebServiceModel.SetSettingsRequest), obj.GetType());
        }
        global::Garvevik.Types.DeviceSettingsData tmpUnitSettings;
        // A single token serves both sub-items, since they are written one after the other and
        // never overlap.
        global::ProtoBuf.SubItemToken token;
        if ((tmpUnitSettings = obj.UnitSettings) == null)
        {
        }
        else
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
            token = global::ProtoBuf.ProtoWriter.StartSubItem(tmpUnitSettings, writer);
            Write(tmpUnitSettings, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        global::Garvevik.Types.DeviceSettingsExtraData tmpExtraData;
        if ((tmpExtraData = obj.ExtraData) == null)
        {
        }
        else
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
            token = global::ProtoBuf.ProtoWriter.StartSubItem(tmpExtraData, writer);
            Write(tmpExtraData, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
    }

    /// <summary>
    /// Reads a SetSettingsRequest. UnitSettings and ExtraData are each merged into the existing
    /// member value when one is present, so a partial update keeps the fields it does not mention.
    /// </summary>
    private static global::Garvevik.WebServiceModel.SetSettingsRequest Read(global::Garvevik.WebServiceModel.SetSettingsRequest obj, global::ProtoBuf.ProtoReader reader)
    {
        global::ProtoBuf.SubItemToken token;
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
            switch (num)
            {
                case 1:
                    if (obj == null)
                    {
                        global::Garvevik.WebServiceModel.SetSettingsRequest tmp = new global::Garvevik.WebServiceModel.SetSettingsRequest();
                        global::ProtoBuf.ProtoReader.NoteObject(tmp, reader);
                        obj = tmp;
                    }
                    global::Garvevik.Types.DeviceSettingsData tmpUnitSettings1 = obj.UnitSettings;
                    token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    global::Garvevik.Types.DeviceSettingsData newUnitSettings = Read(tmpUnitSettings1, reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    if (newUnitSettings != null)
                    {
                        obj.UnitSettings = newUnitSettings;
                    }
                    continue;
                case 2:
                    if (obj == null)
                    {
                        global::Garvevik.WebServiceModel.SetSettingsRequest tmp = new global::Garvevik.WebServiceModel.SetSettingsRequest();
                        global::ProtoBuf.ProtoReader.NoteObject(tmp, reader);
                        obj = tmp;
                    }
                    global::Garvevik.Types.DeviceSettingsExtraData tmpExtraData1 = obj.ExtraData;
                    token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    global::Garvevik.Types.DeviceSettingsExtraData newExtraData = Read(tmpExtraData1, reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    if (newExtraData != null)
                    {
                        obj.ExtraData = newExtraData;
                    }
                    continue;
                default:
                    if (obj == null)
                    {
                        global::Garvevik.WebServiceModel.SetSettingsRequest tmp = new global::Garvevik.WebServiceModel.SetSettingsRequest();
                        global::ProtoBuf.ProtoReader.NoteObject(tmp, reader);
                        obj = tmp;
                    }
                    reader.SkipField();
                    continue;
            }
        if (obj == null)
        {
            global::Garvevik.WebServiceModel.SetSettingsRequest tmp = new global::Garvevik.WebServiceModel.SetSettingsRequest();
            global::ProtoBuf.ProtoReader.NoteObject(tmp, reader);
            obj = tmp;
        }
        return obj;
    }

    /// <summary>
    /// Writes SetSettingsRequestResponse: each element of Results becomes its own field 1
    /// sub-message, and ContextData is written as field 2.
    /// </summary>
    private static void Write(global::Garvevik.WebServiceModel.SetSettingsRequestResponse obj, global::ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(global::Garvevik.WebServiceModel.SetSettingsRequestResponse))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.WebServiceModel.SetSettingsRequestResponse), obj.GetType());
        }
        global::Garvevik.Types.ResultCollection tmpResults;
        if ((tmpResults = obj.Results) == null)
        {
        }
        else
        {
            // Each Result is written as a separate occurrence of field 1. For example, a
            // collection of three elements produces three 0x0A-tagged sub-messages in enumeration
            // order.
            foreach (var item in tmpResults)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                // Passing the element as the sub-item instance lets the writer track it while its
                // nested Write runs. The element is assumed to be non-null, because its nested
                // Write receives it directly.
                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(item, writer);
                Write(item, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        global::Garvevik.Types.ContextData tmpContextData;
        if ((tmpContextData = obj.ContextData) == null)
        {
        }
        else
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(tmpContextData, writer);
            Write(tmpContextData, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
    }

    /// <summary>
    /// Reads a SetSettingsRequestResponse. The field 1 sub-messages are appended to Results, and
    /// field 2 is merged into ContextData.
    /// </summary>
    private static global::Garvevik.WebServiceModel.SetSettingsRequestResponse Read(global::Garvevik.WebServiceModel.SetSettingsRequestResponse obj, global::ProtoBuf.ProtoReader reader)
    {
        global::ProtoBuf.SubItemToken token;
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
            switch (num)
            {
                case 1:
                    if (obj == null)
                    {
                        global::Garvevik.WebServiceModel.SetSettingsRequestResponse tmp = new global::Garvevik.WebServiceModel.SetSettingsRequestResponse();
                        global::ProtoBuf.ProtoReader.NoteObject(tmp, reader);
                        obj = tmp;
                    }
                    var tmpResults = obj.Results;
                    // An existing ResultCollection is appended to rather than replaced, so reading
                    // into a pre-filled object adds to the results it already has.
                    global::Garvevik.Types.ResultCollection oldResults = tmpResults, newResults = tmpResults ?? (tmpResults = new global::Garvevik.Types.ResultCollection());
                    int field = reader.FieldNumber;
                    do
                    {
                        token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        // A null seed is passed, so every element is read into a fresh Result
                        // instead of merging with an existing item.
                        var __tmpResults2 = Read((global::Garvevik.Types.Result)null, reader);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        // Elements are added in the order they appear on the wire, which preserves
                        // the order in which they were written.
                        tmpResults.Add(__tmpResults2);
                    } while (reader.TryReadFieldHeader(field));
                    // The collection is assigned back only when it was newly created, because an
                    // existing collection already holds the appended elements.
                    if ((object)oldResults != (object)newResults)
                    {
                        obj.Results = newResults;
                    }
                    continue;
                case 2:
                    if (obj == null)
                    {
                        global::Garvevik.WebServiceModel.SetSettingsRequestResponse tmp = new global::Garvevik.WebServiceModel.SetSettingsRequestResponse();
                        global::ProtoBuf.ProtoReader.NoteObject(tmp, reader);
                        obj = tmp;
                    }
                    global::Garvevik.Types.ContextData tmpContextData1 = obj.ContextData;
                    token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    global::Garvevik.Types.ContextData newContextData = Read(tmpContextData1, reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    if (newContextData != null)
                    {
                        obj.ContextData = newContextData;
                    }
                    continue;
                default:
                    if (obj == null)
                    {
                        global::Garvevik.WebServiceModel.SetSettingsRequestResponse tmp = new global::Garvevik.WebServiceModel.SetSettingsRequestResponse();
                        global::ProtoBuf.ProtoReader.NoteObject(tmp, reader);
                        obj = tmp;
                    }
                    reader.SkipField();
                    continue;
            }
        if (obj == null)
        {
            global::Garvevik.WebServiceModel.SetSettingsRequestResponse tmp = new global::Garvevik.WebServiceModel.SetSettingsRequestResponse();
            global::ProtoBuf.ProtoReader.NoteObject(tmp, reader);
            obj = tmp;
        }
        return obj;
    }

    /// <summary>
    /// Writes SetUserAccessCodeRequest with Username as string field 1 and AccessCode as string
    /// field 2. Each is omitted when null.
    /// </summary>
    private static void Write(global::Garvevik.WebServiceModel.SetUserAccessCodeRequest obj, global::ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(global::Garvevik.WebServiceModel.SetUserAccessCodeRequest))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.WebServiceModel.SetUserAccessCodeRequest), obj.GetType());
        }
        string tmpUsername;
        if ((tmpUsername = obj.Username) == null)
        {
        }
        else
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(tmpUsername, writer);
        }
        string tmpAccessCode;
        if ((tmpAccessCode = obj.AccessCode) == null)
        {
        }
        else
        {
            // Field 2 string gives the tag byte 0x12, followed by the length prefix and the UTF-8
            // bytes.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(tmpAccessCode, writer);
        }
    }

    /// <summary>
    /// Reads a SetUserAccessCodeRequest. The two string fields are independent: a message that
    /// carries only AccessCode leaves Username as it was.
    /// </summary>
    private static global::Garvevik.WebServiceModel.SetUserAccessCodeRequest Read(global::Garvevik.WebServiceModel.SetUserAccessCodeRequest obj, global::ProtoBuf.ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
            switch (num)
            {
                case 1:
                    if (obj == null)
                    {
                        global::Garvevik.WebServiceModel.SetUserAccessCodeRequest tmp = new global::Garvevik.WebServiceModel.SetUserAccessCodeRequest();
                        global::ProtoBuf.ProtoReader.NoteObject(tmp, reader);
                        obj = tmp;
                    }
                    // ReadString consumes the length prefix and bytes of this field. A repeated
                    // field 1 overwrites the earlier value.
                    string tmpUsername1 = reader.ReadString();
                    if (tmpUsername1 != null)
                    {
                        obj.Username = tmpUsername1;
                    }
                    continue;
                case 2:
                    if (obj == null)
                    {
                        global::Garvevik.WebServiceModel.SetUserAccessCodeRequest tmp = new global::Garvevik.WebServiceModel.SetUserAccessCodeRequest();
                        global::ProtoBuf.ProtoReader.NoteObject(tmp, reader);
                        obj = tmp;
                    }
                    string tmpAccessCode1 = reader.ReadString();
                    if (tmpAccessCode1 != null)
                    {
                        obj.AccessCode = tmpAccessCode1;
                    }
                    continue;
                default:
                    if (obj == null)
                    {
                        global::Garvevik.WebServiceModel.SetUserAccessCodeRequest tmp = new global::Garvevik.WebServiceModel.SetUserAccessCodeRequest();
                        global::ProtoBuf.ProtoReader.NoteObject(tmp, reader);
                        obj = tmp;
                    }
                    reader.SkipField();
                    continue;
            }
        if (obj == null)
        {
            global::Garvevik.WebServiceModel.SetUserAccessCodeRequest tmp = new global::Garvevik.WebServiceModel.SetUserAccessCodeRequest();
            global::ProtoBuf.ProtoReader.NoteObject(tmp, reader);
            obj = tmp;
        }
        return obj;
    }

    /// <summary>
    /// Writes TimeRequest.Time as nested message field 1. A null Time produces an empty message.
    /// </summary>
    private static void Write(global::Garvevik.WebServiceModel.TimeRequest obj, global::ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(global::Garvevik.WebServiceModel.TimeRequest))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.WebServiceModel.TimeRequest), obj.GetType());
        }
        global::Garvevik.Types.SystemTime tmpTime;
        if ((tmpTime = obj.Time) == null)
        {
        }
        else
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(tmpTime, writer);
            Write(tmpTime, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
    }

    /// <summary>
    /// Reads a TimeRequest by merging field 1 into the existing Time when one is present. Any other
    /// field number is skipped.
    /// </summary>
    private static global::Garvevik.WebServiceModel.TimeRequest Read(global::Garvevik.WebServiceModel.TimeRequest obj, global::ProtoBuf.ProtoReader reader)
    {
        global::ProtoBuf.SubItemToken token;
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
            switch (num)
            {
                case 1:
                    if (obj == null)
                    {
                        global::Garvevik.WebServiceModel.TimeRequest tmp = new global::Garvevik.WebServiceModel.TimeRequest();
                        global::ProtoBuf.ProtoReader.NoteObject(tmp, reader);
                        obj = tmp;
                    }
                    global::Garvevik.Types.SystemTime tmpTime1 = obj.Time;
                    token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    global::Garvevik.Types.SystemTime newTime = Read(tmpTime1, reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    if (newTime != null)
                    {
                        obj.Time = newTime;
                    }
                    continue;
                default:
                    if (obj == null)
                    {
                        global::Garvevik.WebServiceModel.TimeRequest tmp = new global::Garvevik.WebServiceModel.TimeRequest();
                        global::ProtoBuf.ProtoReader.NoteObject(tmp, reader);
                        obj = tmp;
                    }
                    reader.SkipField();
                    continue;
            }
        if (obj == null)
        {
            global::Garvevik.WebServiceModel.TimeRequest tmp = new global::Garvevik.WebServiceModel.TimeRequest();
            global::ProtoBuf.ProtoReader.NoteObject(tmp, reader);
            obj = tmp;
        }
        // Always non-null: either the caller's instance updated with the fields read, or a new
        // instance created for the first field or at the end of the message.
        return obj;
    }
}
