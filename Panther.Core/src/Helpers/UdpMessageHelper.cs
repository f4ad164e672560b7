using System;
using System.Text;

namespace Panther.Core.Helpers
{
	/// <summary>
	/// Provides extension methods for messages received from UDP.
	/// </summary>
	public static class UdpMessageHelper
	{
		/// <summary>
		/// Obtians a string of a given fixed length at the offset in a byte array,
		/// incrementing the offset by the given length.
		/// </summary>
		/// <param name="msg">The byte array.</param>
		/// <param name="offset">The offset into the byte array.</param>
		/// <param name="fieldSize">The length of the field.</param>
		/// <param name="nullTerminated">True if the string is null terminated, false otherwise.</param>
		/// <returns>The string.</returns>
		public static string GetString(byte[] msg, ref int offset, int fieldSize, bool nullTerminated)
		{
			// The bounds check runs before anything is read, so a short message leaves offset
			// unchanged.
			if (offset + fieldSize > msg.Length)
			{
				throw new ArgumentException("Message too short");
			}

			StringBuilder sb = new StringBuilder(fieldSize);

			for (int i = 0; i < fieldSize; i++)
			{
				// Each byte maps straight to one char (Latin-1 style); multi-byte encodings are
				// not decoded.
				char c = (char)msg[offset + i];

				if (c == '\0' && nullTerminated)
				{
					break;
				}

				sb.Append(c);
			}

			// Offset always moves the full field width, even when a null ends the string early.
			offset += fieldSize;

			return sb.ToString();
		}

		/// <summary>
		/// Obtains a null-terminated string of a given fixed length (a name padded with zeros).
		/// </summary>
		public static string GetString(byte[] msg, ref int offset, int fieldSize)
		{
			return GetString(msg, ref offset, fieldSize, true);
		}

		/// <summary>
		/// Gets a single byte from the message.
		/// </summary>
		/// <param name="msg">The message.</param>
		/// <param name="offset">The offset in the message.</param>
		/// <returns>The byte.</returns>
		public static byte GetUint8(byte[] msg, ref int offset)
		{
			if (offset + 1 > msg.Length)
			{
				throw new ArgumentException("Message too short");
			}

			return msg[offset++];
		}

		/// <summary>
		/// Gets a 16-bit value, in big-endian format, from the message.
		/// </summary>
		/// <param name="msg">The message.</param>
		/// <param name="offset">The offset in the message.</param>
		/// <returns>The 16-bit value.</returns>
		public static ushort GetUint16(byte[] msg, ref int offset)
		{
			if (offset + 2 > msg.Length)
			{
				throw new ArgumentException("Message too short");
			}

			// The high byte comes first: bytes 0x12 0x34 give 0x1234.
			ushort result = (ushort)((msg[offset++] << 8) | msg[offset++]);
			return result;
		}

		/// <summary>
		/// Gets a 32-bit value, in big-endian format, from the message.
		/// </summary>
		/// <param name="msg">The message.</param>
		/// <param name="offset">The offset in the message.</param>
		/// <returns>The 32-bit value.</returns>
		public static uint GetUint32(byte[] msg, ref int offset)
		{
			if (offset + 4 > msg.Length)
			{
				throw new ArgumentException("Message too short");
			}

			// Bytes 0x01 0x02 0x03 0x04 give 0x01020304; the shifts are done as int and the cast
			// keeps the bit pattern.
			uint n = (uint)((msg[offset++] << 24) | (msg[offset++] << 16) | (msg[offset++] << 8) | msg[offset++]);
			return n;
		}

		/// <summary>
		/// Puts a string of a given fixed length at the offset in a byte array,
		/// incrementing the offset by the given length.
		/// </summary>
		/// <param name="msg">The byte array.</param>
		/// <param name="offset">The offset into the byte array.</param>
		/// <param name="fieldSize">The length of the field.</param>
		/// <param name="nullTerminated">True if the string is null terminated, false otherwise.</param>
		/// <param name="s">The string to write.</param>
		public static void PutString(byte[] msg, ref int offset, int fieldSize, bool nullTerminated, string s)
		{
			if (offset + fieldSize > msg.Length)
			{
				throw new ArgumentException("Message too short");
			}

			for (int i = 0; i < fieldSize; i++)
			{
				// Characters beyond fieldSize are truncated, and the remainder of the field is
				// zero-padded.
				if (i < s.Length)
				{
					// The cast keeps only the low 8 bits of each char, so non-Latin-1 characters
					// are altered.
					msg[offset + i] = (byte)s[i];
				}
				else
				{
					msg[offset + i] = 0;
				}
			}

			if (nullTerminated)
			{
				// Null termination overwrites the last byte, so at most fieldSize - 1 characters
				// survive; a 4-byte field holding "ABCD" becomes "ABC".
				msg[offset + fieldSize - 1] = 0;
			}

			offset += fieldSize;
		}

		/// <summary>
		/// Sets a single byte in the message.
		/// </summary>
		/// <param name="msg">The message.</param>
		/// <param name="offset">The offset in the message.</param>
		/// <param name="value">The byte value.</param>
		public static void PutUint8(byte[] msg, ref int offset, byte value)
		{
			if (offset + 1 > msg.Length)
			{
				throw new ArgumentException("Message too short");
			}

			msg[offset++] = value;
		}

		/// <summary>
		/// Sets a 16-bit value, in big-endian format, in the message.
		/// </summary>
		/// <param name="msg">The message.</param>
		/// <param name="offset">The offset in the message.</param>
		/// <param name="value">The 16-bit value.</param>
		public static void PutUint16(byte[] msg, ref int offset, UInt16 value)
		{
			if (offset + 2 > msg.Length)
			{
				throw new ArgumentException("Message too short");
			}

			// The value is written high byte first: 0x1234 becomes 0x12 0x34.
			msg[offset++] = (byte)(value >> 8);
			msg[offset++] = (byte)value;
		}

		/// <summary>
		/// Sets a 32-bit value, in big-endian format, in the message.
		/// </summary>
		/// <param name="msg">The message.</param>
		/// <param name="offset">The offset in the message.</param>
		/// <param name="value">The 32-bit value.</param>
		public static void PutUint32(byte[] msg, ref int offset, UInt32 value)
		{
			if (offset + 4 > msg.Length)
			{
				throw new ArgumentException("Message too short");
			}

			// The value is written high byte first: 0x01020304 becomes 0x01 0x02 0x03 0x04.
			msg[offset++] = (byte)(value >> 24);
			msg[offset++] = (byte)(value >> 16);
			msg[offset++] = (byte)(value >> 8);
			msg[offset++] = (byte)value;
		}
	}
}
