	public sealed partial class GarvevikServiceModelSerializer : ProtoBuf.Meta.TypeModel
	{
		/// <summary>
		/// Converts video output settings and several web-service request and response messages to
		/// and from the protobuf wire format through protobuf-net's ProtoReader and ProtoWriter.
		/// This method and every other Read here share one pattern: loop over field headers,
		/// dispatch on the field number, create the object only when it is first needed, and
		/// register it with NoteObject. When the caller passes an existing object, fields found on
		/// the wire overwrite or merge into it. Each Write emits only fields that are non-null or
		/// differ from their type's default, under fixed field numbers that must match the cases in
		/// the matching Read. Nested messages are framed by StartSubItem and EndSubItem and handled
		/// by the overload for their type, so a VideoOutData reaches VideoParameters, then
		/// VideoMode, then Size. Enums travel as explicit integers mapped case by case, and an
		/// unmapped value in either direction goes to ThrowEnumException.
		/// </summary>
		private static global::Garvevik.Types.VideoMode Read(Garvevik.Types.VideoMode obj, ProtoBuf.ProtoReader source)
		{
			int num;
			// ReadFieldHeader gives the next field number; the loop stops once it returns zero or
			// less, which marks the end of the current message or sub-item.
			while ((num = source.ReadFieldHeader()) > 0)
			{
				switch (num)
				{
				case 1: 
					// The current FrameSize is passed down so the nested Read can fill that
					// instance; the property is replaced only when a non-null result comes back.
					// StartSubItem and EndSubItem must wrap the nested Read as a pair, or the
					// reader loses its place in the enclosing message.
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.Types.VideoMode(), source); ProtoBuf.SubItemToken tmp0; tmp0 = ProtoBuf.ProtoReader.StartSubItem(source); global::Garvevik.Types.Size tmp1 = Read(obj.FrameSize, source); ProtoBuf.ProtoReader.EndSubItem(tmp0, source); if (tmp1 != null) { obj.FrameSize = tmp1; }; break;
				case 2: 
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.Types.VideoMode(), source); obj.FrameRate = source.ReadDouble(); break;
				case 3: 
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.Types.VideoMode(), source); obj.IsInterlaced = source.ReadBoolean(); break;
				default: 
					// Unknown field numbers are skipped rather than rejected, so a message
					// carrying extra fields still loads. The object is still created, so the
					// caller never gets null back.
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.Types.VideoMode(), source); source.SkipField(); break;
				}
			}
			// Input with no fields at all still yields a fresh instance with its constructor
			// defaults, because writers omit fields that hold default values.
			if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.Types.VideoMode(), source);
			return obj;
		}
		private static void Write(Garvevik.Types.VideoOutData obj, ProtoBuf.ProtoWriter source)
		{
			// Only the exact type is accepted: a subclass instance goes to ThrowUnexpectedSubtype,
			// because this method writes just the fields declared here.
			if (obj.GetType() != typeof(global::Garvevik.Types.VideoOutData)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.Types.VideoOutData), obj.GetType());
			{
				var tmp0 = obj.Enable;
				// Enable is written only when true. A false value is absent from the wire, and
				// Read then leaves Enable as the target object already holds it.
				if (tmp0) { ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, source); ProtoBuf.ProtoWriter.WriteBoolean(tmp0, source); }
			}
			{
				var tmp1 = obj.ModeOrigin;
				// A ModeOrigin equal to the enum's zero value is not written. FromFrameGrabber
				// goes out as 0 and FromParameters as 1; any other value goes to
				// ThrowEnumException, so these numbers must stay in step with the mapping in Read.
				if (tmp1 != default) { ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, source); switch (tmp1) { case Garvevik.Types.DisplayModeOrigin.FromFrameGrabber: ProtoBuf.ProtoWriter.WriteInt32((int)0, source); break; case Garvevik.Types.DisplayModeOrigin.FromParameters: ProtoBuf.ProtoWriter.WriteInt32((int)1, source); break; default: ProtoBuf.ProtoWriter.ThrowEnumException(source, (object)tmp1); break; }; }
			}
			if (obj.VideoParameters != null)
			{
				// Field 3 uses the length-delimited String wire type. The token from StartSubItem
				// is needed by EndSubItem to close the nested VideoParameters message.
				ProtoBuf.SubItemToken tmp2; ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, source); tmp2 = ProtoBuf.ProtoWriter.StartSubItem(obj.VideoParameters, source); Write(obj.VideoParameters, source); ProtoBuf.ProtoWriter.EndSubItem(tmp2, source);
			}
			{
				var tmp3 = obj.Scaling;
				// Scaling uses the same skip-when-zero rule: Unscaled goes out as 0,
				// ScaleToOutputMode as 1 and ScaleToFrameSize as 2. Any other value goes to
				// ThrowEnumException.
				if (tmp3 != default) { ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, source); switch (tmp3) { case Garvevik.Types.DisplayScaling.Unscaled: ProtoBuf.ProtoWriter.WriteInt32((int)0, source); break; case Garvevik.Types.DisplayScaling.ScaleToOutputMode: ProtoBuf.ProtoWriter.WriteInt32((int)1, source); break; case Garvevik.Types.DisplayScaling.ScaleToFrameSize: ProtoBuf.ProtoWriter.WriteInt32((int)2, source); break; default: ProtoBuf.ProtoWriter.ThrowEnumException(source, (object)tmp3); break; }; }
			}
			if (obj.Procamps != null)
			{
				// Procamps is nested as field 5 the same way as VideoParameters, through the
				// ProcampsData overload.
				ProtoBuf.SubItemToken tmp4; ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, source); tmp4 = ProtoBuf.ProtoWriter.StartSubItem(obj.Procamps, source); Write(obj.Procamps, source); ProtoBuf.ProtoWriter.EndSubItem(tmp4, source);
			}
		}
		private static global::Garvevik.Types.VideoOutData Read(Garvevik.Types.VideoOutData obj, ProtoBuf.ProtoReader source)
		{
			// These enum locals are declared before the loop and start at each enum's zero value.
			// The decode switches below assign them before they are copied into the object.
			global::Garvevik.Types.DisplayModeOrigin tmp1 = default(Garvevik.Types.DisplayModeOrigin);
			global::Garvevik.Types.DisplayScaling tmp4 = default(Garvevik.Types.DisplayScaling);
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{
				switch (num)
				{
				case 1: 
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.Types.VideoOutData(), source); obj.Enable = source.ReadBoolean(); break;
				case 2: 
					// Wire integer 0 becomes FromFrameGrabber and 1 becomes FromParameters. Any
					// other number, for example 5, is passed to ThrowEnumException along with the
					// target enum type.
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.Types.VideoOutData(), source); int tmp7 = source.ReadInt32(); switch (tmp7) { case (int)0: tmp1 = (Garvevik.Types.DisplayModeOrigin.FromFrameGrabber); break; case (int)1: tmp1 = (Garvevik.Types.DisplayModeOrigin.FromParameters); break; default: source.ThrowEnumException(typeof(global::Garvevik.Types.DisplayModeOrigin), tmp7); break; }; obj.ModeOrigin = tmp1; break;
				case 3: 
					// The existing VideoParameters instance, if any, is handed to the nested Read,
					// so fields from the wire overwrite only what they carry.
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.Types.VideoOutData(), source); ProtoBuf.SubItemToken tmp2; tmp2 = ProtoBuf.ProtoReader.StartSubItem(source); global::Garvevik.Types.VideoParameters tmp3 = Read(obj.VideoParameters, source); ProtoBuf.ProtoReader.EndSubItem(tmp2, source); if (tmp3 != null) { obj.VideoParameters = tmp3; }; break;
				case 4: 
					// Wire values 0, 1 and 2 map back to Unscaled, ScaleToOutputMode and
					// ScaleToFrameSize. This mirrors the Write switch, and any other value goes to
					// ThrowEnumException.
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.Types.VideoOutData(), source); int tmp8 = source.ReadInt32(); switch (tmp8) { case (int)0: tmp4 = (Garvevik.Types.DisplayScaling.Unscaled); break; case (int)1: tmp4 = (Garvevik.Types.DisplayScaling.ScaleToOutputMode); break; case (int)2: tmp4 = (Garvevik.Types.DisplayScaling.ScaleToFrameSize); break; default: source.ThrowEnumException(typeof(global::Garvevik.Types.DisplayScaling), tmp8); break; }; obj.Scaling = tmp4; break;
				case 5: 
					// A non-null ProcampsData result replaces Procamps; the nested message is
					// framed by the same sub-item token pair.
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.Types.VideoOutData(), source); ProtoBuf.SubItemToken tmp5; tmp5 = ProtoBuf.ProtoReader.StartSubItem(source); global::Garvevik.Types.ProcampsData tmp6 = Read(obj.Procamps, source); ProtoBuf.ProtoReader.EndSubItem(tmp5, source); if (tmp6 != null) { obj.Procamps = tmp6; }; break;
				default: 
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.Types.VideoOutData(), source); source.SkipField(); break;
				}
			}
			// A VideoOutData with no fields on the wire comes back as a new default instance, not
			// null.
			if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.Types.VideoOutData(), source);
			return obj;
		}
		private static void Write(Garvevik.Types.VideoParameters obj, ProtoBuf.ProtoWriter source)
		{
			// Exact-type guard: derived instances go to ThrowUnexpectedSubtype.
			if (obj.GetType() != typeof(global::Garvevik.Types.VideoParameters)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.Types.VideoParameters), obj.GetType());
			if (obj.Mode != null)
			{
				// Mode goes out as field 1, a nested VideoMode message. The VideoParameters Read
				// below sends it back through the VideoMode Read.
				ProtoBuf.SubItemToken tmp2; ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, source); tmp2 = ProtoBuf.ProtoWriter.StartSubItem(obj.Mode, source); Write(obj.Mode, source); ProtoBuf.ProtoWriter.EndSubItem(tmp2, source);
			}
			{
				var tmp3 = obj.PixelClock;
				// PixelClock is written only when non-zero, as a varint through WriteInt32. A
				// value of 0 is omitted and reads back as whatever the target already holds.
				if (tmp3 != default) { ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, source); ProtoBuf.ProtoWriter.WriteInt32(tmp3, source); }
			}
			{
				var tmp4 = obj.HorizontalFrontPorch;
				// The horizontal timing values take fields 3, 4 and 5 in the order front porch,
				// back porch, sync, each skipped when zero.
				if (tmp4 != default) { ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, source); ProtoBuf.ProtoWriter.WriteInt32(tmp4, source); }
			}
			{
				var tmp5 = obj.HorizontalBackPorch;
				if (tmp5 != default) { ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, source); ProtoBuf.ProtoWriter.WriteInt32(tmp5, source); }
			}
			{
				var tmp6 = obj.HorizontalSync;
				if (tmp6 != default) { ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, source); ProtoBuf.ProtoWriter.WriteInt32(tmp6, source); }
			}
			{
				var tmp7 = obj.VerticalFrontPorch;
				// The vertical timing values take fields 6, 7 and 8 in the same front porch, back
				// porch, sync order. Read must keep these field numbers matched.
				if (tmp7 != default) { ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, source); ProtoBuf.ProtoWriter.WriteInt32(tmp7, source); }
			}
			{
				var tmp8 = obj.VerticalBackPorch;
				if (tmp8 != default) { ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, source); ProtoBuf.ProtoWriter.WriteInt32(tmp8, source); }
			}
			{
				var tmp9 = obj.VerticalSync;
				if (tmp9 != default) { ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, source); ProtoBuf.ProtoWriter.WriteInt32(tmp9, source); }
			}
		}
		private static global::Garvevik.Types.VideoParameters Read(Garvevik.Types.VideoParameters obj, ProtoBuf.ProtoReader source)
		{
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{
				switch (num)
				{
				case 1: 
					// Field 1 is read as a nested VideoMode. A non-null result replaces Mode;
					// otherwise the current Mode stays.
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.Types.VideoParameters(), source); ProtoBuf.SubItemToken tmp0; tmp0 = ProtoBuf.ProtoReader.StartSubItem(source); global::Garvevik.Types.VideoMode tmp1 = Read(obj.Mode, source); ProtoBuf.ProtoReader.EndSubItem(tmp0, source); if (tmp1 != null) { obj.Mode = tmp1; }; break;
				case 2: 
					// Fields 2 through 8 are plain int32 values; each case assigns the property
					// matching the field number used in Write.
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.Types.VideoParameters(), source); obj.PixelClock = source.ReadInt32(); break;
				case 3: 
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.Types.VideoParameters(), source); obj.HorizontalFrontPorch = source.ReadInt32(); break;
				case 4: 
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.Types.VideoParameters(), source); obj.HorizontalBackPorch = source.ReadInt32(); break;
				case 5: 
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.Types.VideoParameters(), source); obj.HorizontalSync = source.ReadInt32(); break;
				case 6: 
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.Types.VideoParameters(), source); obj.VerticalFrontPorch = source.ReadInt32(); break;
				case 7: 
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.Types.VideoParameters(), source); obj.VerticalBackPorch = source.ReadInt32(); break;
				case 8: 
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.Types.VideoParameters(), source); obj.VerticalSync = source.ReadInt32(); break;
				default: 
					// Unknown fields are skipped so extra timing values from a newer sender don't
					// break decoding.
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.Types.VideoParameters(), source); source.SkipField(); break;
				}
			}
			// With no fields present, an all-default VideoParameters is returned.
			if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.Types.VideoParameters(), source);
			return obj;
		}
		private static void Write(Garvevik.WebServiceModel.AccessCodeRequestResponse obj, ProtoBuf.ProtoWriter source)
		{
			// Exact-type guard on the response object.
			if (obj.GetType() != typeof(global::Garvevik.WebServiceModel.AccessCodeRequestResponse)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.WebServiceModel.AccessCodeRequestResponse), obj.GetType());
			if (obj.ResponseStatus != null)
			{
				// ResponseStatus is written as nested message 1 only when set.
				ProtoBuf.SubItemToken tmp0; ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, source); tmp0 = ProtoBuf.ProtoWriter.StartSubItem(obj.ResponseStatus, source); Write(obj.ResponseStatus, source); ProtoBuf.ProtoWriter.EndSubItem(tmp0, source);
			}
			if (obj.Result != null)
			{
				// Result follows as nested message 2; either field may be absent independently.
				ProtoBuf.SubItemToken tmp1; ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, source); tmp1 = ProtoBuf.ProtoWriter.StartSubItem(obj.Result, source); Write(obj.Result, source); ProtoBuf.ProtoWriter.EndSubItem(tmp1, source);
			}
		}
		private static global::Garvevik.WebServiceModel.AccessCodeRequestResponse Read(Garvevik.WebServiceModel.AccessCodeRequestResponse obj, ProtoBuf.ProtoReader source)
		{
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{
				switch (num)
				{
				case 1: 
					// The nested ResponseStatus Read gets the current value, and a non-null result
					// replaces it.
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.WebServiceModel.AccessCodeRequestResponse(), source); ProtoBuf.SubItemToken tmp0; tmp0 = ProtoBuf.ProtoReader.StartSubItem(source); global::ServiceStack.ResponseStatus tmp1 = Read(obj.ResponseStatus, source); ProtoBuf.ProtoReader.EndSubItem(tmp0, source); if (tmp1 != null) { obj.ResponseStatus = tmp1; }; break;
				case 2: 
					// Result is decoded the same way under field 2.
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.WebServiceModel.AccessCodeRequestResponse(), source); ProtoBuf.SubItemToken tmp2; tmp2 = ProtoBuf.ProtoReader.StartSubItem(source); global::Garvevik.Types.Result tmp3 = Read(obj.Result, source); ProtoBuf.ProtoReader.EndSubItem(tmp2, source); if (tmp3 != null) { obj.Result = tmp3; }; break;
				default: 
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.WebServiceModel.AccessCodeRequestResponse(), source); source.SkipField(); break;
				}
			}
			// An empty message still produces a response object rather than null.
			if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.WebServiceModel.AccessCodeRequestResponse(), source);
			return obj;
		}
		private static void Write(Garvevik.WebServiceModel.AddUserRequest obj, ProtoBuf.ProtoWriter source)
		{
			// Exact-type guard: only AddUserRequest itself is accepted.
			if (obj.GetType() != typeof(global::Garvevik.WebServiceModel.AddUserRequest)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.WebServiceModel.AddUserRequest), obj.GetType());
			// Username is written whenever it is non-null, so an empty string still goes on the
			// wire; only null is omitted.
			if (obj.Username != null) { ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, source); ProtoBuf.ProtoWriter.WriteString(obj.Username, source); }
			// AccessCode follows the same null-only omission rule under field 2.
			if (obj.AccessCode != null) { ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, source); ProtoBuf.ProtoWriter.WriteString(obj.AccessCode, source); }
			{
				var tmp2 = obj.Role;
				// Role uses explicit numbers: Administrator goes out as 0, Operator as 1, User as
				// 2 and NotLogged as 3. A Role equal to the enum's zero value is omitted, and any
				// other value goes to ThrowEnumException.
				if (tmp2 != default) { ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, source); switch (tmp2) { case Garvevik.Types.UserRole.Administrator: ProtoBuf.ProtoWriter.WriteInt32((int)0, source); break; case Garvevik.Types.UserRole.Operator: ProtoBuf.ProtoWriter.WriteInt32((int)1, source); break; case Garvevik.Types.UserRole.User: ProtoBuf.ProtoWriter.WriteInt32((int)2, source); break; case Garvevik.Types.UserRole.NotLogged: ProtoBuf.ProtoWriter.WriteInt32((int)3, source); break; default: ProtoBuf.ProtoWriter.ThrowEnumException(source, (object)tmp2); break; }; }
			}
		}
		private static global::Garvevik.WebServiceModel.AddUserRequest Read(Garvevik.WebServiceModel.AddUserRequest obj, ProtoBuf.ProtoReader source)
		{
			// The Role decode switch fills this local before it is copied into obj.Role.
			global::Garvevik.Types.UserRole tmp0 = default(Garvevik.Types.UserRole);
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{
				switch (num)
				{
				case 1: 
					// The string is assigned only if ReadString returns non-null, so the target's
					// existing Username is kept otherwise.
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.WebServiceModel.AddUserRequest(), source); string tmp1; tmp1 = source.ReadString(); if (tmp1 != null) { obj.Username = tmp1; }; break;
				case 2: 
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.WebServiceModel.AddUserRequest(), source); string tmp2; tmp2 = source.ReadString(); if (tmp2 != null) { obj.AccessCode = tmp2; }; break;
				case 3: 
					// Wire values 0 to 3 map back to Administrator, Operator, User and NotLogged,
					// so wire 2 yields User. Any other number is passed to ThrowEnumException with
					// the UserRole type.
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.WebServiceModel.AddUserRequest(), source); int tmp3 = source.ReadInt32(); switch (tmp3) { case (int)0: tmp0 = (Garvevik.Types.UserRole.Administrator); break; case (int)1: tmp0 = (Garvevik.Types.UserRole.Operator); break; case (int)2: tmp0 = (Garvevik.Types.UserRole.User); break; case (int)3: tmp0 = (Garvevik.Types.UserRole.NotLogged); break; default: source.ThrowEnumException(typeof(global::Garvevik.Types.UserRole), tmp3); break; }; obj.Role = tmp0; break;
				default: 
					// Unknown fields in the add-user message are skipped.
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.WebServiceModel.AddUserRequest(), source); source.SkipField(); break;
				}
			}
			// An empty message still yields a new AddUserRequest.
			if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.WebServiceModel.AddUserRequest(), source);
			return obj;
		}
		private static void Write(Garvevik.WebServiceModel.AnalogAudioOutRequest obj, ProtoBuf.ProtoWriter source)
		{
			// Exact-type guard on the request.
			if (obj.GetType() != typeof(global::Garvevik.WebServiceModel.AnalogAudioOutRequest)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.WebServiceModel.AnalogAudioOutRequest), obj.GetType());
			if (obj.AudioOut != null)
			{
				// AudioOut is the only field and is written as nested message 1 when set.
				ProtoBuf.SubItemToken tmp0; ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, source); tmp0 = ProtoBuf.ProtoWriter.StartSubItem(obj.AudioOut, source); Write(obj.AudioOut, source); ProtoBuf.ProtoWriter.EndSubItem(tmp0, source);
			}
		}
		private static global::Garvevik.WebServiceModel.AnalogAudioOutRequest Read(Garvevik.WebServiceModel.AnalogAudioOutRequest obj, ProtoBuf.ProtoReader source)
		{
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{
				switch (num)
				{
				case 1: 
					// A non-null AudioOutData from the nested read replaces AudioOut; otherwise
					// the existing value stays.
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.WebServiceModel.AnalogAudioOutRequest(), source); ProtoBuf.SubItemToken tmp0; tmp0 = ProtoBuf.ProtoReader.StartSubItem(source); global::Garvevik.Types.AudioOutData tmp1 = Read(obj.AudioOut, source); ProtoBuf.ProtoReader.EndSubItem(tmp0, source); if (tmp1 != null) { obj.AudioOut = tmp1; }; break;
				default: 
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.WebServiceModel.AnalogAudioOutRequest(), source); source.SkipField(); break;
				}
			}
			// An empty message gives a default request instance.
			if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.WebServiceModel.AnalogAudioOutRequest(), source);
			return obj;
		}
		private static void Write(Garvevik.WebServiceModel.AnalogAudioOutRequestResponse obj, ProtoBuf.ProtoWriter source)
		{
			// Exact-type guard on the response.
			if (obj.GetType() != typeof(global::Garvevik.WebServiceModel.AnalogAudioOutRequestResponse)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.WebServiceModel.AnalogAudioOutRequestResponse), obj.GetType());
			if (obj.ResponseStatus != null)
			{
				// ResponseStatus, Result and AudioOut take fields 1, 2 and 3. Each is a nested
				// message written only when non-null.
				ProtoBuf.SubItemToken tmp0; ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, source); tmp0 = ProtoBuf.ProtoWriter.StartSubItem(obj.ResponseStatus, source); Write(obj.ResponseStatus, source); ProtoBuf.ProtoWriter.EndSubItem(tmp0, source);
			}
			if (obj.Result != null)
			{
				ProtoBuf.SubItemToken tmp1; ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, source); tmp1 = ProtoBuf.ProtoWriter.StartSubItem(obj.Result, source); Write(obj.Result, source); ProtoBuf.ProtoWriter.EndSubItem(tmp1, source);
			}
			if (obj.AudioOut != null)
			{
				ProtoBuf.SubItemToken tmp2; ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, source); tmp2 = ProtoBuf.ProtoWriter.StartSubItem(obj.AudioOut, source); Write(obj.AudioOut, source); ProtoBuf.ProtoWriter.EndSubItem(tmp2, source);
			}
		}
		private static global::Garvevik.WebServiceModel.AnalogAudioOutRequestResponse Read(Garvevik.WebServiceModel.AnalogAudioOutRequestResponse obj, ProtoBuf.ProtoReader source)
		{
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{
				switch (num)
				{
				case 1: 
					// The cases mirror the three fields written above, each merging into the
					// current property value.
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.WebServiceModel.AnalogAudioOutRequestResponse(), source); ProtoBuf.SubItemToken tmp0; tmp0 = ProtoBuf.ProtoReader.StartSubItem(source); global::ServiceStack.ResponseStatus tmp1 = Read(obj.ResponseStatus, source); ProtoBuf.ProtoReader.EndSubItem(tmp0, source); if (tmp1 != null) { obj.ResponseStatus = tmp1; }; break;
				case 2: 
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.WebServiceModel.AnalogAudioOutRequestResponse(), source); ProtoBuf.SubItemToken tmp2; tmp2 = ProtoBuf.ProtoReader.StartSubItem(source); global::Garvevik.Types.Result tmp3 = Read(obj.Result, source); ProtoBuf.ProtoReader.EndSubItem(tmp2, source); if (tmp3 != null) { obj.Result = tmp3; }; break;
				case 3: 
					// The echoed AudioOut is decoded by the same AudioOutData overload the request
					// uses.
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.WebServiceModel.AnalogAudioOutRequestResponse(), source); ProtoBuf.SubItemToken tmp4; tmp4 = ProtoBuf.ProtoReader.StartSubItem(source); global::Garvevik.Types.AudioOutData tmp5 = Read(obj.AudioOut, source); ProtoBuf.ProtoReader.EndSubItem(tmp4, source); if (tmp5 != null) { obj.AudioOut = tmp5; }; break;
				default: 
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.WebServiceModel.AnalogAudioOutRequestResponse(), source); source.SkipField(); break;
				}
			}
			// A response with no fields decodes to a new default instance.
			if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Garvevik.WebServiceModel.AnalogAudioOutRequestResponse(), source);
			return obj;
		}
		private static void Write(Garvevik.WebServiceModel.AudioOutRequest obj, ProtoBuf.ProtoWriter source)
		{
			// Exact-type guard on the combined audio request.
			if (obj.GetType() != typeof(global::Garvevik.WebServiceModel.AudioOutRequest)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Garvevik.WebServiceModel.AudioOutRequest), obj.GetType());
			if (obj.AnalogAudioOut != null)
			{
				// The analog output settings go as nested message 1 when present.
				ProtoBuf.SubItemToken tmp0; ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, source); tmp0 = ProtoBuf.ProtoWriter.StartSubItem(obj.AnalogAudioOut, source); Write(obj.AnalogAudioOut, source); ProtoBuf.ProtoWriter.EndSubItem(tmp0, source);
			}
			if (obj.HdmiAudioOut != null)
			{
				// The HDMI output settings go as nested message 2 when present; the two are
				// written independently, so either or both may be absent.
				ProtoBuf.SubItemToken tmp1; ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, source); tmp1 = ProtoBuf.ProtoWriter.StartSubItem(obj.HdmiAudioOut, source); Write(obj.HdmiAudioOut, source); ProtoBuf.ProtoWriter.EndSubItem(tmp1, source);
			}
		}
	}
