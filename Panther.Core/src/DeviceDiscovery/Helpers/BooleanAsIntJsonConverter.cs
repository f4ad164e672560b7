/*
 * Reads a JSON integer as a bool that is true only for 1, so 0, 2 or -1 all give false; writing
 * throws NotSupportedException, so it serves deserialization only.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Panther.Core.DeviceDiscovery.Helpers
{
	public class BooleanAsIntJsonConverter: JsonConverter<bool>
	{
		public override bool Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
		{
			//NOTE: 1 (true) or 0 (false)
			return reader.GetInt32() == 1;
		}

		public override void Write(Utf8JsonWriter writer, bool value, JsonSerializerOptions options)
		{
			throw new NotSupportedException();
		}
	}
}
