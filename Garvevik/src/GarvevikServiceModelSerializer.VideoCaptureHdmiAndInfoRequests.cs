/*
 * Encodes and decodes several web-service request and response messages in the protobuf wire
 * format through protobuf-net's ProtoWriter and ProtoReader, with one static Write and one static
 * Read overload per message type. Each Write rejects derived types, then emits only the fields
 * that are not null or default, each under a fixed field number, and recurses into another Write
 * overload for nested messages between StartSubItem and EndSubItem. Each Read loops over field
 * headers, creates its target lazily and registers it with NoteObject, merges nested messages into
 * the existing property values, and skips unknown field numbers. Enum members are mapped to wire
 * integers by explicit switches, so adding an enum member needs a new case on both the writing and
 * the reading side.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class GarvevikServiceModelSerializer : ProtoBuf.Meta.TypeModel {
	/// <summary>
	/// Fills the given instance, or a new one when a is null, from the current message; only field
	/// 1 (Role) is understood and every other field number is skipped.
	/// </summary>
	private static global::Garvevik.WebServiceModel.GetUserRoleRequestResponse Read(global::Garvevik.WebServiceModel.GetUserRoleRequestResponse a, ProtoBuf.ProtoReader b) {
		// Holds the decoded role between the wire read and the property assignment; it is only set
		// inside the field 1 case.
		global::Garvevik.Types.UserRole d = default(global::Garvevik.Types.UserRole);
		int c;
		// ReadFieldHeader returns 0 or less at the end of the message or of the enclosing
		// sub-item, which ends the loop.
		while ((c = b.ReadFieldHeader()) > 0) {
			switch (c) {
				case 1:{
					// The target is created only once a field is actually present and is
					// registered with the reader before any value is applied, so later fields land
					// on the same registered instance.
					if ((object)a == null) {
						global::Garvevik.WebServiceModel.GetUserRoleRequestResponse newObj = new global::Garvevik.WebServiceModel.GetUserRoleRequestResponse();
						ProtoReader.NoteObject(newObj, b);
						a = newObj;
					}
				int num = b.ReadInt32();
				// Wire integers map to roles by position: 0 Administrator, 1 Operator, 2 User, 3
				// NotLogged; for example a stored 2 becomes User.
				switch (num) {
					case 0:
						d = global::Garvevik.Types.UserRole.Administrator;
						break;
					case 1:
						d = global::Garvevik.Types.UserRole.Operator;
						break;
					case 2:
						d = global::Garvevik.Types.UserRole.User;
						break;
					case 3:
						d = global::Garvevik.Types.UserRole.NotLogged;
						break;
					default:
						// Any other integer, such as 4 or -1, is rejected by an exception from the
						// reader instead of being stored as an unnamed enum value.
						b.ThrowEnumException(typeof(global::Garvevik.Types.UserRole), num);
						break;
				}
				// If field 1 appears more than once, each occurrence overwrites Role, so the last
				// one wins.
				a.Role = d;
				continue;
		}
		default:{
			if ((object)a == null) {
				global::Garvevik.WebServiceModel.GetUserRoleRequestResponse newObj = new global::Garvevik.WebServiceModel.GetUserRoleRequestResponse();
				ProtoReader.NoteObject(newObj, b);
				a = newObj;
			}
			// Unknown fields are consumed whole so that the next ReadFieldHeader starts on a field
			// boundary; the object is still created, so a message with only unknown fields yields
			// a non-null result.
			b.SkipField();
			continue;
		}
		}
	}
	// Reached when the message had no fields at all; the method therefore never returns null, even
	// for zero-length input.
	if ((object)a == null) {
		global::Garvevik.WebServiceModel.GetUserRoleRequestResponse newObj = new global::Garvevik.WebServiceModel.GetUserRoleRequestResponse();
		ProtoReader.NoteObject(newObj, b);
		a = newObj;
	}
	return a;
  }
	/// <summary>
	/// GetVideoCapture has no serialized fields, so an instance encodes to an empty message body; a
	/// must be non-null, because GetType on null throws.
	/// </summary>
	private static void Write(global::Garvevik.WebServiceModel.GetVideoCapture a, ProtoBuf.ProtoWriter b) {
		// The exact-type comparison means a derived instance is refused with an exception; only
		// this exact type is ever encoded by this overload.
		if (a.GetType() != typeof(global::Garvevik.WebServiceModel.GetVideoCapture)) {
			TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.WebServiceModel.GetVideoCapture), a.GetType());
		}
  }
	/// <summary>
	/// Every field number is unknown here and skipped, so the only effect is producing an instance,
	/// either the one passed in or a new one.
	/// </summary>
	private static global::Garvevik.WebServiceModel.GetVideoCapture Read(global::Garvevik.WebServiceModel.GetVideoCapture a, ProtoBuf.ProtoReader b) {
		int c;
		while ((c = b.ReadFieldHeader()) > 0) {
			switch (c) {
				default:{
			if ((object)a == null) {
				global::Garvevik.WebServiceModel.GetVideoCapture newObj = new global::Garvevik.WebServiceModel.GetVideoCapture();
				ProtoReader.NoteObject(newObj, b);
				a = newObj;
			}
			b.SkipField();
			continue;
		}
		}
	}
	if ((object)a == null) {
		global::Garvevik.WebServiceModel.GetVideoCapture newObj = new global::Garvevik.WebServiceModel.GetVideoCapture();
		ProtoReader.NoteObject(newObj, b);
		a = newObj;
	}
	return a;
  }
	/// <summary>
	/// Encodes FpsDivider as field 1 (varint), Result as field 2 (length-delimited sub-message) and
	/// NoSignalDelay as field 3 (varint); each is left out when it holds its default.
	/// </summary>
	private static void Write(global::Garvevik.WebServiceModel.GetVideoCaptureResponse a, ProtoBuf.ProtoWriter b) {
		if (a.GetType() != typeof(global::Garvevik.WebServiceModel.GetVideoCaptureResponse)) {
			TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.WebServiceModel.GetVideoCaptureResponse), a.GetType());
		}
		// Divider_1 is treated as the default and not written; on reading, an absent field 1
		// leaves FpsDivider at whatever value the newly created or passed-in object already has.
		if (a.FpsDivider != global::Garvevik.Types.CaptureFpsDivider.Divider_1) {
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
			// Members map to wire integers by position in this switch: Divider_1 0, Divider_2 1,
			// Divider_4 2, Divider_6 3, Divider_8 4, Divider_10 5, Divider_12 6, Divider_16 7; for
			// example Divider_8 is written as 4.
			switch (a.FpsDivider) {
				case global::Garvevik.Types.CaptureFpsDivider.Divider_1:
					ProtoWriter.WriteInt32(0, b);
				break;
				case global::Garvevik.Types.CaptureFpsDivider.Divider_2:
					ProtoWriter.WriteInt32(1, b);
				break;
				case global::Garvevik.Types.CaptureFpsDivider.Divider_4:
					ProtoWriter.WriteInt32(2, b);
				break;
				case global::Garvevik.Types.CaptureFpsDivider.Divider_6:
					ProtoWriter.WriteInt32(3, b);
				break;
				case global::Garvevik.Types.CaptureFpsDivider.Divider_8:
					ProtoWriter.WriteInt32(4, b);
				break;
				case global::Garvevik.Types.CaptureFpsDivider.Divider_10:
					ProtoWriter.WriteInt32(5, b);
				break;
				case global::Garvevik.Types.CaptureFpsDivider.Divider_12:
					ProtoWriter.WriteInt32(6, b);
				break;
				case global::Garvevik.Types.CaptureFpsDivider.Divider_16:
					ProtoWriter.WriteInt32(7, b);
				break;
				default:
					// A value that is none of the eight listed members causes an exception through
					// the writer rather than writing an unmapped number.
					ProtoWriter.ThrowEnumException(b, a.FpsDivider);
				break;
			}
		}
		if (a.Result != null) {
			ProtoWriter.WriteFieldHeader(2, WireType.String, b);
			// The token returned here must be passed to EndSubItem, which closes the
			// length-delimited block that holds the nested message.
			SubItemToken token = ProtoWriter.StartSubItem(a.Result, b);
			// The cast chooses the Write overload for Types.Result, so the property value is
			// encoded with that type's field layout.
			Write((global::Garvevik.Types.Result)a.Result, b);
			ProtoWriter.EndSubItem(token, b);
		}
		// A delay of 0 is omitted; any nonzero value, including negatives, is written as a 32-bit
		// varint.
		if (a.NoSignalDelay != default(int)) {
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, b);
			ProtoWriter.WriteInt32((int)a.NoSignalDelay, b);
		}
  }
	/// <summary>
	/// Fills the given instance, or a new one, from fields 1 to 3 and skips any other field number.
	/// </summary>
	private static global::Garvevik.WebServiceModel.GetVideoCaptureResponse Read(global::Garvevik.WebServiceModel.GetVideoCaptureResponse a, ProtoBuf.ProtoReader b) {
		// Carries the decoded divider from the switch to the property assignment; it is only set
		// inside the field 1 case.
		global::Garvevik.Types.CaptureFpsDivider d = default(global::Garvevik.Types.CaptureFpsDivider);
		int c;
		while ((c = b.ReadFieldHeader()) > 0) {
			switch (c) {
				case 1:{
					if ((object)a == null) {
						global::Garvevik.WebServiceModel.GetVideoCaptureResponse newObj = new global::Garvevik.WebServiceModel.GetVideoCaptureResponse();
						ProtoReader.NoteObject(newObj, b);
						a = newObj;
					}
				int num = b.ReadInt32();
				// Inverse of the writer's mapping; for example a stored 5 becomes Divider_10, and
				// a value such as 8 causes an exception.
				switch (num) {
					case 0:
						d = global::Garvevik.Types.CaptureFpsDivider.Divider_1;
						break;
					case 1:
						d = global::Garvevik.Types.CaptureFpsDivider.Divider_2;
						break;
					case 2:
						d = global::Garvevik.Types.CaptureFpsDivider.Divider_4;
						break;
					case 3:
						d = global::Garvevik.Types.CaptureFpsDivider.Divider_6;
						break;
					case 4:
						d = global::Garvevik.Types.CaptureFpsDivider.Divider_8;
						break;
					case 5:
						d = global::Garvevik.Types.CaptureFpsDivider.Divider_10;
						break;
					case 6:
						d = global::Garvevik.Types.CaptureFpsDivider.Divider_12;
						break;
					case 7:
						d = global::Garvevik.Types.CaptureFpsDivider.Divider_16;
						break;
					default:
						b.ThrowEnumException(typeof(global::Garvevik.Types.CaptureFpsDivider), num);
						break;
				}
				a.FpsDivider = d;
				continue;
		}
		case 2:{
					if ((object)a == null) {
						global::Garvevik.WebServiceModel.GetVideoCaptureResponse newObj = new global::Garvevik.WebServiceModel.GetVideoCaptureResponse();
						ProtoReader.NoteObject(newObj, b);
						a = newObj;
					}
					// The current Result is passed into Read so a nested message can merge into an
					// existing object; when it is null, Read creates one.
					var x = a.Result;
						SubItemToken token = ProtoReader.StartSubItem(b);
						// The value comes back typed as Types.Result and is cast through object to
						// DeviceResult, so it must actually be a DeviceResult instance for the
						// cast to succeed.
						var y = (global::Garvevik.Types.DeviceResult)(object)Read((global::Garvevik.Types.Result)x, b);
						ProtoReader.EndSubItem(token, b);
					var val1 = y;
					// Only a non-null value replaces the property, so an existing Result is never
					// cleared by this field.
					if (val1 != null) {
					a.Result = val1;
					}
				continue;
		}
		case 3:{
					if ((object)a == null) {
						global::Garvevik.WebServiceModel.GetVideoCaptureResponse newObj = new global::Garvevik.WebServiceModel.GetVideoCaptureResponse();
						ProtoReader.NoteObject(newObj, b);
						a = newObj;
					}
				int num = b.ReadInt32();
				// The 32-bit value is stored as read; a repeated field 3 overwrites the earlier
				// one.
				a.NoSignalDelay = num;
				continue;
		}
		default:{
			if ((object)a == null) {
				global::Garvevik.WebServiceModel.GetVideoCaptureResponse newObj = new global::Garvevik.WebServiceModel.GetVideoCaptureResponse();
				ProtoReader.NoteObject(newObj, b);
				a = newObj;
			}
			b.SkipField();
			continue;
		}
		}
	}
	if ((object)a == null) {
		global::Garvevik.WebServiceModel.GetVideoCaptureResponse newObj = new global::Garvevik.WebServiceModel.GetVideoCaptureResponse();
		ProtoReader.NoteObject(newObj, b);
		a = newObj;
	}
	return a;
  }
	/// <summary>
	/// Encodes only AudioOut, as nested field 1; when AudioOut is null the message body is empty.
	/// </summary>
	private static void Write(global::Garvevik.WebServiceModel.HdmiAudioOutRequest a, ProtoBuf.ProtoWriter b) {
		if (a.GetType() != typeof(global::Garvevik.WebServiceModel.HdmiAudioOutRequest)) {
			TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.WebServiceModel.HdmiAudioOutRequest), a.GetType());
		}
		if (a.AudioOut != null) {
			ProtoWriter.WriteFieldHeader(1, WireType.String, b);
			SubItemToken token = ProtoWriter.StartSubItem(a.AudioOut, b);
			Write(a.AudioOut, b);
			ProtoWriter.EndSubItem(token, b);
		}
  }
	/// <summary>
	/// Reads field 1 into AudioOut by merging into the existing value; any other field is skipped.
	/// </summary>
	private static global::Garvevik.WebServiceModel.HdmiAudioOutRequest Read(global::Garvevik.WebServiceModel.HdmiAudioOutRequest a, ProtoBuf.ProtoReader b) {
		int c;
		while ((c = b.ReadFieldHeader()) > 0) {
			switch (c) {
				case 1:{
					if ((object)a == null) {
						global::Garvevik.WebServiceModel.HdmiAudioOutRequest newObj = new global::Garvevik.WebServiceModel.HdmiAudioOutRequest();
						ProtoReader.NoteObject(newObj, b);
						a = newObj;
					}
					var x = a.AudioOut;
						SubItemToken token = ProtoReader.StartSubItem(b);
						// The overload is chosen by the static type of x, the AudioOut property,
						// so the nested message is decoded with that type's reader.
						var y = Read(x, b);
						ProtoReader.EndSubItem(token, b);
					var val1 = y;
					if (val1 != null) {
					a.AudioOut = val1;
					}
				continue;
		}
		default:{
			if ((object)a == null) {
				global::Garvevik.WebServiceModel.HdmiAudioOutRequest newObj = new global::Garvevik.WebServiceModel.HdmiAudioOutRequest();
				ProtoReader.NoteObject(newObj, b);
				a = newObj;
			}
			b.SkipField();
			continue;
		}
		}
	}
	if ((object)a == null) {
		global::Garvevik.WebServiceModel.HdmiAudioOutRequest newObj = new global::Garvevik.WebServiceModel.HdmiAudioOutRequest();
		ProtoReader.NoteObject(newObj, b);
		a = newObj;
	}
	return a;
  }
	/// <summary>
	/// Writes three optional nested messages in field order: ResponseStatus as 1, Result as 2 and
	/// AudioOut as 3; each is skipped entirely when null.
	/// </summary>
	private static void Write(global::Garvevik.WebServiceModel.HdmiAudioOutRequestResponse a, ProtoBuf.ProtoWriter b) {
		if (a.GetType() != typeof(global::Garvevik.WebServiceModel.HdmiAudioOutRequestResponse)) {
			TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.WebServiceModel.HdmiAudioOutRequestResponse), a.GetType());
		}
		if (a.ResponseStatus != null) {
			ProtoWriter.WriteFieldHeader(1, WireType.String, b);
			// Each nested field opens its own sub-item and closes it with its own token, so the
			// blocks stay separate and are not nested inside each other.
			SubItemToken token = ProtoWriter.StartSubItem(a.ResponseStatus, b);
			Write(a.ResponseStatus, b);
			ProtoWriter.EndSubItem(token, b);
		}
		if (a.Result != null) {
			ProtoWriter.WriteFieldHeader(2, WireType.String, b);
			SubItemToken token = ProtoWriter.StartSubItem(a.Result, b);
			Write(a.Result, b);
			ProtoWriter.EndSubItem(token, b);
		}
		if (a.AudioOut != null) {
			ProtoWriter.WriteFieldHeader(3, WireType.String, b);
			SubItemToken token = ProtoWriter.StartSubItem(a.AudioOut, b);
			Write(a.AudioOut, b);
			ProtoWriter.EndSubItem(token, b);
		}
  }
	/// <summary>
	/// Decodes fields 1 to 3 into ResponseStatus, Result and AudioOut, each merged into its current
	/// value, and skips any other field number.
	/// </summary>
	private static global::Garvevik.WebServiceModel.HdmiAudioOutRequestResponse Read(global::Garvevik.WebServiceModel.HdmiAudioOutRequestResponse a, ProtoBuf.ProtoReader b) {
		int c;
		while ((c = b.ReadFieldHeader()) > 0) {
			switch (c) {
				case 1:{
					if ((object)a == null) {
						global::Garvevik.WebServiceModel.HdmiAudioOutRequestResponse newObj = new global::Garvevik.WebServiceModel.HdmiAudioOutRequestResponse();
						ProtoReader.NoteObject(newObj, b);
						a = newObj;
					}
					// Passing the existing ResponseStatus lets a repeated field 1 merge into the
					// same object instead of replacing it.
					var x = a.ResponseStatus;
						SubItemToken token = ProtoReader.StartSubItem(b);
						var y = Read(x, b);
						ProtoReader.EndSubItem(token, b);
					var val1 = y;
					if (val1 != null) {
					a.ResponseStatus = val1;
					}
				continue;
		}
		case 2:{
					if ((object)a == null) {
						global::Garvevik.WebServiceModel.HdmiAudioOutRequestResponse newObj = new global::Garvevik.WebServiceModel.HdmiAudioOutRequestResponse();
						ProtoReader.NoteObject(newObj, b);
						a = newObj;
					}
					var x = a.Result;
						SubItemToken token = ProtoReader.StartSubItem(b);
						var y = Read(x, b);
						ProtoReader.EndSubItem(token, b);
					var val1 = y;
					if (val1 != null) {
					a.Result = val1;
					}
				continue;
		}
		case 3:{
					if ((object)a == null) {
						global::Garvevik.WebServiceModel.HdmiAudioOutRequestResponse newObj = new global::Garvevik.WebServiceModel.HdmiAudioOutRequestResponse();
						ProtoReader.NoteObject(newObj, b);
						a = newObj;
					}
					var x = a.AudioOut;
						SubItemToken token = ProtoReader.StartSubItem(b);
						var y = Read(x, b);
						ProtoReader.EndSubItem(token, b);
					var val1 = y;
					if (val1 != null) {
					a.AudioOut = val1;
					}
				continue;
		}
		default:{
			if ((object)a == null) {
				global::Garvevik.WebServiceModel.HdmiAudioOutRequestResponse newObj = new global::Garvevik.WebServiceModel.HdmiAudioOutRequestResponse();
				ProtoReader.NoteObject(newObj, b);
				a = newObj;
			}
			b.SkipField();
			continue;
		}
		}
	}
	if ((object)a == null) {
		global::Garvevik.WebServiceModel.HdmiAudioOutRequestResponse newObj = new global::Garvevik.WebServiceModel.HdmiAudioOutRequestResponse();
		ProtoReader.NoteObject(newObj, b);
		a = newObj;
	}
	return a;
  }
	/// <summary>
	/// InfoRequest has no serialized fields; apart from the exact-type check, nothing is written.
	/// </summary>
	private static void Write(global::Garvevik.WebServiceModel.InfoRequest a, ProtoBuf.ProtoWriter b) {
		if (a.GetType() != typeof(global::Garvevik.WebServiceModel.InfoRequest)) {
			TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.WebServiceModel.InfoRequest), a.GetType());
		}
  }
	/// <summary>
	/// All incoming fields are skipped; the result is the passed instance or a fresh one, never
	/// null.
	/// </summary>
	private static global::Garvevik.WebServiceModel.InfoRequest Read(global::Garvevik.WebServiceModel.InfoRequest a, ProtoBuf.ProtoReader b) {
		int c;
		while ((c = b.ReadFieldHeader()) > 0) {
			switch (c) {
				default:{
			if ((object)a == null) {
				global::Garvevik.WebServiceModel.InfoRequest newObj = new global::Garvevik.WebServiceModel.InfoRequest();
				ProtoReader.NoteObject(newObj, b);
				a = newObj;
			}
			b.SkipField();
			continue;
		}
		}
	}
	if ((object)a == null) {
		global::Garvevik.WebServiceModel.InfoRequest newObj = new global::Garvevik.WebServiceModel.InfoRequest();
		ProtoReader.NoteObject(newObj, b);
		a = newObj;
	}
	return a;
  }
	/// <summary>
	/// Writes Info as nested field 1 and Result as nested field 2, each only when non-null.
	/// </summary>
	private static void Write(global::Garvevik.WebServiceModel.InfoRequestResponse a, ProtoBuf.ProtoWriter b) {
		if (a.GetType() != typeof(global::Garvevik.WebServiceModel.InfoRequestResponse)) {
			TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.WebServiceModel.InfoRequestResponse), a.GetType());
		}
		if (a.Info != null) {
			ProtoWriter.WriteFieldHeader(1, WireType.String, b);
			SubItemToken token = ProtoWriter.StartSubItem(a.Info, b);
			Write(a.Info, b);
			ProtoWriter.EndSubItem(token, b);
		}
		if (a.Result != null) {
			ProtoWriter.WriteFieldHeader(2, WireType.String, b);
			SubItemToken token = ProtoWriter.StartSubItem(a.Result, b);
			Write(a.Result, b);
			ProtoWriter.EndSubItem(token, b);
		}
  }
	/// <summary>
	/// Reads Info from field 1 and Result from field 2, merging each into the current value; other
	/// fields are skipped.
	/// </summary>
	private static global::Garvevik.WebServiceModel.InfoRequestResponse Read(global::Garvevik.WebServiceModel.InfoRequestResponse a, ProtoBuf.ProtoReader b) {
		int c;
		while ((c = b.ReadFieldHeader()) > 0) {
			switch (c) {
				case 1:{
					if ((object)a == null) {
						global::Garvevik.WebServiceModel.InfoRequestResponse newObj = new global::Garvevik.WebServiceModel.InfoRequestResponse();
						ProtoReader.NoteObject(newObj, b);
						a = newObj;
					}
					var x = a.Info;
						SubItemToken token = ProtoReader.StartSubItem(b);
						var y = Read(x, b);
						ProtoReader.EndSubItem(token, b);
					var val1 = y;
					if (val1 != null) {
					a.Info = val1;
					}
				continue;
		}
		case 2:{
					if ((object)a == null) {
						global::Garvevik.WebServiceModel.InfoRequestResponse newObj = new global::Garvevik.WebServiceModel.InfoRequestResponse();
						ProtoReader.NoteObject(newObj, b);
						a = newObj;
					}
					var x = a.Result;
						SubItemToken token = ProtoReader.StartSubItem(b);
						var y = Read(x, b);
						ProtoReader.EndSubItem(token, b);
					var val1 = y;
					if (val1 != null) {
					a.Result = val1;
					}
				continue;
		}
		default:{
			if ((object)a == null) {
				global::Garvevik.WebServiceModel.InfoRequestResponse newObj = new global::Garvevik.WebServiceModel.InfoRequestResponse();
				ProtoReader.NoteObject(newObj, b);
				a = newObj;
			}
			b.SkipField();
			continue;
		}
		}
	}
	if ((object)a == null) {
		global::Garvevik.WebServiceModel.InfoRequestResponse newObj = new global::Garvevik.WebServiceModel.InfoRequestResponse();
		ProtoReader.NoteObject(newObj, b);
		a = newObj;
	}
	return a;
  }
	/// <summary>
	/// MonitorEdidRequest carries no fields, so only the exact-type check runs.
	/// </summary>
	private static void Write(global::Garvevik.WebServiceModel.MonitorEdidRequest a, ProtoBuf.ProtoWriter b) {
		if (a.GetType() != typeof(global::Garvevik.WebServiceModel.MonitorEdidRequest)) {
			TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.WebServiceModel.MonitorEdidRequest), a.GetType());
		}
  }
	/// <summary>
	/// Every field is skipped, so any content in the message is discarded while still yielding an
	/// instance.
	/// </summary>
	private static global::Garvevik.WebServiceModel.MonitorEdidRequest Read(global::Garvevik.WebServiceModel.MonitorEdidRequest a, ProtoBuf.ProtoReader b) {
		int c;
		while ((c = b.ReadFieldHeader()) > 0) {
			switch (c) {
				default:{
			if ((object)a == null) {
				global::Garvevik.WebServiceModel.MonitorEdidRequest newObj = new global::Garvevik.WebServiceModel.MonitorEdidRequest();
				ProtoReader.NoteObject(newObj, b);
				a = newObj;
			}
			b.SkipField();
			continue;
		}
		}
	}
	if ((object)a == null) {
		global::Garvevik.WebServiceModel.MonitorEdidRequest newObj = new global::Garvevik.WebServiceModel.MonitorEdidRequest();
		ProtoReader.NoteObject(newObj, b);
		a = newObj;
	}
	return a;
  }
	/// <summary>
	/// Writes ResponseStatus (1) and Result (2) as nested messages and EDID (3) as a raw byte
	/// field.
	/// </summary>
	private static void Write(global::Garvevik.WebServiceModel.MonitorEdidRequestResponse a, ProtoBuf.ProtoWriter b) {
		if (a.GetType() != typeof(global::Garvevik.WebServiceModel.MonitorEdidRequestResponse)) {
			TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.WebServiceModel.MonitorEdidRequestResponse), a.GetType());
		}
		if (a.ResponseStatus != null) {
			ProtoWriter.WriteFieldHeader(1, WireType.String, b);
			SubItemToken token = ProtoWriter.StartSubItem(a.ResponseStatus, b);
			Write(a.ResponseStatus, b);
			ProtoWriter.EndSubItem(token, b);
		}
		if (a.Result != null) {
			ProtoWriter.WriteFieldHeader(2, WireType.String, b);
			SubItemToken token = ProtoWriter.StartSubItem(a.Result, b);
			Write(a.Result, b);
			ProtoWriter.EndSubItem(token, b);
		}
		// Only a null array is omitted; an empty array is still written, as a zero-length field 3.
		if (a.EDID != null) {
			ProtoWriter.WriteFieldHeader(3, WireType.String, b);
			// The bytes are written with a length prefix and no further encoding.
			ProtoWriter.WriteBytes(a.EDID, b);
		}
  }
	/// <summary>
	/// Reads fields 1 and 2 as nested messages and field 3 as bytes; other fields are skipped.
	/// </summary>
	private static global::Garvevik.WebServiceModel.MonitorEdidRequestResponse Read(global::Garvevik.WebServiceModel.MonitorEdidRequestResponse a, ProtoBuf.ProtoReader b) {
		int c;
		while ((c = b.ReadFieldHeader()) > 0) {
			switch (c) {
				case 1:{
					if ((object)a == null) {
						global::Garvevik.WebServiceModel.MonitorEdidRequestResponse newObj = new global::Garvevik.WebServiceModel.MonitorEdidRequestResponse();
						ProtoReader.NoteObject(newObj, b);
						a = newObj;
					}
					var x = a.ResponseStatus;
						SubItemToken token = ProtoReader.StartSubItem(b);
						var y = Read(x, b);
						ProtoReader.EndSubItem(token, b);
					var val1 = y;
					if (val1 != null) {
					a.ResponseStatus = val1;
					}
				continue;
		}
		case 2:{
					if ((object)a == null) {
						global::Garvevik.WebServiceModel.MonitorEdidRequestResponse newObj = new global::Garvevik.WebServiceModel.MonitorEdidRequestResponse();
						ProtoReader.NoteObject(newObj, b);
						a = newObj;
					}
					var x = a.Result;
						SubItemToken token = ProtoReader.StartSubItem(b);
						var y = Read(x, b);
						ProtoReader.EndSubItem(token, b);
					var val1 = y;
					if (val1 != null) {
					a.Result = val1;
					}
				continue;
		}
		case 3:{
					if ((object)a == null) {
						global::Garvevik.WebServiceModel.MonitorEdidRequestResponse newObj = new global::Garvevik.WebServiceModel.MonitorEdidRequestResponse();
						ProtoReader.NoteObject(newObj, b);
						a = newObj;
					}
					// AppendBytes appends the incoming bytes to the current array instead of
					// replacing it; for example an existing 4-byte EDID plus a 2-byte field 3
					// gives 6 bytes, so a reused instance accumulates bytes across reads.
					var bytes = ProtoReader.AppendBytes(a.EDID, b);
					var val1 = bytes;
					// A null result leaves EDID unchanged.
					if (val1 != null) {
					a.EDID = val1;
					}
				continue;
		}
		default:{
			if ((object)a == null) {
				global::Garvevik.WebServiceModel.MonitorEdidRequestResponse newObj = new global::Garvevik.WebServiceModel.MonitorEdidRequestResponse();
				ProtoReader.NoteObject(newObj, b);
				a = newObj;
			}
			b.SkipField();
			continue;
		}
		}
	}
	if ((object)a == null) {
		global::Garvevik.WebServiceModel.MonitorEdidRequestResponse newObj = new global::Garvevik.WebServiceModel.MonitorEdidRequestResponse();
		ProtoReader.NoteObject(newObj, b);
		a = newObj;
	}
	return a;
  }
	/// <summary>
	/// Writes ResponseStatus (1) and Result (2) as nested messages and each element of Interfaces
	/// as its own field 3 entry.
	/// </summary>
	private static void Write(global::Garvevik.WebServiceModel.NetworkRequestResponse a, ProtoBuf.ProtoWriter b) {
		if (a.GetType() != typeof(global::Garvevik.WebServiceModel.NetworkRequestResponse)) {
			TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.WebServiceModel.NetworkRequestResponse), a.GetType());
		}
		if (a.ResponseStatus != null) {
			ProtoWriter.WriteFieldHeader(1, WireType.String, b);
			SubItemToken token = ProtoWriter.StartSubItem(a.ResponseStatus, b);
			Write(a.ResponseStatus, b);
			ProtoWriter.EndSubItem(token, b);
		}
		if (a.Result != null) {
			ProtoWriter.WriteFieldHeader(2, WireType.String, b);
			SubItemToken token = ProtoWriter.StartSubItem(a.Result, b);
			Write(a.Result, b);
			ProtoWriter.EndSubItem(token, b);
		}
		if (a.Interfaces != null) {
			// Every element gets its own header and sub-item, in enumeration order; a null
			// collection and an empty one both write nothing for field 3.
			foreach (var map in a.Interfaces)
				{
				ProtoWriter.WriteFieldHeader(3, WireType.String, b);
				// Unlike the single-value nested fields above, the element is not passed to
				// StartSubItem; null is passed instead.
				SubItemToken token = ProtoWriter.StartSubItem(null, b);
				// Each element is encoded by the Write overload that matches its static element
				// type.
				Write(map, b);
				ProtoWriter.EndSubItem(token, b);
			}
		}
  }

}
