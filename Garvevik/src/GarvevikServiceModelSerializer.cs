/*
 * Converts the Garvevik.Types settings and status objects to and from the protobuf wire format, as
 * a protobuf-net TypeModel with one Write and Read pair per type. Each Write first rejects
 * subclasses, then emits only non-default members under fixed field numbers. Each Read loops over
 * field headers, creates the object lazily, and registers it with the reader through NoteObject.
 * Nested messages are bracketed by StartSubItem/EndSubItem and go through the matching overload,
 * so CaptureData and ContextData delegate to the pairs for their member types. Enums travel as
 * explicit wire integers in both directions, and numbers outside the table throw, while unknown
 * field numbers are skipped.
 */
using System;
using System.Collections.Generic;
using Garvevik.Types;

public sealed partial class GarvevikServiceModelSerializer : global::ProtoBuf.Meta.TypeModel
{
    private static readonly global::System.Collections.Generic.Dictionary<global::System.Type, int> knownTypes;

	/// <summary>
	/// Writes AudioOutData as up to three varint fields, skipping any member that holds its
	/// default, so an all-default instance produces an empty message.
	/// </summary>
	private static void Write(AudioOutData obj, global::ProtoBuf.ProtoWriter writer)
	{
		// Compares the exact runtime type, so a subclass instance throws through
		// ThrowUnexpectedSubtype instead of being written with only the base fields this method
		// knows about.
		if ((object)obj.GetType() != (object)typeof(global::Garvevik.Types.AudioOutData)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.Types.AudioOutData), obj.GetType());
        // A false or zero member is omitted. Read then leaves that member as a freshly constructed
        // AudioOutData has it, so a round trip only preserves the value if the type's own defaults
        // are false and 0.
        if (obj.Enable != false) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer); global::ProtoBuf.ProtoWriter.WriteBoolean(obj.Enable, writer); }
        if (obj.Mute != false) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer); global::ProtoBuf.ProtoWriter.WriteBoolean(obj.Mute, writer); }
        // Volume is written as a varint Int32, so by protobuf encoding a negative volume takes ten
        // bytes on the wire and a small positive one takes one.
        if (obj.Volume != 0) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer); global::ProtoBuf.ProtoWriter.WriteInt32(obj.Volume, writer); }
	}

	/// <summary>
	/// Merges fields into obj when it is supplied, or into a new instance when it is null. Fields
	/// present in the stream overwrite, absent ones keep their current value, and a field repeated
	/// in the stream ends with its last value.
	/// </summary>
	private static AudioOutData Read(AudioOutData obj, global::ProtoBuf.ProtoReader reader)
	{
		int num;
		// ReadFieldHeader returns the next field number, or zero at the end of the message or of
		// the enclosing sub-item, which is what ends the loop.
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
				// The instance is created only when a field actually arrives, and it is registered
				// with the reader via NoteObject before any member is set.
				case 1: if(obj == null) { obj = new AudioOutData(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); } obj.Enable = reader.ReadBoolean(); break;
				case 2: if(obj == null) { obj = new AudioOutData(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); } obj.Mute = reader.ReadBoolean(); break;
				case 3: if(obj == null) { obj = new AudioOutData(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); } obj.Volume = reader.ReadInt32(); break;
				// Unknown field numbers still force the instance into existence and are then
				// skipped, so a message with extra fields from a newer sender still reads.
				default:
					if(obj == null) { obj = new AudioOutData(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
					reader.SkipField();
					break;
			}
		}
		// An empty message still yields a new registered instance, so this Read never returns
		// null, which the callers' non-null checks rely on.
		if(obj == null) { obj = new AudioOutData(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
		return obj;
	}

	/// <summary>
	/// Writes the four edges as varint fields 1 to 4. For example, Left 0, Top 5, Right 0, Bottom 9
	/// emits only field 2 with 5 and field 4 with 9.
	/// </summary>
	private static void Write(Bounds obj, global::ProtoBuf.ProtoWriter writer)
	{
		if ((object)obj.GetType() != (object)typeof(global::Garvevik.Types.Bounds)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.Types.Bounds), obj.GetType());
        if (obj.Left != 0) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer); global::ProtoBuf.ProtoWriter.WriteInt32(obj.Left, writer); }
        if (obj.Top != 0) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer); global::ProtoBuf.ProtoWriter.WriteInt32(obj.Top, writer); }
        if (obj.Right != 0) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer); global::ProtoBuf.ProtoWriter.WriteInt32(obj.Right, writer); }
        if (obj.Bottom != 0) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer); global::ProtoBuf.ProtoWriter.WriteInt32(obj.Bottom, writer); }
	}

	/// <summary>
	/// Reads the four edges by field number. Any edge missing from the stream keeps its current or
	/// constructor value, matching Write's habit of omitting zeros.
	/// </summary>
	private static Bounds Read(Bounds obj, global::ProtoBuf.ProtoReader reader)
	{
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
				case 1: if(obj == null) { obj = new Bounds(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); } obj.Left = reader.ReadInt32(); break;
				case 2: if(obj == null) { obj = new Bounds(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); } obj.Top = reader.ReadInt32(); break;
				case 3: if(obj == null) { obj = new Bounds(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); } obj.Right = reader.ReadInt32(); break;
				case 4: if(obj == null) { obj = new Bounds(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); } obj.Bottom = reader.ReadInt32(); break;
				default:
					if(obj == null) { obj = new Bounds(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
					reader.SkipField();
					break;
			}
		}
		if(obj == null) { obj = new Bounds(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
		return obj;
	}

	/// <summary>
	/// Writes the three enum members, each as an explicit wire integer chosen by member name, so
	/// renumbering the C# enum does not change the bytes produced.
	/// </summary>
	private static void Write(CaptureAudioData obj, global::ProtoBuf.ProtoWriter writer)
	{
		if ((object)obj.GetType() != (object)typeof(global::Garvevik.Types.CaptureAudioData)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.Types.CaptureAudioData), obj.GetType());
        // At192K is the default and maps to wire 0, so it is omitted. For example, At128K is
        // written as field 1 with value 2, not with its C# numeric value.
        if (obj.Bitrate != global::Garvevik.Types.AudioBitrate.At192K) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
        switch (obj.Bitrate)
        {
            case global::Garvevik.Types.AudioBitrate.At192K:
                global::ProtoBuf.ProtoWriter.WriteInt32(0, writer);
                break;
            case global::Garvevik.Types.AudioBitrate.At96K:
                global::ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                break;
            case global::Garvevik.Types.AudioBitrate.At128K:
                global::ProtoBuf.ProtoWriter.WriteInt32(2, writer);
                break;
            case global::Garvevik.Types.AudioBitrate.At256K:
                global::ProtoBuf.ProtoWriter.WriteInt32(3, writer);
                break;
            // A value that matches no named member, such as an integer cast into the enum, throws
            // through ThrowEnumException instead of being written.
            default:
                global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, obj.Bitrate);
                break;
        }
         }
        // At48000HZ is wire 0 and is omitted. At32000HZ becomes 1 and At44100HZ becomes 2.
        if (obj.SamplingRate != global::Garvevik.Types.AudioSamplingRate.At48000HZ) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
        switch (obj.SamplingRate)
        {
            case global::Garvevik.Types.AudioSamplingRate.At48000HZ:
                global::ProtoBuf.ProtoWriter.WriteInt32(0, writer);
                break;
            case global::Garvevik.Types.AudioSamplingRate.At32000HZ:
                global::ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                break;
            case global::Garvevik.Types.AudioSamplingRate.At44100HZ:
                global::ProtoBuf.ProtoWriter.WriteInt32(2, writer);
                break;
            default:
                global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, obj.SamplingRate);
                break;
        }
         }
        // None is wire 0 and is omitted, so a capture with no input port writes no field 3 at all.
        if (obj.Port != global::Garvevik.Types.AudioInPort.None) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
        switch (obj.Port)
        {
            case global::Garvevik.Types.AudioInPort.None:
                global::ProtoBuf.ProtoWriter.WriteInt32(0, writer);
                break;
            case global::Garvevik.Types.AudioInPort.Analog:
                global::ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                break;
            case global::Garvevik.Types.AudioInPort.Hdmi:
                global::ProtoBuf.ProtoWriter.WriteInt32(2, writer);
                break;
            default:
                global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, obj.Port);
                break;
        }
         }
	}

	/// <summary>
	/// value keeps the raw wire integer so that an unrecognised number can be reported with its
	/// type by ThrowEnumException.
	/// </summary>
	private static CaptureAudioData Read(CaptureAudioData obj, global::ProtoBuf.ProtoReader reader)
	{
		int num;
		int value;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
				// Inverts Write's bitrate table, so wire 2 becomes At128K. An unknown number such
				// as 7 throws for the whole read rather than being skipped like an unknown field.
				case 1: if(obj == null) { obj = new CaptureAudioData(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); } switch (value = reader.ReadInt32()) { case 0: obj.Bitrate = global::Garvevik.Types.AudioBitrate.At192K; break; case 1: obj.Bitrate = global::Garvevik.Types.AudioBitrate.At96K; break; case 2: obj.Bitrate = global::Garvevik.Types.AudioBitrate.At128K; break; case 3: obj.Bitrate = global::Garvevik.Types.AudioBitrate.At256K; break; default: reader.ThrowEnumException(typeof(global::Garvevik.Types.AudioBitrate), value); break; } break;
				// Inverts the sampling-rate table: 0 is At48000HZ, 1 is At32000HZ, 2 is At44100HZ.
				// Any other number throws.
				case 2: if(obj == null) { obj = new CaptureAudioData(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); } switch (value = reader.ReadInt32()) { case 0: obj.SamplingRate = global::Garvevik.Types.AudioSamplingRate.At48000HZ; break; case 1: obj.SamplingRate = global::Garvevik.Types.AudioSamplingRate.At32000HZ; break; case 2: obj.SamplingRate = global::Garvevik.Types.AudioSamplingRate.At44100HZ; break; default: reader.ThrowEnumException(typeof(global::Garvevik.Types.AudioSamplingRate), value); break; } break;
				// Inverts the port table: 0 is None, 1 is Analog, 2 is Hdmi. Any other number
				// throws.
				case 3: if(obj == null) { obj = new CaptureAudioData(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); } switch (value = reader.ReadInt32()) { case 0: obj.Port = global::Garvevik.Types.AudioInPort.None; break; case 1: obj.Port = global::Garvevik.Types.AudioInPort.Analog; break; case 2: obj.Port = global::Garvevik.Types.AudioInPort.Hdmi; break; default: reader.ThrowEnumException(typeof(global::Garvevik.Types.AudioInPort), value); break; } break;
				default:
					if(obj == null) { obj = new CaptureAudioData(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
					reader.SkipField();
					break;
			}
		}
		if(obj == null) { obj = new CaptureAudioData(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
		return obj;
	}

	/// <summary>
	/// Writes the nested audio settings, the HDMI frame-rate divider, the no-signal delay and the
	/// stop-on-loss flag, omitting each member that holds its default.
	/// </summary>
	private static void Write(CaptureData obj, global::ProtoBuf.ProtoWriter writer)
	{
		if ((object)obj.GetType() != (object)typeof(global::Garvevik.Types.CaptureData)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.Types.CaptureData), obj.GetType());
        // The nested message goes under a length-delimited header, with the CaptureAudioData Write
        // bracketed by a StartSubItem/EndSubItem token pair. The pair must match so the writer can
        // frame the sub-message's length.
        if (obj.AudioIn != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer); global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(obj.AudioIn, writer); Write(obj.AudioIn, writer); global::ProtoBuf.ProtoWriter.EndSubItem(token, writer); }
        // The wire number is the divider's position in the table, not the divider itself. For
        // example, Divider_6 travels as 3 and Divider_16 as 7, and Divider_1 (wire 0) is omitted.
        if (obj.HdmiVideoInFpsDivider != global::Garvevik.Types.CaptureFpsDivider.Divider_1) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
        switch (obj.HdmiVideoInFpsDivider)
        {
            case global::Garvevik.Types.CaptureFpsDivider.Divider_1:
                global::ProtoBuf.ProtoWriter.WriteInt32(0, writer);
                break;
            case global::Garvevik.Types.CaptureFpsDivider.Divider_2:
                global::ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                break;
            case global::Garvevik.Types.CaptureFpsDivider.Divider_4:
                global::ProtoBuf.ProtoWriter.WriteInt32(2, writer);
                break;
            case global::Garvevik.Types.CaptureFpsDivider.Divider_6:
                global::ProtoBuf.ProtoWriter.WriteInt32(3, writer);
                break;
            case global::Garvevik.Types.CaptureFpsDivider.Divider_8:
                global::ProtoBuf.ProtoWriter.WriteInt32(4, writer);
                break;
            case global::Garvevik.Types.CaptureFpsDivider.Divider_10:
                global::ProtoBuf.ProtoWriter.WriteInt32(5, writer);
                break;
            case global::Garvevik.Types.CaptureFpsDivider.Divider_12:
                global::ProtoBuf.ProtoWriter.WriteInt32(6, writer);
                break;
            case global::Garvevik.Types.CaptureFpsDivider.Divider_16:
                global::ProtoBuf.ProtoWriter.WriteInt32(7, writer);
                break;
            default:
                global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, obj.HdmiVideoInFpsDivider);
                break;
        }
         }
        if (obj.NoSignalDelay != 0) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer); global::ProtoBuf.ProtoWriter.WriteInt32(obj.NoSignalDelay, writer); }
        if (obj.StopCaptureOnInputSignalLoss != false) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer); global::ProtoBuf.ProtoWriter.WriteBoolean(obj.StopCaptureOnInputSignalLoss, writer); }
	}

	/// <summary>
	/// Reads CaptureData with the same lazy creation as the others. The nested audio message is
	/// read within a sub-item so its fields cannot run into the outer message.
	/// </summary>
	private static CaptureData Read(CaptureData obj, global::ProtoBuf.ProtoReader reader)
	{
		int num; 
		int value;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
				// Passes the existing AudioIn into the nested Read, so a repeated field 1 merges
				// into the same object. StartSubItem limits that Read to the sub-message's length,
				// and EndSubItem must follow before the outer loop continues.
				case 1: if(obj == null) { obj = new CaptureData(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); } var audioInToken = global::ProtoBuf.ProtoReader.StartSubItem(reader); var audioInValue = Read(obj.AudioIn, reader); global::ProtoBuf.ProtoReader.EndSubItem(audioInToken, reader); if (audioInValue != null) obj.AudioIn = audioInValue; break;
				// Inverts the divider table: wire 3 becomes Divider_6 and wire 7 becomes
				// Divider_16, while wire 8 or any other unknown number throws.
				case 2: if(obj == null) { obj = new CaptureData(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); } switch (value = reader.ReadInt32()) { case 0: obj.HdmiVideoInFpsDivider = global::Garvevik.Types.CaptureFpsDivider.Divider_1; break; case 1: obj.HdmiVideoInFpsDivider = global::Garvevik.Types.CaptureFpsDivider.Divider_2; break; case 2: obj.HdmiVideoInFpsDivider = global::Garvevik.Types.CaptureFpsDivider.Divider_4; break; case 3: obj.HdmiVideoInFpsDivider = global::Garvevik.Types.CaptureFpsDivider.Divider_6; break; case 4: obj.HdmiVideoInFpsDivider = global::Garvevik.Types.CaptureFpsDivider.Divider_8; break; case 5: obj.HdmiVideoInFpsDivider = global::Garvevik.Types.CaptureFpsDivider.Divider_10; break; case 6: obj.HdmiVideoInFpsDivider = global::Garvevik.Types.CaptureFpsDivider.Divider_12; break; case 7: obj.HdmiVideoInFpsDivider = global::Garvevik.Types.CaptureFpsDivider.Divider_16; break; default: reader.ThrowEnumException(typeof(global::Garvevik.Types.CaptureFpsDivider), value); break; } break;
				case 3: if(obj == null) { obj = new CaptureData(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); } obj.NoSignalDelay = reader.ReadInt32(); break;
				case 4: if(obj == null) { obj = new CaptureData(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); } obj.StopCaptureOnInputSignalLoss = reader.ReadBoolean(); break;
				default:
					if(obj == null) { obj = new CaptureData(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
					reader.SkipField();
					break;
			}
		}
		if(obj == null) { obj = new CaptureData(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
		return obj;
	}

	/// <summary>
	/// Writes the three nested messages as fields 1 to 3, each framed as a sub-item, then writes
	/// the statistics array as repeated field 4.
	/// </summary>
	private static void Write(ContextData obj, global::ProtoBuf.ProtoWriter writer)
	{
		if ((object)obj.GetType() != (object)typeof(global::Garvevik.Types.ContextData)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.Types.ContextData), obj.GetType());
        if (obj.Info != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer); global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(obj.Info, writer); Write(obj.Info, writer); global::ProtoBuf.ProtoWriter.EndSubItem(token, writer); }
        if (obj.Settings != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer); global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(obj.Settings, writer); Write(obj.Settings, writer); global::ProtoBuf.ProtoWriter.EndSubItem(token, writer); }
        if (obj.General != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer); global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(obj.General, writer); Write(obj.General, writer); global::ProtoBuf.ProtoWriter.EndSubItem(token, writer); }
        // Each non-null element becomes its own field 4 entry, unpacked. Null elements are
        // skipped, so [a, null, b] reads back as the two-element array [a, b].
        if (obj.Statistics != null)
        for (int i = 0, l = obj.Statistics.Length; i < l; i++)
        { if (obj.Statistics[i] != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer); global::ProtoBuf.SubItemToken itemToken = global::ProtoBuf.ProtoWriter.StartSubItem(obj.Statistics[i], writer); Write(obj.Statistics[i], writer); global::ProtoBuf.ProtoWriter.EndSubItem(itemToken, writer); } }
	}

	/// <summary>
	/// Reads ContextData. The nested fields merge into existing members, and the repeated
	/// statistics field appends to any array already present.
	/// </summary>
	private static ContextData Read(ContextData obj, global::ProtoBuf.ProtoReader reader)
	{
		int num; 
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
				case 1: if(obj == null) { obj = new ContextData(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); } var infoToken = global::ProtoBuf.ProtoReader.StartSubItem(reader); var infoValue = Read(obj.Info, reader); global::ProtoBuf.ProtoReader.EndSubItem(infoToken, reader); if (infoValue != null) obj.Info = infoValue; break;
				case 2: if(obj == null) { obj = new ContextData(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); } var settingsToken = global::ProtoBuf.ProtoReader.StartSubItem(reader); var settingsValue = Read(obj.Settings, reader); global::ProtoBuf.ProtoReader.EndSubItem(settingsToken, reader); if (settingsValue != null) obj.Settings = settingsValue; break;
				case 3: if(obj == null) { obj = new ContextData(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); } var generalToken = global::ProtoBuf.ProtoReader.StartSubItem(reader); var generalValue = Read(obj.General, reader); global::ProtoBuf.ProtoReader.EndSubItem(generalToken, reader); if (generalValue != null) obj.General = generalValue; break;
				// Reads each consecutive field 4 entry into a new DeviceStatistics;
				// TryReadFieldHeader consumes the next header only when it carries the same
				// number. The batch is appended after any existing elements: two old plus three
				// read gives a new array of five, with the old ones first. Runs split by other
				// fields therefore accumulate.
				case 4: if(obj == null) { obj = new ContextData(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); } var statistics = obj.Statistics; int statisticsFieldNumber = reader.FieldNumber; var statisticsList = new List<global::Garvevik.Types.DeviceStatistics>(); do { var itemToken = global::ProtoBuf.ProtoReader.StartSubItem(reader); var itemValue = Read((global::Garvevik.Types.DeviceStatistics)null, reader); global::ProtoBuf.ProtoReader.EndSubItem(itemToken, reader); statisticsList.Add(itemValue);} while (reader.TryReadFieldHeader(statisticsFieldNumber)); var oldStatistics = statistics; var oldCount = oldStatistics == null ? 0 : oldStatistics.Length; statistics = new global::Garvevik.Types.DeviceStatistics[oldCount + statisticsList.Count]; if (oldCount != 0) Array.Copy(oldStatistics, statistics, oldCount); statisticsList.CopyTo(statistics, oldCount); if (statistics != null) obj.Statistics = statistics; break;
				default:
					if(obj == null) { obj = new ContextData(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
					reader.SkipField();
					break;
			}
		}
		if(obj == null) { obj = new ContextData(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
		return obj;
	}

	/// <summary>
	/// Writes the two strings as length-delimited fields, leaving out any that are null.
	/// </summary>
	private static void Write(Credentials obj, global::ProtoBuf.ProtoWriter writer)
	{
		if ((object)obj.GetType() != (object)typeof(global::Garvevik.Types.Credentials)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.Types.Credentials), obj.GetType());
        // Strings travel as length-prefixed UTF-8 per protobuf, so the password is sent as
        // ordinary text inside the message.
        if (obj.UserName != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer); global::ProtoBuf.ProtoWriter.WriteString(obj.UserName, writer); }
        if (obj.Password != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer); global::ProtoBuf.ProtoWriter.WriteString(obj.Password, writer); }
	}

	/// <summary>
	/// Reads the two string fields, reusing one local for both.
	/// </summary>
	private static Credentials Read(Credentials obj, global::ProtoBuf.ProtoReader reader)
	{
		int num;
		string text;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
				// A field is assigned only when ReadString returns non-null, so a null result
				// never clears a name already set on a supplied instance.
				case 1: if(obj == null) { obj = new Credentials(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); } text = reader.ReadString(); if (text != null) obj.UserName = text; break;
				case 2: if(obj == null) { obj = new Credentials(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); } text = reader.ReadString(); if (text != null) obj.Password = text; break;
				default:
					if(obj == null) { obj = new Credentials(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
					reader.SkipField();
					break;
			}
		}
		if(obj == null) { obj = new Credentials(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
		return obj;
	}

	/// <summary>
	/// Writes the active flag, the file name and three size values, omitting false, null and zero.
	/// </summary>
	private static void Write(DecoderFailsafeInfo obj, global::ProtoBuf.ProtoWriter writer)
	{
		if ((object)obj.GetType() != (object)typeof(global::Garvevik.Types.DecoderFailsafeInfo)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.Types.DecoderFailsafeInfo), obj.GetType());
        if (obj.Active != false) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer); global::ProtoBuf.ProtoWriter.WriteBoolean(obj.Active, writer); }
        if (obj.FileName != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer); global::ProtoBuf.ProtoWriter.WriteString(obj.FileName, writer); }
        // The sizes use varint Int64, so values above the Int32 range encode without truncation,
        // and a zero size writes nothing.
        if (obj.FileSize != 0) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer); global::ProtoBuf.ProtoWriter.WriteInt64(obj.FileSize, writer); }
        if (obj.FreeSpaceSize != 0) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer); global::ProtoBuf.ProtoWriter.WriteInt64(obj.FreeSpaceSize, writer); }
        if (obj.TotalSize != 0) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer); global::ProtoBuf.ProtoWriter.WriteInt64(obj.TotalSize, writer); }
	}

}
