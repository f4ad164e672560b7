/*
 * Converts a set of service request and response messages to and from the protocol buffer wire
 * format using the protobuf-net reader and writer. Each message type has one static Write and one
 * static Read overload, and the C# compiler picks the overload from the static type of the
 * instance argument. Each Write checks that the instance is exactly its declared type, then emits
 * every non-null field as a numbered field header followed by its payload, with sub-messages
 * wrapped in StartSubItem and EndSubItem. Each Read loops over field headers until the reader
 * reports none left, creates the target lazily and registers it with NoteObject. It handles known
 * field numbers, skips unknown ones, and recurses into the overloads for nested types such as
 * Result. Every nested Read runs between a matching start and end call on the shared reader.
 */
using ProtoBuf.Meta;
using System;
using System.IO;
using ProtoBuf;
using Garvevik.Types;
using Garvevik.WebServiceModel;






    public sealed partial class GarvevikServiceModelSerializer : TypeModel
    {
        /// <summary>
        /// Builds or fills a GetAudioCaptureResponse from the reader's current message. Field 1
        /// holds capture audio data and field 2 the device result, both as nested sub-messages. An
        /// instance passed in by the caller is filled in place rather than replaced.
        /// </summary>
        private static global::Garvevik.WebServiceModel.GetAudioCaptureResponse Read(global::Garvevik.WebServiceModel.GetAudioCaptureResponse instance, global::ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            // ReadFieldHeader returns 0 at the end of the message or of the enclosing sub-item, so
            // the loop stops there. A positive value is the number of the next field, whatever its
            // wire type.
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
                switch (fieldNumber)
                {
                    case 1:
                        // The instance is created only when the first field arrives, so an object
                        // passed in by the caller is kept and incoming values are merged onto it.
                        if (instance == null)
                        {
                            instance = new global::Garvevik.WebServiceModel.GetAudioCaptureResponse();
                            // NoteObject registers the newly built object with the reader right
                            // after construction, before any of its fields or nested messages are
                            // decoded.
                            global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                        }
                        // StartSubItem confines the reader to this length-delimited nested message
                        // and returns a token. That token must go to the matching EndSubItem so
                        // the reader can resume the outer message where the nested one ended.
                        SubItemToken token1 = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        // The current Data value is handed to the nested Read. A second field 1 in
                        // the same message is therefore merged into the object built by the first,
                        // not decoded into a new one. When Data is null, the nested Read is
                        // responsible for creating it.
                        global::Garvevik.Types.CaptureAudioData data11 = Read(instance.Data, reader);
                        global::Garvevik.Types.CaptureAudioData data2 = data11;
                        global::ProtoBuf.ProtoReader.EndSubItem(token1, reader);
                        global::Garvevik.Types.CaptureAudioData data3 = data2;
                        global::Garvevik.Types.CaptureAudioData data = data3;
                        // Only a non-null return replaces the property, so a null from the nested
                        // Read leaves any earlier value in place.
                        if (data != null)
                        {
                            instance.Data = data;
                            continue;
                        }
                        continue;
                    case 2:
                        if (instance == null)
                        {
                            instance = new global::Garvevik.WebServiceModel.GetAudioCaptureResponse();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                        }
                        SubItemToken token2 = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        // Field 2 is decoded through the Result overload, and the returned object
                        // is cast back to DeviceResult. If that object were not a DeviceResult,
                        // the cast would throw InvalidCastException and end the read.
                        global::Garvevik.Types.DeviceResult deviceResult11 = (global::Garvevik.Types.DeviceResult)GarvevikServiceModelSerializer.Read((global::Garvevik.Types.Result)instance.Result, reader);
                        global::Garvevik.Types.DeviceResult deviceResult2 = deviceResult11;
                        global::ProtoBuf.ProtoReader.EndSubItem(token2, reader);
                        global::Garvevik.Types.DeviceResult deviceResult3 = deviceResult2;
                        global::Garvevik.Types.DeviceResult deviceResult = deviceResult3;
                        if (deviceResult != null)
                        {
                            instance.Result = deviceResult;
                            continue;
                        }
                        continue;
                    // Any field number without a case, for example a field 7 sent by a peer with a
                    // larger schema, is consumed by SkipField according to its wire type. The
                    // instance is still created, so a message made only of unknown fields yields
                    // an object.
                    default:
                        if (instance == null)
                        {
                            instance = new global::Garvevik.WebServiceModel.GetAudioCaptureResponse();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                        }
                        reader.SkipField();
                        continue;
                }
            // Reached once the loop ends. If no field at all was read, for example an empty
            // payload where ReadFieldHeader returns 0 at once, this creates and registers an empty
            // response. Either way the method never returns null.
            if (instance == null)
            {
                instance = new global::Garvevik.WebServiceModel.GetAudioCaptureResponse();
                global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
            }
            return instance;
        }
        /// <summary>
        /// GetBootPartitionRequest carries no fields, so writing it emits no bytes; the method only
        /// rejects subclasses.
        /// </summary>
        private static void Write(GetBootPartitionRequest instance, ProtoWriter writer)
        {
            // GetType is compared for exact equality, so an instance of any derived class fails,
            // and ThrowUnexpectedSubtype reports both the expected and the actual type. A null
            // instance fails earlier, at the GetType call, with NullReferenceException.
            if (instance.GetType() != typeof(global::Garvevik.WebServiceModel.GetBootPartitionRequest))
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.WebServiceModel.GetBootPartitionRequest), instance.GetType());
        }

        /// <summary>
        /// No field number has a case of its own, so every field in the input is skipped. The
        /// result is the caller's instance or a fresh GetBootPartitionRequest with nothing set.
        /// </summary>
        private static global::Garvevik.WebServiceModel.GetBootPartitionRequest Read(global::Garvevik.WebServiceModel.GetBootPartitionRequest instance, global::ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            // For an empty payload the loop body never runs, and the block after the loop supplies
            // the instance.
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
                switch (fieldNumber)
                {
                    default:
                        if (instance == null)
                        {
                            instance = new global::Garvevik.WebServiceModel.GetBootPartitionRequest();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                        }
                        reader.SkipField();
                        continue;
                }
            if (instance == null)
            {
                instance = new global::Garvevik.WebServiceModel.GetBootPartitionRequest();
                global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
            }
            return instance;
        }
        /// <summary>
        /// GetCapture has no fields, so only the exact-type check runs and nothing reaches the
        /// writer.
        /// </summary>
        private static void Write(global::Garvevik.WebServiceModel.GetCapture instance, ProtoWriter writer)
        {
            if (instance.GetType() != typeof(global::Garvevik.WebServiceModel.GetCapture))
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.WebServiceModel.GetCapture), instance.GetType());
        }

        /// <summary>
        /// Reads a GetCapture by consuming and discarding every field. For example, a payload
        /// holding field 3 with a varint value is skipped, and an empty GetCapture is returned.
        /// </summary>
        private static global::Garvevik.WebServiceModel.GetCapture Read(global::Garvevik.WebServiceModel.GetCapture instance, global::ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
                switch (fieldNumber)
                {
                    default:
                        if (instance == null)
                        {
                            instance = new global::Garvevik.WebServiceModel.GetCapture();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                        }
                        reader.SkipField();
                        continue;
                }
            if (instance == null)
            {
                instance = new global::Garvevik.WebServiceModel.GetCapture();
                global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
            }
            return instance;
        }
        /// <summary>
        /// Writes field 1 (capture data) and then field 2 (device result), each as a
        /// length-delimited sub-message, leaving out any that is null.
        /// </summary>
        private static void Write(global::Garvevik.WebServiceModel.GetCaptureResponse instance, ProtoWriter writer)
        {
            if (instance.GetType() != typeof(global::Garvevik.WebServiceModel.GetCaptureResponse))
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.WebServiceModel.GetCaptureResponse), instance.GetType());
            // A null Data produces no field 1 at all. The matching Read then never touches the
            // Data property of the object it builds.
            global::Garvevik.Types.CaptureData data = instance.Data;
            if (data != null)
            {
                // WireType.String is the length-delimited wire type used for nested messages. With
                // field number 1 the tag written is (1 << 3) | 2 = 10, the byte 0x0A.
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                // StartSubItem takes the object being nested and returns a token. Bytes written
                // before the matching EndSubItem form the sub-message, and tokens must be closed
                // in the reverse order they were opened.
                SubItemToken token1 = ProtoWriter.StartSubItem(data, writer);
                Write(data, writer);
                ProtoWriter.EndSubItem(token1, writer);
            }
            global::Garvevik.Types.DeviceResult deviceResult = instance.Result;
            // Result is the last field, so returning early when it is null skips nothing else.
            if (deviceResult == null)
                return;
            ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            SubItemToken token2 = ProtoWriter.StartSubItem(deviceResult, writer);
            // DeviceResult goes through the Result overload of Write, which every response Write
            // in this file uses for its Result field. The tag written just before is (2 << 3) | 2
            // = 18, the byte 0x12.
            Write((global::Garvevik.Types.Result)deviceResult, writer);
            ProtoWriter.EndSubItem(token2, writer);
        }

        /// <summary>
        /// Mirrors the Write above: field 1 becomes Data through the CaptureData reader and field 2
        /// becomes Result through the Result reader. Each is merged into any value already present
        /// on the instance.
        /// </summary>
        private static global::Garvevik.WebServiceModel.GetCaptureResponse Read(global::Garvevik.WebServiceModel.GetCaptureResponse instance, global::ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
                switch (fieldNumber)
                {
                    case 1:
                        if (instance == null)
                        {
                            instance = new global::Garvevik.WebServiceModel.GetCaptureResponse();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                        }
                        SubItemToken token1 = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        // Passing instance.Data lets repeated occurrences of field 1 accumulate
                        // into one CaptureData, in line with protocol buffer merge rules for
                        // embedded messages.
                        global::Garvevik.Types.CaptureData data11 = Read(instance.Data, reader);
                        global::Garvevik.Types.CaptureData data2 = data11;
                        global::ProtoBuf.ProtoReader.EndSubItem(token1, reader);
                        global::Garvevik.Types.CaptureData data3 = data2;
                        global::Garvevik.Types.CaptureData data = data3;
                        if (data != null)
                        {
                            instance.Data = data;
                            continue;
                        }
                        continue;
                    case 2:
                        if (instance == null)
                        {
                            instance = new global::Garvevik.WebServiceModel.GetCaptureResponse();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                        }
                        SubItemToken token2 = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        // EndSubItem below runs only after the nested Read returns. If that Read
                        // throws, the token is never closed and the exception leaves this method.
                        global::Garvevik.Types.DeviceResult deviceResult11 = (global::Garvevik.Types.DeviceResult)GarvevikServiceModelSerializer.Read((global::Garvevik.Types.Result)instance.Result, reader);
                        global::Garvevik.Types.DeviceResult deviceResult2 = deviceResult11;
                        global::ProtoBuf.ProtoReader.EndSubItem(token2, reader);
                        global::Garvevik.Types.DeviceResult deviceResult3 = deviceResult2;
                        global::Garvevik.Types.DeviceResult deviceResult = deviceResult3;
                        if (deviceResult != null)
                        {
                            instance.Result = deviceResult;
                            continue;
                        }
                        continue;
                    default:
                        if (instance == null)
                        {
                            instance = new global::Garvevik.WebServiceModel.GetCaptureResponse();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                        }
                        reader.SkipField();
                        continue;
                }
            if (instance == null)
            {
                instance = new global::Garvevik.WebServiceModel.GetCaptureResponse();
                global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
            }
            return instance;
        }
        /// <summary>
        /// GetDecoderData has no fields to write; only the exact-type check runs.
        /// </summary>
        private static void Write(global::Garvevik.WebServiceModel.GetDecoderData instance, ProtoWriter writer)
        {
            if (instance.GetType() != typeof(global::Garvevik.WebServiceModel.GetDecoderData))
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.WebServiceModel.GetDecoderData), instance.GetType());
        }

        /// <summary>
        /// Every field in a GetDecoderData message is skipped, so the decoded object carries
        /// nothing beyond the fact that it was received.
        /// </summary>
        private static global::Garvevik.WebServiceModel.GetDecoderData Read(global::Garvevik.WebServiceModel.GetDecoderData instance, global::ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
                switch (fieldNumber)
                {
                    default:
                        if (instance == null)
                        {
                            instance = new global::Garvevik.WebServiceModel.GetDecoderData();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                        }
                        reader.SkipField();
                        continue;
                }
            if (instance == null)
            {
                instance = new global::Garvevik.WebServiceModel.GetDecoderData();
                global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
            }
            return instance;
        }
        /// <summary>
        /// Field 1 is DecoderSettingsData and field 2 the device result, and each is written only
        /// when non-null.
        /// </summary>
        private static void Write(global::Garvevik.WebServiceModel.GetDecoderDataResponse instance, ProtoWriter writer)
        {
            if (instance.GetType() != typeof(global::Garvevik.WebServiceModel.GetDecoderDataResponse))
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.WebServiceModel.GetDecoderDataResponse), instance.GetType());
            global::Garvevik.Types.DecoderSettingsData data = instance.Data;
            if (data != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                SubItemToken token1 = ProtoWriter.StartSubItem(data, writer);
                // DecoderSettingsData is written through the DeviceSettingsData overload. The same
                // routine also writes the Settings field of GetDeviceSettingsRequestResponse.
                Write((global::Garvevik.Types.DeviceSettingsData)data, writer);
                ProtoWriter.EndSubItem(token1, writer);
            }
            global::Garvevik.Types.DeviceResult deviceResult = instance.Result;
            // As in the other responses, the null check on Result doubles as the method's exit
            // because Result is written last.
            if (deviceResult == null)
                return;
            ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            SubItemToken token2 = ProtoWriter.StartSubItem(deviceResult, writer);
            Write((global::Garvevik.Types.Result)deviceResult, writer);
            ProtoWriter.EndSubItem(token2, writer);
        }

        /// <summary>
        /// Field 1 is read with the DeviceSettingsData reader, given the current Data upcast, and
        /// the returned object is cast back down to DecoderSettingsData.
        /// </summary>
        private static global::Garvevik.WebServiceModel.GetDecoderDataResponse Read(global::Garvevik.WebServiceModel.GetDecoderDataResponse instance, global::ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
                switch (fieldNumber)
                {
                    case 1:
                        if (instance == null)
                        {
                            instance = new global::Garvevik.WebServiceModel.GetDecoderDataResponse();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                        }
                        SubItemToken token1 = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        // When Data is null, the DeviceSettingsData reader builds the object
                        // itself. The downcast then succeeds only if that reader produced a
                        // DecoderSettingsData; otherwise an InvalidCastException ends the read.
                        global::Garvevik.Types.DecoderSettingsData decoderSettingsData1 = (global::Garvevik.Types.DecoderSettingsData)GarvevikServiceModelSerializer.Read((global::Garvevik.Types.DeviceSettingsData)instance.Data, reader);
                        global::Garvevik.Types.DecoderSettingsData decoderSettingsData2 = decoderSettingsData1;
                        global::ProtoBuf.ProtoReader.EndSubItem(token1, reader);
                        global::Garvevik.Types.DecoderSettingsData decoderSettingsData3 = decoderSettingsData2;
                        global::Garvevik.Types.DecoderSettingsData data = decoderSettingsData3;
                        if (data != null)
                        {
                            instance.Data = data;
                            continue;
                        }
                        continue;
                    case 2:
                        if (instance == null)
                        {
                            instance = new global::Garvevik.WebServiceModel.GetDecoderDataResponse();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                        }
                        SubItemToken token2 = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        // The Result reader merges into the existing Result when one is set, and
                        // its output must be a DeviceResult for the cast to pass.
                        global::Garvevik.Types.DeviceResult deviceResult11 = (global::Garvevik.Types.DeviceResult)GarvevikServiceModelSerializer.Read((global::Garvevik.Types.Result)instance.Result, reader);
                        global::Garvevik.Types.DeviceResult deviceResult2 = deviceResult11;
                        global::ProtoBuf.ProtoReader.EndSubItem(token2, reader);
                        global::Garvevik.Types.DeviceResult deviceResult3 = deviceResult2;
                        global::Garvevik.Types.DeviceResult deviceResult = deviceResult3;
                        if (deviceResult != null)
                        {
                            instance.Result = deviceResult;
                            continue;
                        }
                        continue;
                    default:
                        if (instance == null)
                        {
                            instance = new global::Garvevik.WebServiceModel.GetDecoderDataResponse();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                        }
                        reader.SkipField();
                        continue;
                }
            if (instance == null)
            {
                instance = new global::Garvevik.WebServiceModel.GetDecoderDataResponse();
                global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
            }
            return instance;
        }
        /// <summary>
        /// Writes the single Id field as a varint, mapping each DecodeStreamId member to a fixed
        /// integer from 0 to 8. The wire value therefore does not depend on the enum's underlying
        /// numbers.
        /// </summary>
        private static void Write(global::Garvevik.WebServiceModel.GetDecodeStream instance, ProtoWriter writer)
        {
            if (instance.GetType() != typeof(global::Garvevik.WebServiceModel.GetDecodeStream))
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.WebServiceModel.GetDecodeStream), instance.GetType());
            global::Garvevik.Types.DecodeStreamId decodeStreamId = instance.Id;
            // None is treated as the default and not written at all, so a GetDecodeStream whose Id
            // is None serializes to zero bytes.
            if (decodeStreamId == global::Garvevik.Types.DecodeStreamId.None)
                return;
            // WireType.Variant with field number 1 gives the tag (1 << 3) | 0 = 8.
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            // Example: Id = AudioRecovery writes tag 8 followed by varint 3, giving the bytes 0x08
            // 0x03. ScalingHistoryLog gives 0x08 0x08.
            switch (decodeStreamId)
            {
                case global::Garvevik.Types.DecodeStreamId.None:
                    ProtoWriter.WriteInt32(0, writer);
                    break;
                case global::Garvevik.Types.DecodeStreamId.AudioBalance:
                    ProtoWriter.WriteInt32(1, writer);
                    break;
                case global::Garvevik.Types.DecodeStreamId.AudioErrorConcealment:
                    ProtoWriter.WriteInt32(2, writer);
                    break;
                case global::Garvevik.Types.DecodeStreamId.AudioRecovery:
                    ProtoWriter.WriteInt32(3, writer);
                    break;
                case global::Garvevik.Types.DecodeStreamId.BufferUsageMeasuring:
                    ProtoWriter.WriteInt32(4, writer);
                    break;
                case global::Garvevik.Types.DecodeStreamId.LoadingMeasuring:
                    ProtoWriter.WriteInt32(5, writer);
                    break;
                case global::Garvevik.Types.DecodeStreamId.StatusChanges:
                    ProtoWriter.WriteInt32(6, writer);
                    break;
                case global::Garvevik.Types.DecodeStreamId.ScalingHistoryEdit:
                    ProtoWriter.WriteInt32(7, writer);
                    break;
                case global::Garvevik.Types.DecodeStreamId.ScalingHistoryLog:
                    ProtoWriter.WriteInt32(8, writer);
                    break;
                // A value outside the nine named members, such as an arbitrary integer cast to
                // DecodeStreamId, lands here. ThrowEnumException then aborts the write after the
                // field header has already been emitted.
                default:
                    ProtoWriter.ThrowEnumException(writer, decodeStreamId);
                    break;
            }
        }

        /// <summary>
        /// Reads the optional Id field, translating wire integers 0 through 8 back to
        /// DecodeStreamId members with the same table the Write uses.
        /// </summary>
        private static global::Garvevik.WebServiceModel.GetDecodeStream Read(global::Garvevik.WebServiceModel.GetDecodeStream instance, global::ProtoBuf.ProtoReader reader)
        {
            // The local starts at None and is overwritten by each occurrence of field 1, so if the
            // field repeats, the last value wins.
            global::Garvevik.Types.DecodeStreamId decodeStreamId = global::Garvevik.Types.DecodeStreamId.None;
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        if (instance == null)
                        {
                            instance = new global::Garvevik.WebServiceModel.GetDecodeStream();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                        }
                        // ReadInt32 decodes the varint payload. For the input bytes 0x08 0x05 it
                        // yields 5, which maps to LoadingMeasuring.
                        int value = reader.ReadInt32();
                        switch (value)
                        {
                            case 0:
                                decodeStreamId = global::Garvevik.Types.DecodeStreamId.None;
                                break;
                            case 1:
                                decodeStreamId = global::Garvevik.Types.DecodeStreamId.AudioBalance;
                                break;
                            case 2:
                                decodeStreamId = global::Garvevik.Types.DecodeStreamId.AudioErrorConcealment;
                                break;
                            case 3:
                                decodeStreamId = global::Garvevik.Types.DecodeStreamId.AudioRecovery;
                                break;
                            case 4:
                                decodeStreamId = global::Garvevik.Types.DecodeStreamId.BufferUsageMeasuring;
                                break;
                            case 5:
                                decodeStreamId = global::Garvevik.Types.DecodeStreamId.LoadingMeasuring;
                                break;
                            case 6:
                                decodeStreamId = global::Garvevik.Types.DecodeStreamId.StatusChanges;
                                break;
                            case 7:
                                decodeStreamId = global::Garvevik.Types.DecodeStreamId.ScalingHistoryEdit;
                                break;
                            case 8:
                                decodeStreamId = global::Garvevik.Types.DecodeStreamId.ScalingHistoryLog;
                                break;
                            // A number such as 9 or -1 has no mapping. ThrowEnumException reports
                            // the enum type and the value, so an unrecognised stream id is never
                            // stored in Id.
                            default:
                                reader.ThrowEnumException(typeof(global::Garvevik.Types.DecodeStreamId), value);
                                break;
                        }
                        // Id is assigned only when field 1 is present. If the field is absent, Id
                        // keeps whatever value the new GetDecodeStream or the caller's instance
                        // already had.
                        instance.Id = decodeStreamId;
                        continue;
                    default:
                        if (instance == null)
                        {
                            instance = new global::Garvevik.WebServiceModel.GetDecodeStream();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                        }
                        reader.SkipField();
                        continue;
                }
            }
            if (instance == null)
            {
                instance = new global::Garvevik.WebServiceModel.GetDecodeStream();
                global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
            }
            return instance;
        }
        /// <summary>
        /// Field 1 is a DecodeStreamData sub-message held in Stream and field 2 the device result.
        /// Both are optional on the wire.
        /// </summary>
        private static void Write(global::Garvevik.WebServiceModel.GetDecodeStreamResponse instance, ProtoWriter writer)
        {
            if (instance.GetType() != typeof(global::Garvevik.WebServiceModel.GetDecodeStreamResponse))
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.WebServiceModel.GetDecodeStreamResponse), instance.GetType());
            global::Garvevik.Types.DecodeStreamData stream = instance.Stream;
            if (stream != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                SubItemToken token1 = ProtoWriter.StartSubItem(stream, writer);
                Write(stream, writer);
                ProtoWriter.EndSubItem(token1, writer);
            }
            global::Garvevik.Types.DeviceResult deviceResult = instance.Result;
            if (deviceResult == null)
                return;
            ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            SubItemToken token2 = ProtoWriter.StartSubItem(deviceResult, writer);
            Write((global::Garvevik.Types.Result)deviceResult, writer);
            ProtoWriter.EndSubItem(token2, writer);
        }

        /// <summary>
        /// Field 1 fills Stream through the DecodeStreamData reader and field 2 fills Result. A
        /// field missing from the input leaves its property untouched.
        /// </summary>
        private static global::Garvevik.WebServiceModel.GetDecodeStreamResponse Read(global::Garvevik.WebServiceModel.GetDecodeStreamResponse instance, global::ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
                switch (fieldNumber)
                {
                    case 1:
                        if (instance == null)
                        {
                            instance = new global::Garvevik.WebServiceModel.GetDecodeStreamResponse();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                        }
                        SubItemToken token1 = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        // The DecodeStreamData reader returns its own type directly, so no cast is
                        // needed here, unlike the Result field below.
                        global::Garvevik.Types.DecodeStreamData decodeStreamData1 = Read(instance.Stream, reader);
                        global::Garvevik.Types.DecodeStreamData decodeStreamData2 = decodeStreamData1;
                        global::ProtoBuf.ProtoReader.EndSubItem(token1, reader);
                        global::Garvevik.Types.DecodeStreamData decodeStreamData3 = decodeStreamData2;
                        global::Garvevik.Types.DecodeStreamData stream = decodeStreamData3;
                        if (stream != null)
                        {
                            instance.Stream = stream;
                            continue;
                        }
                        continue;
                    case 2:
                        if (instance == null)
                        {
                            instance = new global::Garvevik.WebServiceModel.GetDecodeStreamResponse();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                        }
                        SubItemToken token2 = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        // The Result reader's output is narrowed to DeviceResult before it is
                        // stored.
                        global::Garvevik.Types.DeviceResult deviceResult11 = (global::Garvevik.Types.DeviceResult)GarvevikServiceModelSerializer.Read((global::Garvevik.Types.Result)instance.Result, reader);
                        global::Garvevik.Types.DeviceResult deviceResult2 = deviceResult11;
                        global::ProtoBuf.ProtoReader.EndSubItem(token2, reader);
                        global::Garvevik.Types.DeviceResult deviceResult3 = deviceResult2;
                        global::Garvevik.Types.DeviceResult deviceResult = deviceResult3;
                        if (deviceResult != null)
                        {
                            instance.Result = deviceResult;
                            continue;
                        }
                        continue;
                    default:
                        if (instance == null)
                        {
                            instance = new global::Garvevik.WebServiceModel.GetDecodeStreamResponse();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                        }
                        reader.SkipField();
                        continue;
                }
            if (instance == null)
            {
                instance = new global::Garvevik.WebServiceModel.GetDecodeStreamResponse();
                global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
            }
            return instance;
        }
        /// <summary>
        /// GetDefaultImage has no fields, so writing it emits nothing after the exact-type check.
        /// </summary>
        private static void Write(global::Garvevik.WebServiceModel.GetDefaultImage instance, ProtoWriter writer)
        {
            if (instance.GetType() != typeof(global::Garvevik.WebServiceModel.GetDefaultImage))
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.WebServiceModel.GetDefaultImage), instance.GetType());
        }

        /// <summary>
        /// All incoming fields are skipped, and an empty GetDefaultImage is returned, or the
        /// caller's instance unchanged.
        /// </summary>
        private static global::Garvevik.WebServiceModel.GetDefaultImage Read(global::Garvevik.WebServiceModel.GetDefaultImage instance, global::ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
                switch (fieldNumber)
                {
                    default:
                        if (instance == null)
                        {
                            instance = new global::Garvevik.WebServiceModel.GetDefaultImage();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                        }
                        reader.SkipField();
                        continue;
                }
            if (instance == null)
            {
                instance = new global::Garvevik.WebServiceModel.GetDefaultImage();
                global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
            }
            return instance;
        }
        /// <summary>
        /// Field 1 is a plain string path, not a sub-message, and field 2 the device result.
        /// </summary>
        private static void Write(global::Garvevik.WebServiceModel.GetDefaultImageResponse instance, ProtoWriter writer)
        {
            if (instance.GetType() != typeof(global::Garvevik.WebServiceModel.GetDefaultImageResponse))
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.WebServiceModel.GetDefaultImageResponse), instance.GetType());
            // A null path is omitted entirely, while an empty string is still written as field 1
            // with length 0 and is read back as an empty string.
            string imagePath = instance.DefaultImagePath;
            if (imagePath != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                // WriteString writes the string as UTF-8 after a length prefix. For the path
                // "a.png" the output is tag 0x0A, length 5, then the five bytes.
                ProtoWriter.WriteString(imagePath, writer);
            }
            global::Garvevik.Types.DeviceResult deviceResult = instance.Result;
            if (deviceResult == null)
                return;
            ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            SubItemToken token = ProtoWriter.StartSubItem(deviceResult, writer);
            Write((global::Garvevik.Types.Result)deviceResult, writer);
            ProtoWriter.EndSubItem(token, writer);
        }

        /// <summary>
        /// Reads DefaultImagePath from field 1 and Result from field 2, leaving either property as
        /// it was when its field is absent.
        /// </summary>
        private static global::Garvevik.WebServiceModel.GetDefaultImageResponse Read(global::Garvevik.WebServiceModel.GetDefaultImageResponse instance, global::ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
                switch (fieldNumber)
                {
                    case 1:
                        if (instance == null)
                        {
                            instance = new global::Garvevik.WebServiceModel.GetDefaultImageResponse();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                        }
                        // ReadString consumes the length-prefixed payload itself, so this field
                        // needs no StartSubItem and EndSubItem pair.
                        string defaultImagePath = reader.ReadString();
                        // Only a non-null string replaces the property; the empty string counts as
                        // a value and is stored.
                        if (defaultImagePath != null)
                        {
                            instance.DefaultImagePath = defaultImagePath;
                            continue;
                        }
                        continue;
                    case 2:
                        if (instance == null)
                        {
                            instance = new global::Garvevik.WebServiceModel.GetDefaultImageResponse();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                        }
                        SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        global::Garvevik.Types.DeviceResult deviceResult11 = (global::Garvevik.Types.DeviceResult)GarvevikServiceModelSerializer.Read((global::Garvevik.Types.Result)instance.Result, reader);
                        global::Garvevik.Types.DeviceResult deviceResult2 = deviceResult11;
                        global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        global::Garvevik.Types.DeviceResult deviceResult3 = deviceResult2;
                        global::Garvevik.Types.DeviceResult deviceResult = deviceResult3;
                        if (deviceResult != null)
                        {
                            instance.Result = deviceResult;
                            continue;
                        }
                        continue;
                    default:
                        if (instance == null)
                        {
                            instance = new global::Garvevik.WebServiceModel.GetDefaultImageResponse();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                        }
                        reader.SkipField();
                        continue;
                }
            if (instance == null)
            {
                instance = new global::Garvevik.WebServiceModel.GetDefaultImageResponse();
                global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
            }
            return instance;
        }
        /// <summary>
        /// GetDefaultSettingsRequest has no fields to write; the exact-type check is its only work.
        /// </summary>
        private static void Write(global::Garvevik.WebServiceModel.GetDefaultSettingsRequest instance, ProtoWriter writer)
        {
            if (instance.GetType() != typeof(global::Garvevik.WebServiceModel.GetDefaultSettingsRequest))
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.WebServiceModel.GetDefaultSettingsRequest), instance.GetType());
        }

        /// <summary>
        /// Every field is skipped, so any well-formed payload decodes to an empty
        /// GetDefaultSettingsRequest.
        /// </summary>
        private static global::Garvevik.WebServiceModel.GetDefaultSettingsRequest Read(global::Garvevik.WebServiceModel.GetDefaultSettingsRequest instance, global::ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
                switch (fieldNumber)
                {
                    default:
                        if (instance == null)
                        {
                            instance = new global::Garvevik.WebServiceModel.GetDefaultSettingsRequest();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                        }
                        reader.SkipField();
                        continue;
                }
            if (instance == null)
            {
                instance = new global::Garvevik.WebServiceModel.GetDefaultSettingsRequest();
                global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
            }
            return instance;
        }
        /// <summary>
        /// Unlike the other responses here, this Result property is typed as the base Result, so
        /// neither direction needs a cast.
        /// </summary>
        private static void Write(global::Garvevik.WebServiceModel.GetDeviceSettingsRequestResponse instance, ProtoWriter writer)
        {
            if (instance.GetType() != typeof(global::Garvevik.WebServiceModel.GetDeviceSettingsRequestResponse))
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.WebServiceModel.GetDeviceSettingsRequestResponse), instance.GetType());
            global::Garvevik.Types.DeviceSettingsData settings = instance.Settings;
            if (settings != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                SubItemToken token1 = ProtoWriter.StartSubItem(settings, writer);
                // Settings goes through the DeviceSettingsData overload, the same routine that
                // writes DecoderSettingsData in GetDecoderDataResponse.
                Write(settings, writer);
                ProtoWriter.EndSubItem(token1, writer);
            }
            global::Garvevik.Types.Result result = instance.Result;
            if (result == null)
                return;
            ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            SubItemToken token2 = ProtoWriter.StartSubItem((object)result, writer);
            // Result is passed to its overload as is. Whatever subtype it holds is handled by that
            // overload, not by this method.
            Write(result, writer);
            ProtoWriter.EndSubItem(token2, writer);
        }

        /// <summary>
        /// Reads Settings from field 1 and Result from field 2, each through its own overload,
        /// merging into values already on the instance.
        /// </summary>
        private static global::Garvevik.WebServiceModel.GetDeviceSettingsRequestResponse Read(global::Garvevik.WebServiceModel.GetDeviceSettingsRequestResponse instance, global::ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
                switch (fieldNumber)
                {
                    case 1:
                        if (instance == null)
                        {
                            instance = new global::Garvevik.WebServiceModel.GetDeviceSettingsRequestResponse();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                        }
                        SubItemToken token1 = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        // The settings reader receives the current Settings, so a repeated field 1
                        // extends the same object.
                        global::Garvevik.Types.DeviceSettingsData deviceSettingsData1 = Read(instance.Settings, reader);
                        global::Garvevik.Types.DeviceSettingsData deviceSettingsData2 = deviceSettingsData1;
                        global::ProtoBuf.ProtoReader.EndSubItem(token1, reader);
                        global::Garvevik.Types.DeviceSettingsData deviceSettingsData3 = deviceSettingsData2;
                        global::Garvevik.Types.DeviceSettingsData settings = deviceSettingsData3;
                        if (settings != null)
                        {
                            instance.Settings = settings;
                            continue;
                        }
                        continue;
                    case 2:
                        if (instance == null)
                        {
                            instance = new global::Garvevik.WebServiceModel.GetDeviceSettingsRequestResponse();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                        }
                        SubItemToken token2 = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        // The Result reader's return value is stored without a cast because the
                        // property already has type Result.
                        global::Garvevik.Types.Result result11 = GarvevikServiceModelSerializer.Read(instance.Result, reader);
                        global::Garvevik.Types.Result result2 = result11;
                        global::ProtoBuf.ProtoReader.EndSubItem(token2, reader);
                        global::Garvevik.Types.Result result3 = result2;
                        global::Garvevik.Types.Result result = result3;
                        if (result != null)
                        {
                            instance.Result = result;
                            continue;
                        }
                        continue;
                    default:
                        if (instance == null)
                        {
                            instance = new global::Garvevik.WebServiceModel.GetDeviceSettingsRequestResponse();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                        }
                        reader.SkipField();
                        continue;
                }
            if (instance == null)
            {
                instance = new global::Garvevik.WebServiceModel.GetDeviceSettingsRequestResponse();
                global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
            }
            return instance;
        }
        /// <summary>
        /// GetEncoderData writes nothing after its exact-type check.
        /// </summary>
        private static void Write(global::Garvevik.WebServiceModel.GetEncoderData instance, ProtoWriter writer)
        {
            if (instance.GetType() != typeof(global::Garvevik.WebServiceModel.GetEncoderData))
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.WebServiceModel.GetEncoderData), instance.GetType());
        }

        /// <summary>
        /// Skips all fields. For example, an empty payload makes ReadFieldHeader return 0
        /// immediately, and an empty GetEncoderData is created after the loop.
        /// </summary>
        private static global::Garvevik.WebServiceModel.GetEncoderData Read(global::Garvevik.WebServiceModel.GetEncoderData instance, global::ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
                switch (fieldNumber)
                {
                    default:
                        if (instance == null)
                        {
                            instance = new global::Garvevik.WebServiceModel.GetEncoderData();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                        }
                        reader.SkipField();
                        continue;
                }
            if (instance == null)
            {
                instance = new global::Garvevik.WebServiceModel.GetEncoderData();
                global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
            }
            return instance;
        }
    }
