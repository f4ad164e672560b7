/*
 * Converts a group of encoder, encoding, EDID, multicast, network, settings and user-role request
 * and response types to and from the protobuf wire format, as Write and Read overloads on a
 * partial protobuf-net TypeModel. Most responses share one layout: field 1 holds the payload and
 * field 2 holds a DeviceResult, each sent as a length-prefixed sub-message whose bytes come from
 * the overload for the nested type. Write overloads reject derived instances and leave out null or
 * zero members. Read overloads loop over field headers, create the target only when needed, merge
 * into nested values that already exist and skip unknown fields, so even empty input returns an
 * instance. Several request types have no serialized members, so their overloads only check the
 * type or skip fields.
 */
#pragma warning disable 1591             // no XML doc
#pragma warning disable 0612             // obsolete member
#pragma warning disable 1573             // no param doc
#pragma warning disable 0169             // unused private member
    public sealed partial class GarvevikServiceModelSerializer : global::ProtoBuf.Meta.TypeModel {
        /// <summary>
        /// Writes the encoder-data response: the payload goes in field 1 and the result in field 2.
        /// A null member writes nothing, so a response with both members null becomes an empty
        /// message.
        /// </summary>
        private static void Write(global::Garvevik.WebServiceModel.GetEncoderDataResponse obj, global::ProtoBuf.ProtoWriter writer) {
            // Only the exact declared type is accepted. A derived instance is rejected through
            // ThrowUnexpectedSubtype before any bytes are written, because its extra members have
            // no place in this field layout.
            if(((object)(obj)).GetType() != typeof(global::Garvevik.WebServiceModel.GetEncoderDataResponse)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.WebServiceModel.GetEncoderDataResponse), ((object)(obj)).GetType());
            { global::Garvevik.Types.EncoderSettingsData tmp = obj.Data;
                // The payload is written through the DeviceSettingsData overload, so its bytes
                // follow the base type's layout. StartSubItem and EndSubItem wrap those bytes so
                // they go out as one length-prefixed block under wire type String.
                if(tmp != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(((int)(1)), global::ProtoBuf.WireType.String, writer); global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(tmp, writer); Write(((global::Garvevik.Types.DeviceSettingsData)(tmp)), writer); global::ProtoBuf.ProtoWriter.EndSubItem(token, writer); } }
            { global::Garvevik.Types.DeviceResult tmp = obj.Result;
                // The result is written the same way as field 2, through the Result overload that
                // DeviceResult is cast to.
                if(tmp != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(((int)(2)), global::ProtoBuf.WireType.String, writer); global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(tmp, writer); Write(((global::Garvevik.Types.Result)(tmp)), writer); global::ProtoBuf.ProtoWriter.EndSubItem(token, writer); } }
        }
        /// <summary>
        /// Reads fields until ReadFieldHeader returns zero, which marks the end of the current
        /// message or sub-item. If obj is null, an instance is built on demand; otherwise the
        /// fields are merged into the instance passed in, and members with no field in the input
        /// keep their values.
        /// </summary>
        private static global::Garvevik.WebServiceModel.GetEncoderDataResponse Read(global::Garvevik.WebServiceModel.GetEncoderDataResponse obj, global::ProtoBuf.ProtoReader reader) {
            // Holds the number of the field just read; the while condition ends the loop when that
            // number is not positive.
            int field;
            while ((field = reader.ReadFieldHeader()) > 0) switch (field) {
                    case 1:
                        // The instance is created only once a field appears. NoteObject registers
                        // it with the reader right after construction and before any of its
                        // members are read.
                        if(obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.WebServiceModel.GetEncoderDataResponse(), reader); }
                        { global::Garvevik.Types.EncoderSettingsData tmp = obj.Data;
                            // The token bounds the nested read to the length-prefixed block, so
                            // the inner loop stops at the block's end and not at the end of the
                            // whole stream.
                            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                            // The nested read goes through the DeviceSettingsData overload. The
                            // cast back to EncoderSettingsData requires the returned object to
                            // really be of that type; otherwise an InvalidCastException is thrown.
                            tmp = (global::Garvevik.Types.EncoderSettingsData)Read(((global::Garvevik.Types.DeviceSettingsData)(tmp)), reader);
                            global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            // Data is assigned only when the nested read returns a non-null
                            // object, so an existing payload is never cleared here.
                            if((object)tmp != null) obj.Data = tmp; }
                        break;
                    case 2:
                        if(obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.WebServiceModel.GetEncoderDataResponse(), reader); }
                        { global::Garvevik.Types.DeviceResult tmp = obj.Result;
                            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                            tmp = (global::Garvevik.Types.DeviceResult)Read(((global::Garvevik.Types.Result)(tmp)), reader);
                            global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            // As with Data, a null outcome leaves the current Result untouched.
                            if((object)tmp != null) obj.Result = tmp; }
                        break;
                    // Any field number other than 1 or 2 still creates the instance, and then its
                    // contents are skipped whole so that the next header is read from the right
                    // position.
                    default:
                        if(obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.WebServiceModel.GetEncoderDataResponse(), reader); }
                        reader.SkipField();
                        break;
                }
            // If no field was read at all, for example from a zero-length sub-item, a new instance
            // is still created and registered, so this method never returns null.
            if(obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.WebServiceModel.GetEncoderDataResponse(), reader); }
            return obj;
        }
        /// <summary>
        /// GetEncoderVideoOutput has no serialized members, so writing it only checks the exact
        /// type and writes no bytes.
        /// </summary>
        private static void Write(global::Garvevik.WebServiceModel.GetEncoderVideoOutput obj, global::ProtoBuf.ProtoWriter writer) {
            if(((object)(obj)).GetType() != typeof(global::Garvevik.WebServiceModel.GetEncoderVideoOutput)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.WebServiceModel.GetEncoderVideoOutput), ((object)(obj)).GetType());
        }
        /// <summary>
        /// No field numbers are mapped for this type. Every field found is skipped, and the result
        /// is either the instance passed in or a new empty one.
        /// </summary>
        private static global::Garvevik.WebServiceModel.GetEncoderVideoOutput Read(global::Garvevik.WebServiceModel.GetEncoderVideoOutput obj, global::ProtoBuf.ProtoReader reader) {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0) switch (field) {
                    default:
                        // Skipping still happens after the instance is created, so unknown input
                        // yields an empty object and not null.
                        if(obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.WebServiceModel.GetEncoderVideoOutput(), reader); }
                        reader.SkipField();
                        break;
                }
            // Covers input with no fields at all, which is what the Write overload above produces.
            if(obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.WebServiceModel.GetEncoderVideoOutput(), reader); }
            return obj;
        }
        /// <summary>
        /// Uses the same two-field response layout. Here the payload type has its own Write
        /// overload, so no cast to a base type is needed.
        /// </summary>
        private static void Write(global::Garvevik.WebServiceModel.GetEncoderVideoOutputResponse obj, global::ProtoBuf.ProtoWriter writer) {
            if(((object)(obj)).GetType() != typeof(global::Garvevik.WebServiceModel.GetEncoderVideoOutputResponse)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.WebServiceModel.GetEncoderVideoOutputResponse), ((object)(obj)).GetType());
            { global::Garvevik.Types.EncoderVideoOutData tmp = obj.Data;
                // Overload resolution on the static type of tmp picks the EncoderVideoOutData
                // writer for the nested block.
                if(tmp != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(((int)(1)), global::ProtoBuf.WireType.String, writer); global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(tmp, writer); Write(tmp, writer); global::ProtoBuf.ProtoWriter.EndSubItem(token, writer); } }
            { global::Garvevik.Types.DeviceResult tmp = obj.Result;
                if(tmp != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(((int)(2)), global::ProtoBuf.WireType.String, writer); global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(tmp, writer); Write(((global::Garvevik.Types.Result)(tmp)), writer); global::ProtoBuf.ProtoWriter.EndSubItem(token, writer); } }
        }
        /// <summary>
        /// Mirrors the encoder-data reader: field 1 merges into Data, field 2 merges into Result,
        /// and any other field is skipped.
        /// </summary>
        private static global::Garvevik.WebServiceModel.GetEncoderVideoOutputResponse Read(global::Garvevik.WebServiceModel.GetEncoderVideoOutputResponse obj, global::ProtoBuf.ProtoReader reader) {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0) switch (field) {
                    case 1:
                        if(obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.WebServiceModel.GetEncoderVideoOutputResponse(), reader); }
                        { global::Garvevik.Types.EncoderVideoOutData tmp = obj.Data;
                            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                            // The EncoderVideoOutData reader is chosen from the type of tmp, so
                            // the value comes back already typed and needs no cast.
                            tmp = Read(tmp, reader);
                            global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            // A non-null result replaces Data. When an instance was merged into,
                            // this is usually the same reference.
                            if((object)tmp != null) obj.Data = tmp; }
                        break;
                    case 2:
                        if(obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.WebServiceModel.GetEncoderVideoOutputResponse(), reader); }
                        { global::Garvevik.Types.DeviceResult tmp = obj.Result;
                            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                            // The cast back to DeviceResult requires the Result reader to return
                            // an instance of that type.
                            tmp = (global::Garvevik.Types.DeviceResult)Read(((global::Garvevik.Types.Result)(tmp)), reader);
                            global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            if((object)tmp != null) obj.Result = tmp; }
                        break;
                    default:
                        if(obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.WebServiceModel.GetEncoderVideoOutputResponse(), reader); }
                        reader.SkipField();
                        break;
                }
            // An input with no fields still produces a fresh, registered response instance.
            if(obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.WebServiceModel.GetEncoderVideoOutputResponse(), reader); }
            return obj;
        }
        /// <summary>
        /// GetEncoding has no members on the wire, so only the exact-type check runs.
        /// </summary>
        private static void Write(global::Garvevik.WebServiceModel.GetEncoding obj, global::ProtoBuf.ProtoWriter writer) {
            if(((object)(obj)).GetType() != typeof(global::Garvevik.WebServiceModel.GetEncoding)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.WebServiceModel.GetEncoding), ((object)(obj)).GetType());
        }
        /// <summary>
        /// Every incoming field is skipped, so the returned instance carries no data read from the
        /// input.
        /// </summary>
        private static global::Garvevik.WebServiceModel.GetEncoding Read(global::Garvevik.WebServiceModel.GetEncoding obj, global::ProtoBuf.ProtoReader reader) {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0) switch (field) {
                    default:
                        if(obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.WebServiceModel.GetEncoding(), reader); }
                        reader.SkipField();
                        break;
                }
            if(obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.WebServiceModel.GetEncoding(), reader); }
            return obj;
        }
        /// <summary>
        /// Encoding response layout: EncodingData in field 1 and the device result in field 2, each
        /// written only when non-null.
        /// </summary>
        private static void Write(global::Garvevik.WebServiceModel.GetEncodingResponse obj, global::ProtoBuf.ProtoWriter writer) {
            if(((object)(obj)).GetType() != typeof(global::Garvevik.WebServiceModel.GetEncodingResponse)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.WebServiceModel.GetEncodingResponse), ((object)(obj)).GetType());
            { global::Garvevik.Types.EncodingData tmp = obj.Data;
                // The EncodingData overload writes the nested fields between the sub-item tokens,
                // which later become the block's length prefix.
                if(tmp != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(((int)(1)), global::ProtoBuf.WireType.String, writer); global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(tmp, writer); Write(tmp, writer); global::ProtoBuf.ProtoWriter.EndSubItem(token, writer); } }
            { global::Garvevik.Types.DeviceResult tmp = obj.Result;
                if(tmp != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(((int)(2)), global::ProtoBuf.WireType.String, writer); global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(tmp, writer); Write(((global::Garvevik.Types.Result)(tmp)), writer); global::ProtoBuf.ProtoWriter.EndSubItem(token, writer); } }
        }
        /// <summary>
        /// Reads the encoding response using the same lazy-create, merge and skip pattern as the
        /// other responses here.
        /// </summary>
        private static global::Garvevik.WebServiceModel.GetEncodingResponse Read(global::Garvevik.WebServiceModel.GetEncodingResponse obj, global::ProtoBuf.ProtoReader reader) {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0) switch (field) {
                    case 1:
                        if(obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.WebServiceModel.GetEncodingResponse(), reader); }
                        { global::Garvevik.Types.EncodingData tmp = obj.Data;
                            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                            // The existing EncodingData, or null, is passed in, so repeated
                            // field-1 blocks merge into one object instead of keeping only the
                            // last one.
                            tmp = Read(tmp, reader);
                            global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            if((object)tmp != null) obj.Data = tmp; }
                        break;
                    case 2:
                        if(obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.WebServiceModel.GetEncodingResponse(), reader); }
                        { global::Garvevik.Types.DeviceResult tmp = obj.Result;
                            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                            // The result is again read through the Result overload and cast to
                            // DeviceResult.
                            tmp = (global::Garvevik.Types.DeviceResult)Read(((global::Garvevik.Types.Result)(tmp)), reader);
                            global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            if((object)tmp != null) obj.Result = tmp; }
                        break;
                    default:
                        if(obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.WebServiceModel.GetEncodingResponse(), reader); }
                        reader.SkipField();
                        break;
                }
            // Makes sure an empty message still gives a non-null response.
            if(obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.WebServiceModel.GetEncodingResponse(), reader); }
            return obj;
        }
        /// <summary>
        /// GetFriendlyNameRequest carries no fields; writing it only checks the exact type.
        /// </summary>
        private static void Write(global::Garvevik.WebServiceModel.GetFriendlyNameRequest obj, global::ProtoBuf.ProtoWriter writer) {
            if(((object)(obj)).GetType() != typeof(global::Garvevik.WebServiceModel.GetFriendlyNameRequest)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.WebServiceModel.GetFriendlyNameRequest), ((object)(obj)).GetType());
        }
        /// <summary>
        /// With no mapped fields, reading only skips input and returns the given or a newly created
        /// request.
        /// </summary>
        private static global::Garvevik.WebServiceModel.GetFriendlyNameRequest Read(global::Garvevik.WebServiceModel.GetFriendlyNameRequest obj, global::ProtoBuf.ProtoReader reader) {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0) switch (field) {
                    default:
                        if(obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.WebServiceModel.GetFriendlyNameRequest(), reader); }
                        reader.SkipField();
                        break;
                }
            if(obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.WebServiceModel.GetFriendlyNameRequest(), reader); }
            return obj;
        }
        /// <summary>
        /// GetHdmiEdid has no serialized members; only the type check is made.
        /// </summary>
        private static void Write(global::Garvevik.WebServiceModel.GetHdmiEdid obj, global::ProtoBuf.ProtoWriter writer) {
            if(((object)(obj)).GetType() != typeof(global::Garvevik.WebServiceModel.GetHdmiEdid)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.WebServiceModel.GetHdmiEdid), ((object)(obj)).GetType());
        }
        /// <summary>
        /// Skips all fields and returns an instance, creating one if none was passed in.
        /// </summary>
        private static global::Garvevik.WebServiceModel.GetHdmiEdid Read(global::Garvevik.WebServiceModel.GetHdmiEdid obj, global::ProtoBuf.ProtoReader reader) {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0) switch (field) {
                    default:
                        if(obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.WebServiceModel.GetHdmiEdid(), reader); }
                        reader.SkipField();
                        break;
                }
            if(obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.WebServiceModel.GetHdmiEdid(), reader); }
            return obj;
        }
        /// <summary>
        /// Writes the EDID response: raw bytes in field 1 and the device result in field 2.
        /// </summary>
        private static void Write(global::Garvevik.WebServiceModel.GetHdmiEdidResponse obj, global::ProtoBuf.ProtoWriter writer) {
            if(((object)(obj)).GetType() != typeof(global::Garvevik.WebServiceModel.GetHdmiEdidResponse)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.WebServiceModel.GetHdmiEdidResponse), ((object)(obj)).GetType());
            { byte[] tmp = obj.HdmiEdid;
                // The byte array is written directly as a length-delimited field, not as a
                // sub-item, so no token is needed. Only null is skipped; an empty array is still
                // written as a zero-length field.
                if(tmp != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(((int)(1)), global::ProtoBuf.WireType.String, writer); global::ProtoBuf.ProtoWriter.WriteBytes(tmp, writer); } }
            { global::Garvevik.Types.DeviceResult tmp = obj.Result;
                if(tmp != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(((int)(2)), global::ProtoBuf.WireType.String, writer); global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(tmp, writer); Write(((global::Garvevik.Types.Result)(tmp)), writer); global::ProtoBuf.ProtoWriter.EndSubItem(token, writer); } }
        }
        /// <summary>
        /// Reads the EDID bytes and the result, skipping every other field.
        /// </summary>
        private static global::Garvevik.WebServiceModel.GetHdmiEdidResponse Read(global::Garvevik.WebServiceModel.GetHdmiEdidResponse obj, global::ProtoBuf.ProtoReader reader) {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0) switch (field) {
                    case 1:
                        if(obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.WebServiceModel.GetHdmiEdidResponse(), reader); }
                        { byte[] tmp = global::ProtoBuf.ProtoReader.AppendBytes(obj.HdmiEdid, reader);
                            if(tmp != null) obj.HdmiEdid = tmp; }
                        break;
                    case 2:
                        if(obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.WebServiceModel.GetHdmiEdidResponse(), reader); }
                        { global::Garvevik.Types.DeviceResult tmp = obj.Result;
                            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                            // The result is merged through the Result reader, as in the other
                            // responses.
                            tmp = (global::Garvevik.Types.DeviceResult)Read(((global::Garvevik.Types.Result)(tmp)), reader);
                            global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            if((object)tmp != null) obj.Result = tmp; }
                        break;
                    default:
                        if(obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.WebServiceModel.GetHdmiEdidResponse(), reader); }
                        reader.SkipField();
                        break;
                }
            if(obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.WebServiceModel.GetHdmiEdidResponse(), reader); }
            return obj;
        }
        /// <summary>
        /// GetMultiCast has no members on the wire; only the exact-type check is done.
        /// </summary>
        private static void Write(global::Garvevik.WebServiceModel.GetMultiCast obj, global::ProtoBuf.ProtoWriter writer) {
            if(((object)(obj)).GetType() != typeof(global::Garvevik.WebServiceModel.GetMultiCast)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.WebServiceModel.GetMultiCast), ((object)(obj)).GetType());
        }
        /// <summary>
        /// All fields are skipped, and a new instance is made if none was supplied.
        /// </summary>
        private static global::Garvevik.WebServiceModel.GetMultiCast Read(global::Garvevik.WebServiceModel.GetMultiCast obj, global::ProtoBuf.ProtoReader reader) {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0) switch (field) {
                    default:
                        if(obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.WebServiceModel.GetMultiCast(), reader); }
                        reader.SkipField();
                        break;
                }
            if(obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.WebServiceModel.GetMultiCast(), reader); }
            return obj;
        }
        /// <summary>
        /// Multicast response layout: MulticastData in field 1 and the device result in field 2.
        /// </summary>
        private static void Write(global::Garvevik.WebServiceModel.GetMultiCastResponse obj, global::ProtoBuf.ProtoWriter writer) {
            if(((object)(obj)).GetType() != typeof(global::Garvevik.WebServiceModel.GetMultiCastResponse)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.WebServiceModel.GetMultiCastResponse), ((object)(obj)).GetType());
            { global::Garvevik.Types.MulticastData tmp = obj.Data;
                if(tmp != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(((int)(1)), global::ProtoBuf.WireType.String, writer); global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(tmp, writer); Write(tmp, writer); global::ProtoBuf.ProtoWriter.EndSubItem(token, writer); } }
            { global::Garvevik.Types.DeviceResult tmp = obj.Result;
                if(tmp != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(((int)(2)), global::ProtoBuf.WireType.String, writer); global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(tmp, writer); Write(((global::Garvevik.Types.Result)(tmp)), writer); global::ProtoBuf.ProtoWriter.EndSubItem(token, writer); } }
        }
        /// <summary>
        /// Reads the multicast response by merging field 1 into Data and field 2 into Result, and
        /// skipping everything else.
        /// </summary>
        private static global::Garvevik.WebServiceModel.GetMultiCastResponse Read(global::Garvevik.WebServiceModel.GetMultiCastResponse obj, global::ProtoBuf.ProtoReader reader) {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0) switch (field) {
                    case 1:
                        if(obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.WebServiceModel.GetMultiCastResponse(), reader); }
                        { global::Garvevik.Types.MulticastData tmp = obj.Data;
                            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                            // The MulticastData reader merges into the existing Data, or builds a
                            // new one when Data is null.
                            tmp = Read(tmp, reader);
                            global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            if((object)tmp != null) obj.Data = tmp; }
                        break;
                    case 2:
                        if(obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.WebServiceModel.GetMultiCastResponse(), reader); }
                        { global::Garvevik.Types.DeviceResult tmp = obj.Result;
                            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                            tmp = (global::Garvevik.Types.DeviceResult)Read(((global::Garvevik.Types.Result)(tmp)), reader);
                            global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            if((object)tmp != null) obj.Result = tmp; }
                        break;
                    default:
                        if(obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.WebServiceModel.GetMultiCastResponse(), reader); }
                        reader.SkipField();
                        break;
                }
            if(obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.WebServiceModel.GetMultiCastResponse(), reader); }
            return obj;
        }
        /// <summary>
        /// Writes the network request, whose only member is a dictionary of interface
        /// configurations keyed by string.
        /// </summary>
        private static void Write(global::Garvevik.WebServiceModel.GetNetworkRequest obj, global::ProtoBuf.ProtoWriter writer) {
            if(((object)(obj)).GetType() != typeof(global::Garvevik.WebServiceModel.GetNetworkRequest)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.WebServiceModel.GetNetworkRequest), ((object)(obj)).GetType());
            { global::System.Collections.Generic.Dictionary<string,global::Garvevik.Types.NetworkConfigData> tmp = obj.Interfaces;
                // Each dictionary entry is written as its own field-1 sub-item, in the
                // dictionary's enumeration order. Three entries give three field-1 blocks, and a
                // null or empty dictionary writes nothing. StartSubItem gets null because the
                // entry is a KeyValuePair value and there is no object reference to pass.
                if(tmp != null) foreach(global::System.Collections.Generic.KeyValuePair<string,global::Garvevik.Types.NetworkConfigData> item in tmp) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(((int)(1)), global::ProtoBuf.WireType.String, writer); global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer); Write(item, writer); global::ProtoBuf.ProtoWriter.EndSubItem(token, writer); } }
        }
        /// <summary>
        /// Reads dictionary entries from field 1 and skips any other field.
        /// </summary>
        private static global::Garvevik.WebServiceModel.GetNetworkRequest Read(global::Garvevik.WebServiceModel.GetNetworkRequest obj, global::ProtoBuf.ProtoReader reader) {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0) switch (field) {
                    case 1:
                        if(obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.WebServiceModel.GetNetworkRequest(), reader); }
                        { global::System.Collections.Generic.Dictionary<string,global::Garvevik.Types.NetworkConfigData> tmp = obj.Interfaces;
                            // oldVal keeps the dictionary that was there before, so that
                            // Interfaces is set only when a new dictionary had to be created.
                            global::System.Collections.Generic.Dictionary<string,global::Garvevik.Types.NetworkConfigData> oldVal = tmp;
                            // When Interfaces is null a new dictionary is created; otherwise
                            // entries are added to the existing one in place.
                            if(tmp == null) { tmp = new global::System.Collections.Generic.Dictionary<string,global::Garvevik.Types.NetworkConfigData>(); }
                            // The do/while reads the entry whose header has already been consumed,
                            // then keeps going while the next header is also field 1.
                            // TryReadFieldHeader leaves any other header for the outer loop, so
                            // runs of entries are read in one pass.
                            int num = reader.FieldNumber; do { global::System.Collections.Generic.Dictionary<string,global::Garvevik.Types.NetworkConfigData> dictionary = tmp;
                                // Each entry starts as the default pair and is replaced by
                                // whatever the KeyValuePair reader returns for this sub-item.
                                global::System.Collections.Generic.KeyValuePair<string,global::Garvevik.Types.NetworkConfigData> item = default(global::System.Collections.Generic.KeyValuePair<string,global::Garvevik.Types.NetworkConfigData>);
                                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                                item = Read(item, reader);
                                // After the entry's block is closed, the entry is added through
                                // ICollection Add. On a Dictionary this acts like Add with key and
                                // value, so a key that is already present, including one in a
                                // dictionary that was passed in, throws ArgumentException.
                                global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                                ((global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<string,global::Garvevik.Types.NetworkConfigData>>)dictionary).Add(item);
                            } while (reader.TryReadFieldHeader(num));
                            // If Interfaces was null, tmp is a new dictionary, the references
                            // differ, and oldVal becomes tmp and is assigned. If Interfaces
                            // already existed, tmp is that same instance, oldVal becomes null and
                            // the setter is not called.
                            oldVal = ((object)(oldVal)) == ((object)(tmp)) ? null : tmp;
                            if((object)oldVal != null) obj.Interfaces = oldVal; }
                        break;
                    default:
                        // Fields other than 1 are skipped after making sure the request exists.
                        if(obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.WebServiceModel.GetNetworkRequest(), reader); }
                        reader.SkipField();
                        break;
                }
            if(obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.WebServiceModel.GetNetworkRequest(), reader); }
            return obj;
        }
        /// <summary>
        /// GetSettingsRequest carries no fields; writing checks the exact type and emits nothing.
        /// </summary>
        private static void Write(global::Garvevik.WebServiceModel.GetSettingsRequest obj, global::ProtoBuf.ProtoWriter writer) {
            if(((object)(obj)).GetType() != typeof(global::Garvevik.WebServiceModel.GetSettingsRequest)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.WebServiceModel.GetSettingsRequest), ((object)(obj)).GetType());
        }
        /// <summary>
        /// Every field is skipped, and the method returns the given request or a new empty one.
        /// </summary>
        private static global::Garvevik.WebServiceModel.GetSettingsRequest Read(global::Garvevik.WebServiceModel.GetSettingsRequest obj, global::ProtoBuf.ProtoReader reader) {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0) switch (field) {
                    default:
                        if(obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.WebServiceModel.GetSettingsRequest(), reader); }
                        reader.SkipField();
                        break;
                }
            if(obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.WebServiceModel.GetSettingsRequest(), reader); }
            return obj;
        }
        /// <summary>
        /// Writes the user-role request, whose only member is a username string in field 1.
        /// </summary>
        private static void Write(global::Garvevik.WebServiceModel.GetUserRoleRequest obj, global::ProtoBuf.ProtoWriter writer) {
            if(((object)(obj)).GetType() != typeof(global::Garvevik.WebServiceModel.GetUserRoleRequest)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.WebServiceModel.GetUserRoleRequest), ((object)(obj)).GetType());
            { string tmp = obj.Username;
                // A null username writes nothing. An empty string is still written, as a
                // zero-length field.
                if(tmp != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(((int)(1)), global::ProtoBuf.WireType.String, writer); global::ProtoBuf.ProtoWriter.WriteString(tmp, writer); } }
        }
        /// <summary>
        /// Reads the username from field 1 and skips every other field.
        /// </summary>
        private static global::Garvevik.WebServiceModel.GetUserRoleRequest Read(global::Garvevik.WebServiceModel.GetUserRoleRequest obj, global::ProtoBuf.ProtoReader reader) {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0) switch (field) {
                    case 1:
                        if(obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.WebServiceModel.GetUserRoleRequest(), reader); }
                        { string tmp = reader.ReadString();
                            // Username is assigned only when a non-null string comes back.
                            if(tmp != null) obj.Username = tmp; }
                        break;
                    default:
                        if(obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.WebServiceModel.GetUserRoleRequest(), reader); }
                        reader.SkipField();
                        break;
                }
            // With no fields in the input, a request with no username read from the input is
            // returned instead of null.
            if(obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.WebServiceModel.GetUserRoleRequest(), reader); }
            return obj;
        }
        /// <summary>
        /// Writes the user-role response, whose only member is the Role enum in field 1.
        /// </summary>
        private static void Write(global::Garvevik.WebServiceModel.GetUserRoleRequestResponse obj, global::ProtoBuf.ProtoWriter writer) {
            if(((object)(obj)).GetType() != typeof(global::Garvevik.WebServiceModel.GetUserRoleRequestResponse)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.WebServiceModel.GetUserRoleRequestResponse), ((object)(obj)).GetType());
            { global::Garvevik.Types.UserRole tmp = obj.Role;
                // A role whose numeric value is zero is not written at all, so it is absent on the
                // wire. Any other value is written as a varint under field 1.
                if(tmp != 0) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer); switch((global::Garvevik.Types.UserRole)(tmp)) {
                        // Each known member is written as its own integer value, so the wire
                        // carries the enum's numbers and not its names.
                        case global::Garvevik.Types.UserRole.Administrator: global::ProtoBuf.ProtoWriter.WriteInt32((int)Garvevik.Types.UserRole.Administrator, writer); break;
                        case global::Garvevik.Types.UserRole.Operator: global::ProtoBuf.ProtoWriter.WriteInt32((int)Garvevik.Types.UserRole.Operator, writer); break;
                        case global::Garvevik.Types.UserRole.User: global::ProtoBuf.ProtoWriter.WriteInt32((int)Garvevik.Types.UserRole.User, writer); break;
                        case global::Garvevik.Types.UserRole.NotLogged: global::ProtoBuf.ProtoWriter.WriteInt32((int)Garvevik.Types.UserRole.NotLogged, writer); break;
                        // A non-zero value that is none of the four listed members goes to
                        // ThrowEnumException, so an arbitrary integer cast to UserRole cannot be
                        // serialized.
                        default: global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, tmp); break;
                    } } }
        }
    }
#pragma warning restore 1591             // no XML doc
#pragma warning restore 0612             // obsolete member
#pragma warning restore 1573             // no param doc
#pragma warning restore 0169             // unused private member
