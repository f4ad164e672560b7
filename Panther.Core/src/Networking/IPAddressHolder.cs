/*
 * Holds an IPv4 address as a 32-bit value inside an Int64. It can be built from an integer, from
 * four big-endian bytes, or by parsing dotted-decimal, 0x-prefixed hexadecimal or plain decimal
 * text. Parse ends in a constructor with a range or length check, and every failure is rethrown as
 * ArgumentException naming the input and the form tried. GetAddressBytes splits the value back
 * into octets for ToString and IsLinkLocal.
 */
using System;
using System.Text;
using System.Globalization;

namespace Panther.Core.Networking
{
    public class IPAddressHolder
    {
        #region Instance data
        /// <summary>
        /// Always between 0 and 0xFFFFFFFF, because both constructors enforce that range.
        /// </summary>
        private Int64 _address;
        #endregion

        #region Constructors
        public IPAddressHolder(Int64 address)
        {
            // The mask keeps only the low 32 bits, so any value it changes is rejected, including
            // every negative value.
            if (address != (address & 0xFFFFFFFF))
            {
                throw new ArgumentException("address out of range");
            }

            _address = address;
        }

        public IPAddressHolder(byte[] address, int offset)
        {
            if (address == null)
            {
                throw new ArgumentException("address cannot be null");
            }

            if (offset + 4 > address.Length)
            {
                throw new ArgumentException("address array too short");
            }

            _address = 0;

            for (int i = 0; i < 4; ++i)
            {
                // Shifts in one octet at a time, most significant first, so bytes 192, 168, 1, 10
                // give 0xC0A8010A.
                _address = (_address << 8) + address[offset + i];
            }
        }

        public IPAddressHolder(byte[] address) : this(address, 0)
        {
        }
        #endregion

        #region Interface
        public Int64 GetAddress()
        {
            return _address;
        }

        public byte[] GetAddressBytes()
        {
            // Each shift moves one octet into the low byte, and the byte cast drops the higher
            // bits.
            return
                [
                    (byte)(_address >> 24),
                    (byte)(_address >> 16),
                    (byte)(_address >> 8),
                    (byte)((_address) & 0xFF)
                ];
        }

        public static IPAddressHolder Parse(string ipString)
        {
            if (ipString == null)
            {
                throw new ArgumentException("ipString cannot be null");
            }

            // Any '.' selects dotted-decimal, so "0x1.2" is parsed as dotted and fails on the hex
            // text.
            if (ipString.IndexOf('.') >= 0)
            {
                try
                {
                    byte[] address = new byte[4];
                    string portion = ipString;

                    for (int i = 0; i < 4; ++i)
                    {
                        int dot = portion.IndexOf('.');

                        if (dot < 0)
                        {
                            if (i != 3)
                            {
                                throw new ArgumentException("too few '.'s");
                            }

                            dot = portion.Length;
                        }

                        string sPortion = portion.Substring(0, dot);

                        // NumberStyles.None rejects signs and spaces. Values above 255 overflow,
                        // and the catch below rewraps that error.
                        address[i] = byte.Parse(sPortion, NumberStyles.None);

                        if (i != 3)
                        {
                            // A trailing dot, as in "1.2.3.", leaves no text for the next octet.
                            if (dot + 1 >= portion.Length)
                            {
                                throw new ArgumentException("too few values");
                            }

                            portion = portion.Substring(dot + 1);
                        }
                    }

                    return new IPAddressHolder(address);
                }
                catch (Exception ex)
                {
                    throw new ArgumentException("ipString (" + ipString + ") cannot be parsed as dotted-decimal (" + ex.Message + ")");
                }
            }
            else if (ipString.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                try
                {
                    // The hex value still goes through the range check in the Int64 constructor,
                    // so "0x100000000" is rejected.
                    return new IPAddressHolder(Int64.Parse(ipString[2..], NumberStyles.AllowHexSpecifier));
                }
                catch (Exception ex)
                {
                    throw new ArgumentException("ipString (" + ipString + ") cannot be parsed as hexadecimal (" + ex.Message + ")");
                }
            }
            else
            {
                try
                {
                    // Here the whole text is the 32-bit value, e.g. "3232235786" is 192.168.1.10.
                    return new IPAddressHolder(Int64.Parse(ipString, NumberStyles.None));
                }
                catch (Exception ex)
                {
                    throw new ArgumentException("ipString (" + ipString + ") cannot be parsed as decimal (" + ex.Message + ")");
                }
            }
        }

        /// <summary>
        /// Wraps Parse and catches every exception, returning false with a null result.
        /// </summary>
        public static bool TryParse(string ipString, out IPAddressHolder? result)
        {
            bool rValue = false;

            try
            {
                result = Parse(ipString);
                rValue = true;
            }
            catch (Exception)
            {
                result = null;
            }

            return rValue;
        }

        public bool IsValid()
        {
            return _address != 0;
        }

        public bool IsLinkLocal()
        {
            // Matches the 169.254.x.x range by its first two octets.
            return (byte)(_address >> 24) == 169 && (byte)(_address >> 16) == 254;
        }

        public override string ToString()
        {
            byte[] ipBytes = GetAddressBytes();
            var buffer = new StringBuilder();

            for (int i = 0; i < 4; ++i)
            {
                if (i != 0)
                {
                    buffer.Append('.');
                }

                buffer.Append((int)ipBytes[i]);
            }

            return buffer.ToString();
        }
        #endregion
    }
}
