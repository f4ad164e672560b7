/*
 * Reads a JSON integer as a 64-bit value and wraps it in an IPAddressHolder, so discovery replies
 * can carry addresses as numbers; writing throws NotSupportedException, so it serves
 * deserialization only.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using Panther.Core.Networking;

namespace Panther.Core.DeviceDiscovery.Helpers
{
	public class IPAddressHolderJsonConverter: JsonConverter<IPAddressHolder>
	{
		public override IPAddressHolder Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
		{
			return new IPAddressHolder(reader.GetInt64());
		}

		public override void Write(Utf8JsonWriter writer, IPAddressHolder value, JsonSerializerOptions options)
		{
			throw new NotSupportedException();
		}
	}
}
