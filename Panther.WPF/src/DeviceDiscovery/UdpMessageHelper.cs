/*
 * Reads and writes fixed-size fields in a byte buffer, advancing an offset passed by ref, so one
 * offset variable threads through a whole message in field order. Integers are big-endian. Each
 * call checks bounds before touching the buffer and throws ArgumentException, leaving offset
 * unchanged, if the field would overrun.
 */
using System.Text;

namespace Panther.WPF.DeviceDiscovery
{
    public static class UdpMessageHelper
    {
        public static string GetString(byte[] msg, ref int offset, int fieldSize, bool nullTerminated)
        {
            if (offset + fieldSize > msg.Length) throw new System.ArgumentException("Message too short");
            var sb = new StringBuilder(fieldSize);
            for (int i = 0; i < fieldSize; i++)
            {
                // Each byte becomes the char with the same code (0–255), with no text encoding; a
                // zero ends the string early, yet offset still advances by fieldSize.
                char ch = (char)msg[offset + i];
                if (ch == '\0' && nullTerminated) break;
                sb.Append(ch);
            }
            offset += fieldSize;
            return sb.ToString();
        }
        public static byte GetUint8(byte[] msg, ref int offset)
        {
            if (offset + 1 > msg.Length) throw new System.ArgumentException("Message too short");
            return msg[offset++];
        }
        public static ushort GetUint16(byte[] msg, ref int offset)
        {
            if (offset + 2 > msg.Length) throw new System.ArgumentException("Message too short");
            // The high byte comes first, so bytes 0x12, 0x34 give 0x1234; C# evaluates the left
            // operand first, so the increments read in order.
            return (ushort)((msg[offset++] << 8) | msg[offset++]);
        }
        public static uint GetUint32(byte[] msg, ref int offset)
        {
            if (offset + 4 > msg.Length) throw new System.ArgumentException("Message too short");
            return (uint)((msg[offset++] << 24) | (msg[offset++] << 16) | (msg[offset++] << 8) | msg[offset++]);
        }
        public static void PutString(byte[] msg, ref int offset, int fieldSize, bool nullTerminated, string s)
        {
            if (offset + fieldSize > msg.Length) throw new System.ArgumentException("Message too short");
            // Each char keeps only its low byte; shorter strings are zero-padded and longer ones
            // are cut at fieldSize.
            for (int i = 0; i < fieldSize; i++) msg[offset + i] = (byte)(i < s.Length ? s[i] : 0);
            // Forcing the last byte to zero keeps at most fieldSize-1 characters, so with
            // fieldSize 4, "ABCD" is written as "ABC\0".
            if (nullTerminated && fieldSize > 0) msg[offset + fieldSize - 1] = 0;
            offset += fieldSize;
        }
        public static void PutUint8(byte[] msg, ref int offset, byte value)
        {
            if (offset + 1 > msg.Length) throw new System.ArgumentException("Message too short");
            msg[offset++] = value;
        }
        public static void PutUint16(byte[] msg, ref int offset, ushort value)
        {
            if (offset + 2 > msg.Length) throw new System.ArgumentException("Message too short");
            msg[offset++] = (byte)(value >> 8);
            msg[offset++] = (byte)value;
        }
        public static void PutUint32(byte[] msg, ref int offset, uint value)
        {
            if (offset + 4 > msg.Length) throw new System.ArgumentException("Message too short");
            msg[offset++] = (byte)(value >> 24);
            msg[offset++] = (byte)(value >> 16);
            msg[offset++] = (byte)(value >> 8);
            msg[offset++] = (byte)value;
        }
    }
}
