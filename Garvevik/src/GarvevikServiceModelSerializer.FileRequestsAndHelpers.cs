/*
 * Provides handwritten protobuf-net serialization for the service messages. Each Write emits the
 * non-null members as numbered fields; each Read merges fields from the stream into a
 * caller-supplied instance or a new one. Every Read loops on ReadFieldHeader until it returns 0,
 * dispatches by field number and skips unknown fields. If no field arrives it still creates an
 * object, so these readers never return null. Nested objects are framed by StartSubItem/EndSubItem
 * pairs that must balance, and repeated fields are consumed as runs of one field number by helpers
 * shared across the response types.
 */
using System.Collections.Generic;
using Garvevik.Types;
using Garvevik.WebServiceModel;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class GarvevikServiceModelSerializer : TypeModel
{
	/// <summary>
	/// value may be an existing instance to merge into, or null to have one created.
	/// </summary>
	private static DeleteFileResponse Read(DeleteFileResponse value, ProtoReader reader)
	{
		int field;
		// ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends the
		// loop.
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			// The object is created only when the first field arrives, so a caller-supplied
			// instance is updated in place. NoteObject registers the new object with the reader as
			// soon as it is constructed.
			if (value == null)
			{
				value = new DeleteFileResponse();
				ProtoReader.NoteObject(value, reader);
			}
			switch (field)
			{
				case 1:
					value.ContextData = ReadContextData(value.ContextData, reader) ?? value.ContextData;
					break;
				case 2:
					// ReadResults returns a collection only when it had to create one. Otherwise
					// it has already appended into value.Results and returns null, so the
					// assignment is skipped.
					ResultCollection results = ReadResults(value.Results, reader);
					if (results != null)
					{
						value.Results = results;
					}
					break;
				// Unknown field numbers are skipped so the remaining fields of the message still
				// parse.
				default:
					reader.SkipField();
					break;
			}
		}
		// A message with no fields at all still yields an instance here.
		if (value == null)
		{
			value = new DeleteFileResponse();
			ProtoReader.NoteObject(value, reader);
		}
		return value;
	}

	/// <summary>
	/// DeleteFiles has no members, so only the exact-type check runs and the message body stays
	/// empty.
	/// </summary>
	private static void Write(DeleteFiles value, ProtoWriter writer)
	{
		CheckExactType(value, typeof(DeleteFiles));
	}

	private static DeleteFiles Read(DeleteFiles value, ProtoReader reader)
	{
		// Any fields present are skipped, but the object is still created and registered.
		while (reader.ReadFieldHeader() > 0)
		{
			if (value == null)
			{
				value = new DeleteFiles();
				ProtoReader.NoteObject(value, reader);
			}
			reader.SkipField();
		}
		if (value == null)
		{
			value = new DeleteFiles();
			ProtoReader.NoteObject(value, reader);
		}
		return value;
	}

	private static void Write(DeleteFilesResponse value, ProtoWriter writer)
	{
		// Field numbers 1 and 2 must match the cases in the matching Read below.
		CheckExactType(value, typeof(DeleteFilesResponse));
		WriteContextData(1, value.ContextData, writer);
		WriteResults(2, value.Results, writer);
	}

	private static DeleteFilesResponse Read(DeleteFilesResponse value, ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			if (value == null)
			{
				value = new DeleteFilesResponse();
				ProtoReader.NoteObject(value, reader);
			}
			switch (field)
			{
				case 1:
					value.ContextData = ReadContextData(value.ContextData, reader) ?? value.ContextData;
					break;
				case 2:
					ResultCollection results = ReadResults(value.Results, reader);
					if (results != null)
					{
						value.Results = results;
					}
					break;
				default:
					reader.SkipField();
					break;
			}
		}
		if (value == null)
		{
			value = new DeleteFilesResponse();
			ProtoReader.NoteObject(value, reader);
		}
		return value;
	}

	private static void Write(DeleteUserRequest value, ProtoWriter writer)
	{
		CheckExactType(value, typeof(DeleteUserRequest));
		// A null Username writes nothing, and on reading the field is then absent, so Username
		// stays as it was.
		if (value.Username != null)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
			ProtoWriter.WriteString(value.Username, writer);
		}
	}

	private static DeleteUserRequest Read(DeleteUserRequest value, ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			if (value == null)
			{
				value = new DeleteUserRequest();
				ProtoReader.NoteObject(value, reader);
			}
			// Field 1 is the only known field; every other number is skipped.
			if (field == 1)
			{
				string username = reader.ReadString();
				if (username != null)
				{
					value.Username = username;
				}
			}
			else
			{
				reader.SkipField();
			}
		}
		if (value == null)
		{
			value = new DeleteUserRequest();
			ProtoReader.NoteObject(value, reader);
		}
		return value;
	}

	private static void Write(EndFileUpload value, ProtoWriter writer)
	{
		CheckExactType(value, typeof(EndFileUpload));
		// Same single optional string field as DeleteUserRequest, here field 1 for SessionKey.
		if (value.SessionKey != null)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
			ProtoWriter.WriteString(value.SessionKey, writer);
		}
	}

	private static EndFileUpload Read(EndFileUpload value, ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			if (value == null)
			{
				value = new EndFileUpload();
				ProtoReader.NoteObject(value, reader);
			}
			if (field == 1)
			{
				string sessionKey = reader.ReadString();
				if (sessionKey != null)
				{
					value.SessionKey = sessionKey;
				}
			}
			else
			{
				reader.SkipField();
			}
		}
		if (value == null)
		{
			value = new EndFileUpload();
			ProtoReader.NoteObject(value, reader);
		}
		return value;
	}

	private static void Write(EndFileUploadResponse value, ProtoWriter writer)
	{
		CheckExactType(value, typeof(EndFileUploadResponse));
		// Written in field order 1 then 2, with each helper writing nothing for a null member.
		WriteContextData(1, value.ContextData, writer);
		WriteResults(2, value.Results, writer);
	}

	private static EndFileUploadResponse Read(EndFileUploadResponse value, ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			if (value == null)
			{
				value = new EndFileUploadResponse();
				ProtoReader.NoteObject(value, reader);
			}
			switch (field)
			{
				case 1:
					// The current ContextData is passed in, and the result of ?? keeps it whenever
					// the read returns null.
					value.ContextData = ReadContextData(value.ContextData, reader) ?? value.ContextData;
					break;
				case 2:
					ResultCollection results = ReadResults(value.Results, reader);
					if (results != null)
					{
						value.Results = results;
					}
					break;
				default:
					reader.SkipField();
					break;
			}
		}
		if (value == null)
		{
			value = new EndFileUploadResponse();
			ProtoReader.NoteObject(value, reader);
		}
		return value;
	}

	private static void Write(FriendlyNameRequestResponse value, ProtoWriter writer)
	{
		CheckExactType(value, typeof(FriendlyNameRequestResponse));
		// The status is written length-delimited: StartSubItem opens the nested message, the
		// ResponseStatus overload writes its fields, and EndSubItem closes it with the same token.
		ServiceStack.ResponseStatus status = value.ResponseStatus;
		if (status != null)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
			SubItemToken token = ProtoWriter.StartSubItem(status, writer);
			Write(status, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
		// Field 2 goes through the shared helper and is skipped when null; field 3 follows.
		WriteResult(2, value.Result, writer);
		if (value.FriendlyName != null)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
			ProtoWriter.WriteString(value.FriendlyName, writer);
		}
	}

	private static FriendlyNameRequestResponse Read(FriendlyNameRequestResponse value, ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			if (value == null)
			{
				value = new FriendlyNameRequestResponse();
				ProtoReader.NoteObject(value, reader);
			}
			SubItemToken token;
			switch (field)
			{
				case 1:
					// Reading mirrors the write. The sub-item is opened, read into the current
					// ResponseStatus, then closed, and the result is kept only if it is non-null.
					token = ProtoReader.StartSubItem(reader);
					ServiceStack.ResponseStatus status = Read(value.ResponseStatus, reader);
					ProtoReader.EndSubItem(token, reader);
					if (status != null)
					{
						value.ResponseStatus = status;
					}
					break;
				case 2:
					// Result is read inline here rather than through a helper. The current
					// value.Result is passed in, so a second field-2 occurrence goes to the same
					// object.
					token = ProtoReader.StartSubItem(reader);
					Result result = Read(value.Result, reader);
					ProtoReader.EndSubItem(token, reader);
					if (result != null)
					{
						value.Result = result;
					}
					break;
				case 3:
					string friendlyName = reader.ReadString();
					if (friendlyName != null)
					{
						value.FriendlyName = friendlyName;
					}
					break;
				default:
					reader.SkipField();
					break;
			}
		}
		if (value == null)
		{
			value = new FriendlyNameRequestResponse();
			ProtoReader.NoteObject(value, reader);
		}
		return value;
	}

	/// <summary>
	/// An empty request: no fields are written, and the reader creates the object regardless of
	/// content.
	/// </summary>
	private static void Write(GetAllDecodeStreams value, ProtoWriter writer)
	{
		CheckExactType(value, typeof(GetAllDecodeStreams));
	}

	private static GetAllDecodeStreams Read(GetAllDecodeStreams value, ProtoReader reader)
	{
		while (reader.ReadFieldHeader() > 0)
		{
			if (value == null)
			{
				value = new GetAllDecodeStreams();
				ProtoReader.NoteObject(value, reader);
			}
			reader.SkipField();
		}
		if (value == null)
		{
			value = new GetAllDecodeStreams();
			ProtoReader.NoteObject(value, reader);
		}
		return value;
	}

	private static void Write(GetAllDecodeStreamsResponse value, ProtoWriter writer)
	{
		CheckExactType(value, typeof(GetAllDecodeStreamsResponse));
		// Each entry becomes its own field-1 sub-message, in the dictionary's enumeration order.
		// Null or empty dictionaries write no field-1 entries, so reading gives a null Streams.
		if (value.Streams != null)
		{
			foreach (KeyValuePair<DecodeStreamId, DecodeStreamData> pair in value.Streams)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				SubItemToken token = ProtoWriter.StartSubItem(null, writer);
				Write(pair, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
		}
		WriteResult(2, value.Result, writer);
	}

	private static GetAllDecodeStreamsResponse Read(GetAllDecodeStreamsResponse value, ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			if (value == null)
			{
				value = new GetAllDecodeStreamsResponse();
				ProtoReader.NoteObject(value, reader);
			}
			switch (field)
			{
				case 1:
					// An existing dictionary is filled in place. A new one is assigned to Streams
					// only if it was created here, following the same pattern as ReadResults.
					Dictionary<DecodeStreamId, DecodeStreamData> streams = value.Streams;
					bool created = streams == null;
					if (created)
					{
						streams = new Dictionary<DecodeStreamId, DecodeStreamData>();
					}
					// The field number is kept so TryReadFieldHeader continues only while the next
					// header repeats it. For example, headers 1,1,2 read two pairs here and leave
					// field 2 to the outer loop.
					int fieldNumber = reader.FieldNumber;
					do
					{
						SubItemToken token = ProtoReader.StartSubItem(reader);
						// Each pair is read from a default KeyValuePair. It is then added through
						// ICollection, which uses the dictionary's Add, so a key seen twice throws
						// instead of overwriting.
						KeyValuePair<DecodeStreamId, DecodeStreamData> pair = Read(default(KeyValuePair<DecodeStreamId, DecodeStreamData>), reader);
						ProtoReader.EndSubItem(token, reader);
						((ICollection<KeyValuePair<DecodeStreamId, DecodeStreamData>>)streams).Add(pair);
					}
					while (reader.TryReadFieldHeader(fieldNumber));
					if (created)
					{
						value.Streams = streams;
					}
					break;
				case 2:
					// Result is typed DeviceResult; ReadDeviceResult handles the cast through the
					// base reader.
					DeviceResult result = ReadDeviceResult(value.Result, reader);
					if (result != null)
					{
						value.Result = result;
					}
					break;
				default:
					reader.SkipField();
					break;
			}
		}
		if (value == null)
		{
			value = new GetAllDecodeStreamsResponse();
			ProtoReader.NoteObject(value, reader);
		}
		return value;
	}

	private static void Write(GetAllUsersRequest value, ProtoWriter writer)
	{
		// No members; only the exact-type check is run.
		CheckExactType(value, typeof(GetAllUsersRequest));
	}

	private static GetAllUsersRequest Read(GetAllUsersRequest value, ProtoReader reader)
	{
		while (reader.ReadFieldHeader() > 0)
		{
			if (value == null)
			{
				value = new GetAllUsersRequest();
				ProtoReader.NoteObject(value, reader);
			}
			reader.SkipField();
		}
		if (value == null)
		{
			value = new GetAllUsersRequest();
			ProtoReader.NoteObject(value, reader);
		}
		return value;
	}

	private static void Write(GetAudioCapture value, ProtoWriter writer)
	{
		// No members; only the exact-type check is run.
		CheckExactType(value, typeof(GetAudioCapture));
	}

	private static GetAudioCapture Read(GetAudioCapture value, ProtoReader reader)
	{
		while (reader.ReadFieldHeader() > 0)
		{
			if (value == null)
			{
				value = new GetAudioCapture();
				ProtoReader.NoteObject(value, reader);
			}
			reader.SkipField();
		}
		if (value == null)
		{
			value = new GetAudioCapture();
			ProtoReader.NoteObject(value, reader);
		}
		return value;
	}

	private static void Write(GetAudioCaptureResponse value, ProtoWriter writer)
	{
		CheckExactType(value, typeof(GetAudioCaptureResponse));
		// Data is framed as a sub-message under field 1 like the other nested members, and Result
		// follows as field 2.
		CaptureAudioData data = value.Data;
		if (data != null)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
			SubItemToken token = ProtoWriter.StartSubItem(data, writer);
			Write(data, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
		WriteResult(2, value.Result, writer);
	}

	/// <summary>
	/// The writers only know the members of the exact declared type, so an instance of a subclass
	/// is rejected through ThrowUnexpectedSubtype. value must not be null, because GetType is
	/// called on it.
	/// </summary>
	private static void CheckExactType(object value, System.Type expected)
	{
		if (value.GetType() != expected)
		{
			TypeModel.ThrowUnexpectedSubtype(expected, value.GetType());
		}
	}

	/// <summary>
	/// Writes contextData as a length-delimited sub-message under fieldNumber, or nothing when it
	/// is null.
	/// </summary>
	private static void WriteContextData(int fieldNumber, ContextData contextData, ProtoWriter writer)
	{
		if (contextData != null)
		{
			ProtoWriter.WriteFieldHeader(fieldNumber, WireType.String, writer);
			SubItemToken token = ProtoWriter.StartSubItem(contextData, writer);
			Write(contextData, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
	}

	/// <summary>
	/// Same framing as WriteContextData, but for a single Result.
	/// </summary>
	private static void WriteResult(int fieldNumber, Result result, ProtoWriter writer)
	{
		if (result != null)
		{
			ProtoWriter.WriteFieldHeader(fieldNumber, WireType.String, writer);
			SubItemToken token = ProtoWriter.StartSubItem(result, writer);
			Write(result, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
	}

	/// <summary>
	/// Every element is written under the same fieldNumber, so a collection of 3 becomes 3 field-2
	/// sub-messages. Null or empty collections write nothing.
	/// </summary>
	private static void WriteResults(int fieldNumber, ResultCollection results, ProtoWriter writer)
	{
		if (results != null)
		{
			foreach (Result result in results)
			{
				ProtoWriter.WriteFieldHeader(fieldNumber, WireType.String, writer);
				SubItemToken token = ProtoWriter.StartSubItem(result, writer);
				Write(result, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
		}
	}

	/// <summary>
	/// The caller must already have read the field header. This method frames the nested read and
	/// returns whatever the ContextData reader produced for existing.
	/// </summary>
	private static ContextData ReadContextData(ContextData existing, ProtoReader reader)
	{
		SubItemToken token = ProtoReader.StartSubItem(reader);
		ContextData contextData = Read(existing, reader);
		ProtoReader.EndSubItem(token, reader);
		return contextData;
	}

	/// <summary>
	/// Goes through the base Result reader. That reader must return a DeviceResult here, or the
	/// cast back throws InvalidCastException.
	/// </summary>
	private static DeviceResult ReadDeviceResult(DeviceResult existing, ProtoReader reader)
	{
		SubItemToken token = ProtoReader.StartSubItem(reader);
		DeviceResult result = (DeviceResult)Read((Result)existing, reader);
		ProtoReader.EndSubItem(token, reader);
		return result;
	}

	/// <summary>
	/// Called right after a results field header. It reads that item and any directly following
	/// items with the same number into existing, or into a new collection when existing is null.
	/// </summary>
	private static ResultCollection ReadResults(ResultCollection existing, ProtoReader reader)
	{
		ResultCollection results = existing ?? new ResultCollection();
		int fieldNumber = reader.FieldNumber;
		do
		{
			SubItemToken token = ProtoReader.StartSubItem(reader);
			// Each item is read into a fresh Result and is not merged into an existing element.
			Result result = Read((Result)null, reader);
			ProtoReader.EndSubItem(token, reader);
			results.Add(result);
		}
		while (reader.TryReadFieldHeader(fieldNumber));
		// Returns the collection only if it was created here. For example, with headers 2,1,2 and
		// Results null, the first call creates the collection with one item and returns it. The
		// second call appends a second item to that collection and returns null.
		return existing == null ? results : null;
	}
}
