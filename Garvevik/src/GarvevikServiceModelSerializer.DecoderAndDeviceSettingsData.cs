/*
 * Converts decoder and device settings objects to and from the protobuf wire format, using
 * protobuf-net's low-level ProtoWriter and ProtoReader. The DeviceSettingsData writer first emits
 * any DecoderSettingsData or EncoderSettingsData part as a nested message in field 1 or 2. It then
 * writes the shared device fields 3 to 10 at its own level. Decoder settings carry two maps keyed
 * by DecodeStreamId, written as one repeated record per pair, plus a nested video-out message and
 * two failsafe values. The decoder reader accepts fields in any order, creates the object on the
 * first field or at the end, and adds map entries to whatever dictionary the object already holds.
 * Each nested value is handled by another Write or Read overload of this class, chosen by the
 * argument's static type.
 */
using System;
using System.Collections.Generic;
using Garvevik.Types;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class GarvevikServiceModelSerializer : TypeModel
{
    /// <summary>
    /// Emits the DecoderSettingsData fields in order 1 to 5, leaving out null maps and objects, a
    /// false EnableFailsafe and a zero FailsafeDelay, so an object holding only those defaults
    /// produces no bytes. The caller owns the surrounding sub-item. When the DeviceSettingsData
    /// writer calls this, these fields sit inside its field 1, so their numbers do not clash with
    /// the outer message's fields 3 to 10.
    /// </summary>
    private static void Write(Garvevik.Types.DecoderSettingsData writeObject, ProtoBuf.ProtoWriter writeProto)
    {
        // Only the exact DecoderSettingsData type is accepted: any other runtime type makes
        // ThrowUnexpectedSubtype throw before anything is written. Calling GetType on a null
        // argument throws NullReferenceException, so callers must pass a non-null object.
        if (writeObject.GetType() != typeof(Garvevik.Types.DecoderSettingsData)) TypeModel.ThrowUnexpectedSubtype(typeof(Garvevik.Types.DecoderSettingsData), writeObject.GetType());
        {
            // A null map and an empty map both write nothing, so a reader cannot tell them apart
            // and leaves StreamDataByStreamId as the newly constructed or passed-in object has it.
            System.Collections.Generic.Dictionary<Garvevik.Types.DecodeStreamId, Garvevik.Types.DecodeStreamData> dictionary = writeObject.StreamDataByStreamId;
            if (dictionary != null)
            {
                foreach (System.Collections.Generic.KeyValuePair<Garvevik.Types.DecodeStreamId, Garvevik.Types.DecodeStreamData> keyValue in dictionary)
                {
                    // Each pair becomes its own field-1 record with the length-delimited wire
                    // type, so a map of three entries yields three field-1 records in the
                    // dictionary's enumeration order. The key/value pair overload writes the key
                    // and value inside the sub-item.
                    ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writeProto);
                    // The token must go back to EndSubItem after the pair is written so the writer
                    // can close the length-prefixed block. Here null is passed where the nested
                    // object writes below pass the object itself.
                    SubItemToken token = ProtoWriter.StartSubItem(null, writeProto);
                    Write(keyValue, writeProto);
                    ProtoWriter.EndSubItem(token, writeProto);
                }
            }
        }
        {
            Garvevik.Types.DecoderVideoOutData propDecoderVideoOut = writeObject.DecoderVideoOut;
            if (propDecoderVideoOut != null)
            {
                // Field 2 is written only when DecoderVideoOut is non-null; its own fields go
                // inside a length-delimited sub-item produced by the DecoderVideoOutData overload.
                ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writeProto);
                SubItemToken token = ProtoWriter.StartSubItem(propDecoderVideoOut, writeProto);
                Write(propDecoderVideoOut, writeProto);
                ProtoWriter.EndSubItem(token, writeProto);
            }
        }
        {
            // Uses the same pattern as field 1 for the per-stream StreamAction map: one field-3
            // record per pair, and nothing for a null or empty dictionary.
            System.Collections.Generic.Dictionary<Garvevik.Types.DecodeStreamId, Garvevik.Types.StreamAction> dictionary = writeObject.ActionByStreamId;
            if (dictionary != null)
            {
                foreach (System.Collections.Generic.KeyValuePair<Garvevik.Types.DecodeStreamId, Garvevik.Types.StreamAction> keyValue in dictionary)
                {
                    ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writeProto);
                    SubItemToken token = ProtoWriter.StartSubItem(null, writeProto);
                    Write(keyValue, writeProto);
                    ProtoWriter.EndSubItem(token, writeProto);
                }
            }
        }
        {
            bool propEnableFailsafe = writeObject.EnableFailsafe;
            // Only true is written. False is omitted, so when reading, an absent field 4 leaves
            // EnableFailsafe as the target object already holds it.
            if (propEnableFailsafe)
            {
                ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writeProto);
                ProtoWriter.WriteBoolean(propEnableFailsafe, writeProto);
            }
        }
        {
            int propFailsafeDelay = writeObject.FailsafeDelay;
            // Any nonzero value is written as a varint, for example a delay of 30 gives field 5
            // with value 30, while 0 is skipped. A negative value takes ten bytes, as protobuf
            // int32 encoding requires.
            if (propFailsafeDelay != default(global::System.Int32))
            {
                ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writeProto);
                ProtoWriter.WriteInt32(propFailsafeDelay, writeProto);
            }
        }
    }

    /// <summary>
    /// Reads DecoderSettingsData fields until no further header remains, filling the given instance
    /// or creating one when it is null, and returns that instance. An existing object is updated
    /// rather than replaced. Values already present survive unless the stream carries the same
    /// field, and map entries are appended to the dictionaries already there.
    /// </summary>
    private static Garvevik.Types.DecoderSettingsData Read(Garvevik.Types.DecoderSettingsData instance, ProtoBuf.ProtoReader readProto)
    {
        int num;
        // ReadFieldHeader returns zero at the end of the current sub-item or stream, which ends
        // the loop. Each case ends with continue, so the next header is read.
        while ((num = readProto.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    {
                        // The object is created lazily on the first field, whatever its number.
                        // NoteObject registers it with the reader right after construction, before
                        // any nested value is read.
                        if (instance == null) { instance = new Garvevik.Types.DecoderSettingsData(); ProtoReader.NoteObject(instance, readProto); }
                        var dictionary = instance.StreamDataByStreamId;
                        // An existing dictionary is reused, so reading into a populated instance
                        // merges entries; a new one is created only when the property is null.
                        if (dictionary == null) { dictionary = new global::System.Collections.Generic.Dictionary<Garvevik.Types.DecodeStreamId, Garvevik.Types.DecodeStreamData>(); instance.StreamDataByStreamId = dictionary; }
                        // FieldNumber is remembered so the inner loop can keep consuming records
                        // that carry this same number.
                        int listKeyField = readProto.FieldNumber;
                        do
                        {
                            // A fresh default pair is handed to the pair reader. Since
                            // KeyValuePair is a struct, the key and value are taken from the pair
                            // it returns, not from this local.
                            var __pendingValue = new global::System.Collections.Generic.KeyValuePair<Garvevik.Types.DecodeStreamId, Garvevik.Types.DecodeStreamData>();
                            SubItemToken tokenKeyValue = ProtoReader.StartSubItem(readProto);
                            var keyValuePair = Read(__pendingValue, readProto);
                            ProtoReader.EndSubItem(tokenKeyValue, readProto);
                            // Dictionary.Add throws ArgumentException when the key is already
                            // present. This happens whether the earlier entry came from an earlier
                            // record in the stream or was in the instance before reading.
                            dictionary.Add(keyValuePair.Key, keyValuePair.Value);
                        } while (readProto.TryReadFieldHeader(listKeyField));
                        continue;
                    }
                case 2:
                    {
                        if (instance == null) { instance = new Garvevik.Types.DecoderSettingsData(); ProtoReader.NoteObject(instance, readProto); }
                        // The current DecoderVideoOut, possibly null, is passed in so the nested
                        // reader can fill the existing object in place instead of always building
                        // a new one.
                        var __pendingPropValue = instance.DecoderVideoOut;
                        SubItemToken token = ProtoReader.StartSubItem(readProto);
                        var __propValue = Read(__pendingPropValue, readProto);
                        ProtoReader.EndSubItem(token, readProto);
                        var __instPropValue = __propValue;
                        // The property is replaced only by a non-null result, so a null return
                        // leaves the previous value untouched.
                        switch ((__instPropValue != null))
                        {
                            case true: instance.DecoderVideoOut = __instPropValue; break;
                        }
                        continue;
                    }
                case 3:
                    {
                        if (instance == null) { instance = new Garvevik.Types.DecoderSettingsData(); ProtoReader.NoteObject(instance, readProto); }
                        // Mirrors field 1 for the StreamAction map, with the same merging into an
                        // existing dictionary and the same exception on a duplicate key.
                        var dictionary2 = instance.ActionByStreamId;
                        if (dictionary2 == null) { dictionary2 = new global::System.Collections.Generic.Dictionary<Garvevik.Types.DecodeStreamId, Garvevik.Types.StreamAction>(); instance.ActionByStreamId = dictionary2; }
                        int listKeyField = readProto.FieldNumber;
                        do
                        {
                            var __pendingValue = new global::System.Collections.Generic.KeyValuePair<Garvevik.Types.DecodeStreamId, Garvevik.Types.StreamAction>();
                            SubItemToken tokenKeyValue = ProtoReader.StartSubItem(readProto);
                            var keyValuePair = Read(__pendingValue, readProto);
                            ProtoReader.EndSubItem(tokenKeyValue, readProto);
                            dictionary2.Add(keyValuePair.Key, keyValuePair.Value);
                        } while (readProto.TryReadFieldHeader(listKeyField));
                        continue;
                    }
                case 4:
                    {
                        if (instance == null) { instance = new Garvevik.Types.DecoderSettingsData(); ProtoReader.NoteObject(instance, readProto); }
                        // Unlike the writer, the reader stores whatever value arrives, so an
                        // explicit false in the stream overwrites a true already held by the
                        // instance.
                        var __value = readProto.ReadBoolean();
                        instance.EnableFailsafe = __value;
                        continue;
                    }
                case 5:
                    {
                        if (instance == null) { instance = new Garvevik.Types.DecoderSettingsData(); ProtoReader.NoteObject(instance, readProto); }
                        // ReadInt32 accepts the varint produced by WriteInt32, including the
                        // ten-byte form of a negative delay, and stores it even when it is zero.
                        var __value = readProto.ReadInt32();
                        instance.FailsafeDelay = __value;
                        continue;
                    }
                default:
                    {
                        if (instance == null) { instance = new Garvevik.Types.DecoderSettingsData(); ProtoReader.NoteObject(instance, readProto); }
                        // Unknown field numbers are skipped together with their payload, so a
                        // message carrying extra fields still reads; the instance is created first
                        // even then.
                        readProto.SkipField();
                        continue;
                    }
            }
        }
        // An empty message, such as a zero-length sub-item, still yields a new registered object,
        // so this method never returns null.
        if (instance == null) { instance = new Garvevik.Types.DecoderSettingsData(); ProtoReader.NoteObject(instance, readProto); }
        return instance;
    }

    /// <summary>
    /// Writes any DeviceSettingsData, nesting the decoder or encoder part first and then writing
    /// the shared fields from the same object. For a DecoderSettingsData the output is field 1,
    /// holding decoder fields 1 to 5, followed by fields 3 to 10 at this level. An object of
    /// exactly DeviceSettingsData gets no field 1 or 2. The argument must be non-null, because the
    /// last type check calls GetType on it.
    /// </summary>
    private static void Write(Garvevik.Types.DeviceSettingsData writeObject, ProtoBuf.ProtoWriter writeProto)
    {
        // The checks run in this order and stop at the first match. A DecoderSettingsData goes to
        // field 1, an EncoderSettingsData to field 2, and any other type that is not exactly
        // DeviceSettingsData makes ThrowUnexpectedSubtype throw. At most one of fields 1 and 2 is
        // written, and every case that does not throw continues to the common fields below.
        if (writeObject is Garvevik.Types.DecoderSettingsData) { Garvevik.Types.DecoderSettingsData instance = (Garvevik.Types.DecoderSettingsData)writeObject; ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writeProto); SubItemToken token = ProtoWriter.StartSubItem(null, writeProto); Write(instance, writeProto); ProtoWriter.EndSubItem(token, writeProto); }
        else if (writeObject is Garvevik.Types.EncoderSettingsData) { Garvevik.Types.EncoderSettingsData instance = (Garvevik.Types.EncoderSettingsData)writeObject; ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writeProto); SubItemToken token = ProtoWriter.StartSubItem(null, writeProto); Write(instance, writeProto); ProtoWriter.EndSubItem(token, writeProto); }
        else if (writeObject.GetType() != typeof(Garvevik.Types.DeviceSettingsData)) TypeModel.ThrowUnexpectedSubtype(typeof(Garvevik.Types.DeviceSettingsData), writeObject.GetType());
        {
            // A null FriendlyName writes nothing. An empty string is non-null and is written as a
            // zero-length field 3.
            string propFriendlyName = writeObject.FriendlyName;
            if (propFriendlyName != null)
            {
                ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writeProto);
                ProtoWriter.WriteString(propFriendlyName, writeProto);
            }
        }
        {
            // Fields 4 and 5 both hold AudioOutData and go through the same overload; only the
            // field number tells the HDMI and analog values apart.
            Garvevik.Types.AudioOutData propHdmiAudioOut = writeObject.HdmiAudioOut;
            if (propHdmiAudioOut != null)
            {
                ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writeProto);
                SubItemToken token = ProtoWriter.StartSubItem(propHdmiAudioOut, writeProto);
                Write(propHdmiAudioOut, writeProto);
                ProtoWriter.EndSubItem(token, writeProto);
            }
        }
        {
            Garvevik.Types.AudioOutData propAnalogAudioOut = writeObject.AnalogAudioOut;
            if (propAnalogAudioOut != null)
            {
                ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, writeProto);
                SubItemToken token = ProtoWriter.StartSubItem(propAnalogAudioOut, writeProto);
                Write(propAnalogAudioOut, writeProto);
                ProtoWriter.EndSubItem(token, writeProto);
            }
        }
        {
            // Field 6 uses the VideoOutData writer. Like the other nested objects, the object
            // itself is passed to StartSubItem, whereas map entries pass null.
            Garvevik.Types.VideoOutData propHdmiDisplay = writeObject.HdmiDisplay;
            if (propHdmiDisplay != null)
            {
                ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, writeProto);
                SubItemToken token = ProtoWriter.StartSubItem(propHdmiDisplay, writeProto);
                Write(propHdmiDisplay, writeProto);
                ProtoWriter.EndSubItem(token, writeProto);
            }
        }
        {
            // Network settings are keyed by string; each pair becomes one field-7 record through
            // the string/NetworkConfigData pair writer, in the dictionary's enumeration order.
            System.Collections.Generic.Dictionary<string, Garvevik.Types.NetworkConfigData> dictionary = writeObject.AllNetworkData;
            if (dictionary != null)
            {
                foreach (System.Collections.Generic.KeyValuePair<string, Garvevik.Types.NetworkConfigData> keyValue in dictionary)
                {
                    ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, writeProto);
                    SubItemToken token = ProtoWriter.StartSubItem(null, writeProto);
                    Write(keyValue, writeProto);
                    ProtoWriter.EndSubItem(token, writeProto);
                }
            }
        }
        {
            // Field 8 is written only when NetworkTimeProtocolServer is non-null, using its own
            // nested writer.
            Garvevik.Types.NetworkTimeProtocolData propNetworkTimeProtocolServer = writeObject.NetworkTimeProtocolServer;
            if (propNetworkTimeProtocolServer != null)
            {
                ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.String, writeProto);
                SubItemToken token = ProtoWriter.StartSubItem(propNetworkTimeProtocolServer, writeProto);
                Write(propNetworkTimeProtocolServer, writeProto);
                ProtoWriter.EndSubItem(token, writeProto);
            }
        }
        {
            Garvevik.Types.DeviceTimeZone propTimeZone = writeObject.TimeZone;
            // PAC is treated as the default and omitted, so wire value 0 is never written, and a
            // missing field 9 is what stands for PAC.
            if (propTimeZone != Garvevik.Types.DeviceTimeZone.PAC)
            {
                ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, writeProto);
                // The number written is the literal beside each member, not the member's numeric
                // value in C#. Reordering or renumbering the enum therefore leaves the wire format
                // unchanged, while a new member needs its own case here or it reaches the default
                // branch. For example AEST is written as field 9 with varint 20, and UTC as 63.
                switch (propTimeZone)
                {
                    case Garvevik.Types.DeviceTimeZone.PAC: ProtoWriter.WriteInt32((int)0, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.ADT: ProtoWriter.WriteInt32((int)1, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.AKDT: ProtoWriter.WriteInt32((int)2, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.AKST: ProtoWriter.WriteInt32((int)3, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.AST: ProtoWriter.WriteInt32((int)4, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.BST: ProtoWriter.WriteInt32((int)5, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.ChST: ProtoWriter.WriteInt32((int)6, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.EDT: ProtoWriter.WriteInt32((int)7, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.EST: ProtoWriter.WriteInt32((int)8, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.HST: ProtoWriter.WriteInt32((int)9, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.MDT: ProtoWriter.WriteInt32((int)10, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.MST: ProtoWriter.WriteInt32((int)11, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.NDT: ProtoWriter.WriteInt32((int)12, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.NST: ProtoWriter.WriteInt32((int)13, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.PDT: ProtoWriter.WriteInt32((int)14, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.PST: ProtoWriter.WriteInt32((int)15, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.SAST: ProtoWriter.WriteInt32((int)16, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.WAT: ProtoWriter.WriteInt32((int)17, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.ACST: ProtoWriter.WriteInt32((int)18, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.ACDT: ProtoWriter.WriteInt32((int)19, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.AEST: ProtoWriter.WriteInt32((int)20, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.AEDT: ProtoWriter.WriteInt32((int)21, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.AWST: ProtoWriter.WriteInt32((int)22, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.BDT: ProtoWriter.WriteInt32((int)23, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.CAT: ProtoWriter.WriteInt32((int)24, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.CCT: ProtoWriter.WriteInt32((int)25, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.CDT: ProtoWriter.WriteInt32((int)26, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.CEDT: ProtoWriter.WriteInt32((int)27, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.CET: ProtoWriter.WriteInt32((int)28, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.CIST: ProtoWriter.WriteInt32((int)29, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.CST: ProtoWriter.WriteInt32((int)30, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.CWST: ProtoWriter.WriteInt32((int)31, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.EAST: ProtoWriter.WriteInt32((int)32, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.EEDT: ProtoWriter.WriteInt32((int)33, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.EET: ProtoWriter.WriteInt32((int)34, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.EGST: ProtoWriter.WriteInt32((int)35, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.EGT: ProtoWriter.WriteInt32((int)36, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.FET: ProtoWriter.WriteInt32((int)37, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.HKT: ProtoWriter.WriteInt32((int)38, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.HMT: ProtoWriter.WriteInt32((int)39, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.IRST: ProtoWriter.WriteInt32((int)40, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.IST: ProtoWriter.WriteInt32((int)41, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.JST: ProtoWriter.WriteInt32((int)42, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.KST: ProtoWriter.WriteInt32((int)43, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.MEST: ProtoWriter.WriteInt32((int)44, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.MET: ProtoWriter.WriteInt32((int)45, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.MSD: ProtoWriter.WriteInt32((int)46, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.MSK: ProtoWriter.WriteInt32((int)47, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.MYT: ProtoWriter.WriteInt32((int)48, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.NPT: ProtoWriter.WriteInt32((int)49, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.NZDT: ProtoWriter.WriteInt32((int)50, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.NZST: ProtoWriter.WriteInt32((int)51, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.PKT: ProtoWriter.WriteInt32((int)52, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.QYZT: ProtoWriter.WriteInt32((int)53, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.ROTT: ProtoWriter.WriteInt32((int)54, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.SGT: ProtoWriter.WriteInt32((int)55, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.SYOT: ProtoWriter.WriteInt32((int)56, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.TJT: ProtoWriter.WriteInt32((int)57, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.TLT: ProtoWriter.WriteInt32((int)58, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.TMST: ProtoWriter.WriteInt32((int)59, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.TRT: ProtoWriter.WriteInt32((int)60, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.TVT: ProtoWriter.WriteInt32((int)61, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.ULAT: ProtoWriter.WriteInt32((int)62, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.UTC: ProtoWriter.WriteInt32((int)63, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.UYST: ProtoWriter.WriteInt32((int)64, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.UZT: ProtoWriter.WriteInt32((int)65, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.VET: ProtoWriter.WriteInt32((int)66, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.VLAT: ProtoWriter.WriteInt32((int)67, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.VOLT: ProtoWriter.WriteInt32((int)68, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.VUT: ProtoWriter.WriteInt32((int)69, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.WAST: ProtoWriter.WriteInt32((int)70, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.WEDT: ProtoWriter.WriteInt32((int)71, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.WEST: ProtoWriter.WriteInt32((int)72, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.WET: ProtoWriter.WriteInt32((int)73, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.WFT: ProtoWriter.WriteInt32((int)74, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.WGST: ProtoWriter.WriteInt32((int)75, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.WGT: ProtoWriter.WriteInt32((int)76, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.WIB: ProtoWriter.WriteInt32((int)77, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.WIT: ProtoWriter.WriteInt32((int)78, writeProto); break;
                    // WIT2, IST2 and KST2 are separate members with their own wire numbers 79, 85
                    // and 87, distinct from WIT, IST and KST at 78, 41 and 43.
                    case Garvevik.Types.DeviceTimeZone.WIT2: ProtoWriter.WriteInt32((int)79, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.WITA: ProtoWriter.WriteInt32((int)80, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.WST: ProtoWriter.WriteInt32((int)81, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.YEKT: ProtoWriter.WriteInt32((int)82, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.YERST: ProtoWriter.WriteInt32((int)83, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.YERT: ProtoWriter.WriteInt32((int)84, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.IST2: ProtoWriter.WriteInt32((int)85, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.IDT: ProtoWriter.WriteInt32((int)86, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.KST2: ProtoWriter.WriteInt32((int)87, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.KDT: ProtoWriter.WriteInt32((int)88, writeProto); break;
                    case Garvevik.Types.DeviceTimeZone.ART: ProtoWriter.WriteInt32((int)89, writeProto); break;
                    // A value that matches no listed member, such as an integer cast to
                    // DeviceTimeZone, makes ThrowEnumException throw after the field-9 header has
                    // already been written.
                    default: ProtoWriter.ThrowEnumException(writeProto, propTimeZone); break;
                }
            }
        }
        {
            // Field 10 is the last shared field; RS232Settings is written as a nested sub-item
            // only when it is non-null.
            Garvevik.Types.RS232Data propRS232Settings = writeObject.RS232Settings;
            if (propRS232Settings != null)
            {
                ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.String, writeProto);
                SubItemToken token = ProtoWriter.StartSubItem(propRS232Settings, writeProto);
                Write(propRS232Settings, writeProto);
                ProtoWriter.EndSubItem(token, writeProto);
            }
        }
    }
}
