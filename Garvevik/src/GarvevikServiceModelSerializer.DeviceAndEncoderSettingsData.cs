/*
 * Reads protobuf-net wire data into device settings objects and writes encoder settings back out.
 * The device settings Read loops over field headers and dispatches on each field number. Fields 1
 * and 2 carry decoder or encoder data and can replace the object being built with that subtype.
 * The other fields fill members of whichever instance is current. Nested messages are each
 * bracketed by StartSubItem and EndSubItem around a call to the Read or Write overload for the
 * member's type. The encoder Write emits fields 1 through 10 in order, and the encoder Read
 * accepts them in any order, merging into the instance it was given.
 */
using System;

public sealed partial class GarvevikServiceModelSerializer : global::ProtoBuf.Meta.TypeModel {
    /// <summary>
    /// Builds or updates a DeviceSettingsData from the reader's current message and returns it. The
    /// caller passes null or an existing instance to merge into. The result can be a different
    /// object when fields 1 or 2 switch it to the decoder or encoder subtype, so callers must use
    /// the returned reference rather than the one they passed in.
    /// </summary>
    private static Garvevik.Types.DeviceSettingsData Read(Garvevik.Types.DeviceSettingsData value, global::ProtoBuf.ProtoReader reader) {
        // field holds the latest header's field number. token holds the open nested message
        // between StartSubItem and EndSubItem. The remaining locals are shared by the branches
        // below.
        int field;
        global::ProtoBuf.SubItemToken token;
        Garvevik.Types.DecoderSettingsData decoder;
        Garvevik.Types.EncoderSettingsData encoder;
        Garvevik.Types.AudioOutData audioOut;
        Garvevik.Types.VideoOutData videoOut;
        System.Collections.Generic.Dictionary<string, Garvevik.Types.NetworkConfigData> networkData;
        Garvevik.Types.NetworkTimeProtocolData timeServer;
        // Remembers the field number of the map entries so the inner loop in field 7 can gather a
        // run of entries that share it.
        int mapField;
        int zoneValue;
        Garvevik.Types.DeviceTimeZone timeZone;
        Garvevik.Types.RS232Data rs232;
        string friendlyName;
        // ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends the
        // loop; each branch below consumes one field's payload and then continues.
        while ((field = reader.ReadFieldHeader()) > 0) {
            if (field == 1) {
                // A non-null value that is not already a DecoderSettingsData, whether the base
                // type or an EncoderSettingsData, is replaced by a new decoder instance. Merge
                // carries the current value's data over into it, so members read earlier are kept.
                // When value is null, nothing is created here and null passes through the cast to
                // the nested Read.
                if ((value != null) && !(value is Garvevik.Types.DecoderSettingsData)) {
                    Garvevik.Types.DecoderSettingsData created = new Garvevik.Types.DecoderSettingsData();
                    // Registers the new instance with the reader before any of its content is read
                    // into it.
                    global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = ((Garvevik.Types.DeviceSettingsData)(global::ProtoBuf.ProtoReader.Merge(reader, value, created)));
                }
                // This cast cannot fail: value is now null or already a DecoderSettingsData.
                decoder = ((Garvevik.Types.DecoderSettingsData)(value));
                // StartSubItem limits reading to the length-delimited nested message, so the
                // nested Read stops at its end. The token must be passed back to EndSubItem so the
                // reader returns to the outer message.
                token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                decoder = Read(decoder, reader);
                global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                // From here on value is the decoder instance, so later base fields such as 3
                // through 10 are stored on the subtype object.
                value = decoder;
                continue;
            }
            if (field == 2) {
                // Same promotion as field 1, but to EncoderSettingsData. An instance that was
                // already a decoder is merged into a new encoder here.
                if ((value != null) && !(value is Garvevik.Types.EncoderSettingsData)) {
                    Garvevik.Types.EncoderSettingsData created = new Garvevik.Types.EncoderSettingsData();
                    global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = ((Garvevik.Types.DeviceSettingsData)(global::ProtoBuf.ProtoReader.Merge(reader, value, created)));
                }
                encoder = ((Garvevik.Types.EncoderSettingsData)(value));
                token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                // Dispatches to the EncoderSettingsData overload below, which creates an instance
                // if it receives null.
                encoder = Read(encoder, reader);
                global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                value = encoder;
                continue;
            }
            // Every plain field first makes sure a base instance exists, so a message holding
            // only, say, field 3 still yields a DeviceSettingsData.
            if (field == 3) {
                if (value == null) {
                    value = new Garvevik.Types.DeviceSettingsData();
                    global::ProtoBuf.ProtoReader.NoteObject(value, reader);
                }
                friendlyName = reader.ReadString();
                // The null check keeps any FriendlyName already on a merged instance when
                // ReadString yields null.
                if (friendlyName != null) {
                    value.FriendlyName = friendlyName;
                }
                continue;
            }
            if (field == 4) {
                if (value == null) {
                    value = new Garvevik.Types.DeviceSettingsData();
                    global::ProtoBuf.ProtoReader.NoteObject(value, reader);
                }
                // The current HdmiAudioOut is passed to the nested Read so incoming data merges
                // into it. The property is assigned only when the result is non-null, leaving an
                // existing value in place otherwise.
                audioOut = value.HdmiAudioOut;
                token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                audioOut = Read(audioOut, reader);
                global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                if (audioOut != null) {
                    value.HdmiAudioOut = audioOut;
                }
                continue;
            }
            if (field == 5) {
                if (value == null) {
                    value = new Garvevik.Types.DeviceSettingsData();
                    global::ProtoBuf.ProtoReader.NoteObject(value, reader);
                }
                // Same merge-then-assign pattern as field 4, using the same audio-out reader, but
                // for AnalogAudioOut.
                audioOut = value.AnalogAudioOut;
                token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                audioOut = Read(audioOut, reader);
                global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                if (audioOut != null) {
                    value.AnalogAudioOut = audioOut;
                }
                continue;
            }
            if (field == 6) {
                if (value == null) {
                    value = new Garvevik.Types.DeviceSettingsData();
                    global::ProtoBuf.ProtoReader.NoteObject(value, reader);
                }
                // Same merge pattern for the HDMI display's video-out data.
                videoOut = value.HdmiDisplay;
                token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                videoOut = Read(videoOut, reader);
                global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                if (videoOut != null) {
                    value.HdmiDisplay = videoOut;
                }
                continue;
            }
            if (field == 7) {
                if (value == null) {
                    value = new Garvevik.Types.DeviceSettingsData();
                    global::ProtoBuf.ProtoReader.NoteObject(value, reader);
                }
                // Entries are added to the existing AllNetworkData dictionary when there is one;
                // otherwise they go into a new dictionary.
                networkData = value.AllNetworkData;
                if (networkData == null) {
                    networkData = new System.Collections.Generic.Dictionary<string, Garvevik.Types.NetworkConfigData>();
                }
                // The do/while loop reads one map entry per pass. TryReadFieldHeader moves on only
                // when the next header has this same field number, so three consecutive field-7
                // entries are all handled in one visit to this branch. Any other header is left
                // for the outer loop.
                mapField = reader.FieldNumber;
                do {
                    // Each entry is a nested message decoded into a KeyValuePair by its own Read
                    // overload, starting from an empty pair.
                    global::System.Collections.Generic.KeyValuePair<string, Garvevik.Types.NetworkConfigData> entry = new global::System.Collections.Generic.KeyValuePair<string, Garvevik.Types.NetworkConfigData>();
                    token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    entry = Read(entry, reader);
                    // Adding through ICollection hands the pair to Dictionary's Add, which throws
                    // on a key already present. A repeated network key in the data therefore fails
                    // the read instead of overwriting.
                    global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    ((global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<string, Garvevik.Types.NetworkConfigData>>)(networkData)).Add(entry);
                }
                while (reader.TryReadFieldHeader(mapField));
                continue;
            }
            if (field == 8) {
                if (value == null) {
                    value = new Garvevik.Types.DeviceSettingsData();
                    global::ProtoBuf.ProtoReader.NoteObject(value, reader);
                }
                // Merges into the current NetworkTimeProtocolServer and keeps it when the nested
                // Read returns null.
                timeServer = value.NetworkTimeProtocolServer;
                token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                timeServer = Read(timeServer, reader);
                global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                if (timeServer != null) {
                    value.NetworkTimeProtocolServer = timeServer;
                }
                continue;
            }
            if (field == 9) {
                if (value == null) {
                    value = new Garvevik.Types.DeviceSettingsData();
                    global::ProtoBuf.ProtoReader.NoteObject(value, reader);
                }
                // The time zone is sent as a plain int32 and converted through this explicit table
                // of wire numbers 0 to 89, not by casting. For example, a wire 63 yields
                // DeviceTimeZone.UTC and a 0 yields PAC. Values outside 0 to 89, such as -1 or 90,
                // reach ThrowEnumException.
                zoneValue = reader.ReadInt32();
                if (zoneValue == 0) {
                    timeZone = Garvevik.Types.DeviceTimeZone.PAC;
                }
                else if (zoneValue == 1) {
                    timeZone = Garvevik.Types.DeviceTimeZone.ADT;
                }
                else if (zoneValue == 2) {
                    timeZone = Garvevik.Types.DeviceTimeZone.AKDT;
                }
                else if (zoneValue == 3) {
                    timeZone = Garvevik.Types.DeviceTimeZone.AKST;
                }
                else if (zoneValue == 4) {
                    timeZone = Garvevik.Types.DeviceTimeZone.AST;
                }
                else if (zoneValue == 5) {
                    timeZone = Garvevik.Types.DeviceTimeZone.BST;
                }
                else if (zoneValue == 6) {
                    timeZone = Garvevik.Types.DeviceTimeZone.ChST;
                }
                else if (zoneValue == 7) {
                    timeZone = Garvevik.Types.DeviceTimeZone.EDT;
                }
                else if (zoneValue == 8) {
                    timeZone = Garvevik.Types.DeviceTimeZone.EST;
                }
                else if (zoneValue == 9) {
                    timeZone = Garvevik.Types.DeviceTimeZone.HST;
                }
                else if (zoneValue == 10) {
                    timeZone = Garvevik.Types.DeviceTimeZone.MDT;
                }
                else if (zoneValue == 11) {
                    timeZone = Garvevik.Types.DeviceTimeZone.MST;
                }
                else if (zoneValue == 12) {
                    timeZone = Garvevik.Types.DeviceTimeZone.NDT;
                }
                else if (zoneValue == 13) {
                    timeZone = Garvevik.Types.DeviceTimeZone.NST;
                }
                else if (zoneValue == 14) {
                    timeZone = Garvevik.Types.DeviceTimeZone.PDT;
                }
                else if (zoneValue == 15) {
                    timeZone = Garvevik.Types.DeviceTimeZone.PST;
                }
                else if (zoneValue == 16) {
                    timeZone = Garvevik.Types.DeviceTimeZone.SAST;
                }
                else if (zoneValue == 17) {
                    timeZone = Garvevik.Types.DeviceTimeZone.WAT;
                }
                else if (zoneValue == 18) {
                    timeZone = Garvevik.Types.DeviceTimeZone.ACST;
                }
                else if (zoneValue == 19) {
                    timeZone = Garvevik.Types.DeviceTimeZone.ACDT;
                }
                else if (zoneValue == 20) {
                    timeZone = Garvevik.Types.DeviceTimeZone.AEST;
                }
                else if (zoneValue == 21) {
                    timeZone = Garvevik.Types.DeviceTimeZone.AEDT;
                }
                else if (zoneValue == 22) {
                    timeZone = Garvevik.Types.DeviceTimeZone.AWST;
                }
                else if (zoneValue == 23) {
                    timeZone = Garvevik.Types.DeviceTimeZone.BDT;
                }
                else if (zoneValue == 24) {
                    timeZone = Garvevik.Types.DeviceTimeZone.CAT;
                }
                else if (zoneValue == 25) {
                    timeZone = Garvevik.Types.DeviceTimeZone.CCT;
                }
                else if (zoneValue == 26) {
                    timeZone = Garvevik.Types.DeviceTimeZone.CDT;
                }
                else if (zoneValue == 27) {
                    timeZone = Garvevik.Types.DeviceTimeZone.CEDT;
                }
                else if (zoneValue == 28) {
                    timeZone = Garvevik.Types.DeviceTimeZone.CET;
                }
                else if (zoneValue == 29) {
                    timeZone = Garvevik.Types.DeviceTimeZone.CIST;
                }
                else if (zoneValue == 30) {
                    timeZone = Garvevik.Types.DeviceTimeZone.CST;
                }
                else if (zoneValue == 31) {
                    timeZone = Garvevik.Types.DeviceTimeZone.CWST;
                }
                else if (zoneValue == 32) {
                    timeZone = Garvevik.Types.DeviceTimeZone.EAST;
                }
                else if (zoneValue == 33) {
                    timeZone = Garvevik.Types.DeviceTimeZone.EEDT;
                }
                else if (zoneValue == 34) {
                    timeZone = Garvevik.Types.DeviceTimeZone.EET;
                }
                else if (zoneValue == 35) {
                    timeZone = Garvevik.Types.DeviceTimeZone.EGST;
                }
                else if (zoneValue == 36) {
                    timeZone = Garvevik.Types.DeviceTimeZone.EGT;
                }
                else if (zoneValue == 37) {
                    timeZone = Garvevik.Types.DeviceTimeZone.FET;
                }
                else if (zoneValue == 38) {
                    timeZone = Garvevik.Types.DeviceTimeZone.HKT;
                }
                else if (zoneValue == 39) {
                    timeZone = Garvevik.Types.DeviceTimeZone.HMT;
                }
                else if (zoneValue == 40) {
                    timeZone = Garvevik.Types.DeviceTimeZone.IRST;
                }
                else if (zoneValue == 41) {
                    timeZone = Garvevik.Types.DeviceTimeZone.IST;
                }
                else if (zoneValue == 42) {
                    timeZone = Garvevik.Types.DeviceTimeZone.JST;
                }
                else if (zoneValue == 43) {
                    timeZone = Garvevik.Types.DeviceTimeZone.KST;
                }
                else if (zoneValue == 44) {
                    timeZone = Garvevik.Types.DeviceTimeZone.MEST;
                }
                else if (zoneValue == 45) {
                    timeZone = Garvevik.Types.DeviceTimeZone.MET;
                }
                else if (zoneValue == 46) {
                    timeZone = Garvevik.Types.DeviceTimeZone.MSD;
                }
                else if (zoneValue == 47) {
                    timeZone = Garvevik.Types.DeviceTimeZone.MSK;
                }
                else if (zoneValue == 48) {
                    timeZone = Garvevik.Types.DeviceTimeZone.MYT;
                }
                else if (zoneValue == 49) {
                    timeZone = Garvevik.Types.DeviceTimeZone.NPT;
                }
                else if (zoneValue == 50) {
                    timeZone = Garvevik.Types.DeviceTimeZone.NZDT;
                }
                else if (zoneValue == 51) {
                    timeZone = Garvevik.Types.DeviceTimeZone.NZST;
                }
                else if (zoneValue == 52) {
                    timeZone = Garvevik.Types.DeviceTimeZone.PKT;
                }
                else if (zoneValue == 53) {
                    timeZone = Garvevik.Types.DeviceTimeZone.QYZT;
                }
                else if (zoneValue == 54) {
                    timeZone = Garvevik.Types.DeviceTimeZone.ROTT;
                }
                else if (zoneValue == 55) {
                    timeZone = Garvevik.Types.DeviceTimeZone.SGT;
                }
                else if (zoneValue == 56) {
                    timeZone = Garvevik.Types.DeviceTimeZone.SYOT;
                }
                else if (zoneValue == 57) {
                    timeZone = Garvevik.Types.DeviceTimeZone.TJT;
                }
                else if (zoneValue == 58) {
                    timeZone = Garvevik.Types.DeviceTimeZone.TLT;
                }
                else if (zoneValue == 59) {
                    timeZone = Garvevik.Types.DeviceTimeZone.TMST;
                }
                else if (zoneValue == 60) {
                    timeZone = Garvevik.Types.DeviceTimeZone.TRT;
                }
                else if (zoneValue == 61) {
                    timeZone = Garvevik.Types.DeviceTimeZone.TVT;
                }
                else if (zoneValue == 62) {
                    timeZone = Garvevik.Types.DeviceTimeZone.ULAT;
                }
                else if (zoneValue == 63) {
                    timeZone = Garvevik.Types.DeviceTimeZone.UTC;
                }
                else if (zoneValue == 64) {
                    timeZone = Garvevik.Types.DeviceTimeZone.UYST;
                }
                else if (zoneValue == 65) {
                    timeZone = Garvevik.Types.DeviceTimeZone.UZT;
                }
                else if (zoneValue == 66) {
                    timeZone = Garvevik.Types.DeviceTimeZone.VET;
                }
                else if (zoneValue == 67) {
                    timeZone = Garvevik.Types.DeviceTimeZone.VLAT;
                }
                else if (zoneValue == 68) {
                    timeZone = Garvevik.Types.DeviceTimeZone.VOLT;
                }
                else if (zoneValue == 69) {
                    timeZone = Garvevik.Types.DeviceTimeZone.VUT;
                }
                else if (zoneValue == 70) {
                    timeZone = Garvevik.Types.DeviceTimeZone.WAST;
                }
                else if (zoneValue == 71) {
                    timeZone = Garvevik.Types.DeviceTimeZone.WEDT;
                }
                else if (zoneValue == 72) {
                    timeZone = Garvevik.Types.DeviceTimeZone.WEST;
                }
                else if (zoneValue == 73) {
                    timeZone = Garvevik.Types.DeviceTimeZone.WET;
                }
                else if (zoneValue == 74) {
                    timeZone = Garvevik.Types.DeviceTimeZone.WFT;
                }
                else if (zoneValue == 75) {
                    timeZone = Garvevik.Types.DeviceTimeZone.WGST;
                }
                else if (zoneValue == 76) {
                    timeZone = Garvevik.Types.DeviceTimeZone.WGT;
                }
                else if (zoneValue == 77) {
                    timeZone = Garvevik.Types.DeviceTimeZone.WIB;
                }
                else if (zoneValue == 78) {
                    timeZone = Garvevik.Types.DeviceTimeZone.WIT;
                }
                else if (zoneValue == 79) {
                    timeZone = Garvevik.Types.DeviceTimeZone.WIT2;
                }
                else if (zoneValue == 80) {
                    timeZone = Garvevik.Types.DeviceTimeZone.WITA;
                }
                else if (zoneValue == 81) {
                    timeZone = Garvevik.Types.DeviceTimeZone.WST;
                }
                else if (zoneValue == 82) {
                    timeZone = Garvevik.Types.DeviceTimeZone.YEKT;
                }
                else if (zoneValue == 83) {
                    timeZone = Garvevik.Types.DeviceTimeZone.YERST;
                }
                else if (zoneValue == 84) {
                    timeZone = Garvevik.Types.DeviceTimeZone.YERT;
                }
                else if (zoneValue == 85) {
                    timeZone = Garvevik.Types.DeviceTimeZone.IST2;
                }
                else if (zoneValue == 86) {
                    timeZone = Garvevik.Types.DeviceTimeZone.IDT;
                }
                else if (zoneValue == 87) {
                    timeZone = Garvevik.Types.DeviceTimeZone.KST2;
                }
                else if (zoneValue == 88) {
                    timeZone = Garvevik.Types.DeviceTimeZone.KDT;
                }
                else if (zoneValue == 89) {
                    timeZone = Garvevik.Types.DeviceTimeZone.ART;
                }
                else {
                    // The assignment after the throwing call exists because C# definite assignment
                    // needs timeZone set on this path as well.
                    reader.ThrowEnumException(typeof(Garvevik.Types.DeviceTimeZone), zoneValue);
                    timeZone = 0;
                }
                // Unlike the nested members, the enum always overwrites TimeZone, because a value
                // type has no null case to skip.
                value.TimeZone = timeZone;
                continue;
            }
            if (field == 10) {
                if (value == null) {
                    value = new Garvevik.Types.DeviceSettingsData();
                    global::ProtoBuf.ProtoReader.NoteObject(value, reader);
                }
                // Merges into the current RS232Settings using the RS232Data reader, which the
                // encoder's field 10 also uses.
                rs232 = value.RS232Settings;
                token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                rs232 = Read(rs232, reader);
                global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                if (rs232 != null) {
                    value.RS232Settings = rs232;
                }
                continue;
            }
            // An unknown field number still forces a base instance to exist. SkipField then
            // discards its payload so the loop can carry on with the next header.
            if (value == null) {
                value = new Garvevik.Types.DeviceSettingsData();
                global::ProtoBuf.ProtoReader.NoteObject(value, reader);
            }
            reader.SkipField();
        }
        // An empty message, or one containing no fields at all, still returns a fresh
        // DeviceSettingsData, so the method never returns null.
        if (value == null) {
            value = new Garvevik.Types.DeviceSettingsData();
            global::ProtoBuf.ProtoReader.NoteObject(value, reader);
        }
        return value;
    }
    
    /// <summary>
    /// Serialises an EncoderSettingsData as fields 1 to 10 in ascending order. Each null reference
    /// member is left out entirely. Nested members are written as length-delimited sub-messages
    /// through their own Write overloads.
    /// </summary>
    private static void Write(Garvevik.Types.EncoderSettingsData value, global::ProtoBuf.ProtoWriter writer) {
        // Only the exact EncoderSettingsData type is accepted. An instance of any derived type is
        // rejected by ThrowUnexpectedSubtype rather than written with missing fields.
        if ((value.GetType() != typeof(Garvevik.Types.EncoderSettingsData))) {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Garvevik.Types.EncoderSettingsData), value.GetType());
        }
        Garvevik.Types.CaptureData captureData = value.CaptureData;
        global::ProtoBuf.SubItemToken token;
        if ((captureData != null)) {
            // Each nested member gets a String (length-delimited) header. StartSubItem and
            // EndSubItem then bracket the nested Write so its length prefix can be filled in, and
            // the token must be handed back to EndSubItem.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
            token = global::ProtoBuf.ProtoWriter.StartSubItem(((object)(captureData)), writer);
            Write(((Garvevik.Types.CaptureData)(captureData)), writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        // The EDID bytes are written as raw length-delimited field 2. A null array omits the
        // field, while an empty array still writes it with length zero.
        byte[] edid = value.HdmiInEdid;
        if ((edid != null)) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteBytes(edid, writer);
        }
        string bitmapPath = value.DefaultBitmapPath;
        // A null path omits field 3, whereas an empty string is still written.
        if ((bitmapPath != null)) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(bitmapPath, writer);
        }
        Garvevik.Types.EncoderVideoOutData videoOut = value.EncoderVideoOut;
        if ((videoOut != null)) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
            token = global::ProtoBuf.ProtoWriter.StartSubItem(((object)(videoOut)), writer);
            Write(((Garvevik.Types.EncoderVideoOutData)(videoOut)), writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        Garvevik.Types.MulticastData multicast = value.Multicast;
        if ((multicast != null)) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, writer);
            token = global::ProtoBuf.ProtoWriter.StartSubItem(((object)(multicast)), writer);
            Write(((Garvevik.Types.MulticastData)(multicast)), writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        Garvevik.Types.EncodingData encoding = value.EncodingData;
        if ((encoding != null)) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, writer);
            token = global::ProtoBuf.ProtoWriter.StartSubItem(((object)(encoding)), writer);
            Write(((Garvevik.Types.EncodingData)(encoding)), writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        Garvevik.Types.RtspData rtsp = value.RTSP;
        if ((rtsp != null)) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, writer);
            token = global::ProtoBuf.ProtoWriter.StartSubItem(((object)(rtsp)), writer);
            Write(((Garvevik.Types.RtspData)(rtsp)), writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        // The field is skipped when Action equals the enum's zero value. Otherwise each known
        // member is written as an explicit varint code: Start is 0, Stop is 1 and PlayStaticImage
        // is 2. For example, Stop produces header 8 with wire type Variant followed by the value
        // 1. Any other value reaches ThrowEnumException after the header has been written.
        Garvevik.Types.StreamAction action = value.Action;
        if ((action != 0)) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, writer);
            if (action == Garvevik.Types.StreamAction.Start) {
                global::ProtoBuf.ProtoWriter.WriteInt32(((int)(0)), writer);
            }
            else if (action == Garvevik.Types.StreamAction.Stop) {
                global::ProtoBuf.ProtoWriter.WriteInt32(((int)(1)), writer);
            }
            else if (action == Garvevik.Types.StreamAction.PlayStaticImage) {
                global::ProtoBuf.ProtoWriter.WriteInt32(((int)(2)), writer);
            }
            else {
                global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, action);
            }
        }
        Garvevik.Types.RecordingData recording = value.Recording;
        if ((recording != null)) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.String, writer);
            token = global::ProtoBuf.ProtoWriter.StartSubItem(((object)(recording)), writer);
            Write(((Garvevik.Types.RecordingData)(recording)), writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        // RS232 is written last as field 10, which the Read below and DeviceSettingsData field 10
        // both decode with the same RS232Data reader.
        Garvevik.Types.RS232Data rs232 = value.RS232;
        if ((rs232 != null)) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.String, writer);
            token = global::ProtoBuf.ProtoWriter.StartSubItem(((object)(rs232)), writer);
            Write(((Garvevik.Types.RS232Data)(rs232)), writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
    }
    
    /// <summary>
    /// Decodes an EncoderSettingsData, merging into value when one is passed, and mirrors the Write
    /// above field by field. It is reached from DeviceSettingsData field 2 with a possibly null or
    /// freshly merged instance. Fields may arrive in any order, and a repeated field overwrites or
    /// merges into what an earlier occurrence set.
    /// </summary>
    private static Garvevik.Types.EncoderSettingsData Read(Garvevik.Types.EncoderSettingsData value, global::ProtoBuf.ProtoReader reader) {
        int field;
        global::ProtoBuf.SubItemToken token;
        Garvevik.Types.CaptureData captureData;
        Garvevik.Types.EncoderVideoOutData videoOut;
        Garvevik.Types.MulticastData multicast;
        Garvevik.Types.EncodingData encoding;
        Garvevik.Types.RtspData rtsp;
        Garvevik.Types.StreamAction action;
        Garvevik.Types.RecordingData recording;
        Garvevik.Types.RS232Data rs232;
        // Same loop shape as the device settings Read: read a header, dispatch on its number, and
        // stop at 0.
        while ((field = reader.ReadFieldHeader()) > 0) {
            if (field == 1) {
                // Each branch lazily creates and registers the instance, so the object exists
                // before its first member is assigned.
                if (value == null) {
                    value = new Garvevik.Types.EncoderSettingsData();
                    global::ProtoBuf.ProtoReader.NoteObject(value, reader);
                }
                // Merges into the current CaptureData and keeps it when the nested Read returns
                // null.
                captureData = value.CaptureData;
                token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                captureData = Read(captureData, reader);
                global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                if (captureData != null) {
                    value.CaptureData = captureData;
                }
                continue;
            }
            if (field == 2) {
                if (value == null) {
                    value = new Garvevik.Types.EncoderSettingsData();
                    global::ProtoBuf.ProtoReader.NoteObject(value, reader);
                }
                // AppendBytes is given the current HdmiInEdid and appends the incoming bytes to
                // it. A second field 2 therefore extends the array rather than replacing it.
                byte[] edid = global::ProtoBuf.ProtoReader.AppendBytes(value.HdmiInEdid, reader);
                if (edid != null) {
                    value.HdmiInEdid = edid;
                }
                continue;
            }
            if (field == 3) {
                if (value == null) {
                    value = new Garvevik.Types.EncoderSettingsData();
                    global::ProtoBuf.ProtoReader.NoteObject(value, reader);
                }
                // A null string leaves any existing DefaultBitmapPath as it is.
                string bitmapPath = reader.ReadString();
                if (bitmapPath != null) {
                    value.DefaultBitmapPath = bitmapPath;
                }
                continue;
            }
            if (field == 4) {
                if (value == null) {
                    value = new Garvevik.Types.EncoderSettingsData();
                    global::ProtoBuf.ProtoReader.NoteObject(value, reader);
                }
                // Merge-then-assign again, and the same pattern is used for fields 5, 6, 7, 9 and
                // 10 below.
                videoOut = value.EncoderVideoOut;
                token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                videoOut = Read(videoOut, reader);
                global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                if (videoOut != null) {
                    value.EncoderVideoOut = videoOut;
                }
                continue;
            }
            if (field == 5) {
                if (value == null) {
                    value = new Garvevik.Types.EncoderSettingsData();
                    global::ProtoBuf.ProtoReader.NoteObject(value, reader);
                }
                multicast = value.Multicast;
                token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                multicast = Read(multicast, reader);
                global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                if (multicast != null) {
                    value.Multicast = multicast;
                }
                continue;
            }
            if (field == 6) {
                if (value == null) {
                    value = new Garvevik.Types.EncoderSettingsData();
                    global::ProtoBuf.ProtoReader.NoteObject(value, reader);
                }
                encoding = value.EncodingData;
                token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                encoding = Read(encoding, reader);
                global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                if (encoding != null) {
                    value.EncodingData = encoding;
                }
                continue;
            }
            if (field == 7) {
                if (value == null) {
                    value = new Garvevik.Types.EncoderSettingsData();
                    global::ProtoBuf.ProtoReader.NoteObject(value, reader);
                }
                rtsp = value.RTSP;
                token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                rtsp = Read(rtsp, reader);
                global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                if (rtsp != null) {
                    value.RTSP = rtsp;
                }
                continue;
            }
            if (field == 8) {
                if (value == null) {
                    value = new Garvevik.Types.EncoderSettingsData();
                    global::ProtoBuf.ProtoReader.NoteObject(value, reader);
                }
                // The wire int maps back through the same codes the Write uses: 0 to Start, 1 to
                // Stop and 2 to PlayStaticImage. For example, a wire 2 sets PlayStaticImage, and a
                // 3 or a negative value goes to ThrowEnumException.
                int actionValue = reader.ReadInt32();
                if (actionValue == 0) {
                    action = Garvevik.Types.StreamAction.Start;
                }
                else if (actionValue == 1) {
                    action = Garvevik.Types.StreamAction.Stop;
                }
                else if (actionValue == 2) {
                    action = Garvevik.Types.StreamAction.PlayStaticImage;
                }
                else {
                    reader.ThrowEnumException(typeof(Garvevik.Types.StreamAction), actionValue);
                    // This assignment only meets C# definite assignment on the throwing path.
                    action = 0;
                }
                // Action is always overwritten by the latest field 8 seen.
                value.Action = action;
                continue;
            }
            if (field == 9) {
                if (value == null) {
                    value = new Garvevik.Types.EncoderSettingsData();
                    global::ProtoBuf.ProtoReader.NoteObject(value, reader);
                }
                recording = value.Recording;
                token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                recording = Read(recording, reader);
                global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                if (recording != null) {
                    value.Recording = recording;
                }
                continue;
            }
            if (field == 10) {
                if (value == null) {
                    value = new Garvevik.Types.EncoderSettingsData();
                    global::ProtoBuf.ProtoReader.NoteObject(value, reader);
                }
                rs232 = value.RS232;
                token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                // Uses the same RS232Data reader as DeviceSettingsData field 10.
                rs232 = Read(rs232, reader);
                global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                if (rs232 != null) {
                    value.RS232 = rs232;
                }
                continue;
            }
            // An unrecognised field number is skipped after the instance is ensured, so the rest
            // of the message can still be read.
            if (value == null) {
                value = new Garvevik.Types.EncoderSettingsData();
                global::ProtoBuf.ProtoReader.NoteObject(value, reader);
            }
            reader.SkipField();
        }
        // With no fields present the method still returns a new registered instance, so callers
        // such as the field-2 branch above never receive null back.
        if (value == null) {
            value = new Garvevik.Types.EncoderSettingsData();
            global::ProtoBuf.ProtoReader.NoteObject(value, reader);
        }
        return value;
    }
}
