/*
 * Edid is a device model that keeps each property in the base model's value store, keyed by the
 * property's name. Its identity is FullName, which is built only from EdidFileName, and Equals,
 * GetHashCode and both operators all compare that string. FromByteArray creates a new instance and
 * fills only Manufacturer, decoding it from the raw EDID bytes.
 */
using System;

namespace Panther.Core.Model
{
    public class Edid : DeviceModel, IEquatable<Edid>
    {
        public static readonly string NameFormat = "EDID.{0}";

        /// <summary>
        /// The file name is dropped into NameFormat, so an EdidFileName of "ABC" gives "EDID.ABC".
        /// </summary>
        public override string FullName => string.Format(Edid.NameFormat, EdidFileName);

        public string EdidFileName {
            // Values are read back by their key and cast, so the int getters below throw if
            // GetValue returns null.
            get { return (string)GetValue("EdidFileName"); }
            set { SetValueNoTrackUndo(value, "EdidFileName"); }
        }

        public string EdidFileNameWithExtension => $"{EdidFileName}.EDD";

        public string EdidFileNameWithExtensionUpper => $"{EdidFileName}.EDD".ToUpperInvariant();

        /// <summary>
        /// The match is case-insensitive and looks for a DEFAULTS folder segment anywhere in the
        /// path. A null Filename gives false.
        /// </summary>
        public bool IsDefault => Filename?.Contains(@"\DEFAULTS\", StringComparison.InvariantCultureIgnoreCase) ?? false;

        public string Name
        {
            get { return (string)GetValue("Name"); }
            set { SetValueNoTrackUndo(value, "Name"); }
        }

        public string Manufacturer
        {
            get { return (string)GetValue("Manufacturer"); }
            set { SetValueNoTrackUndo(value, "Manufacturer"); }
        }

        public string Filename
        {
            get { return (string)GetValue("Filename"); }
            set { SetValueNoTrackUndo(value, "Filename"); }
        }

        public string EDIDVersion
        {
            get { return (string)GetValue("EDIDVersion"); }
            set { SetValueNoTrackUndo(value, "EDIDVersion"); }
        }

        public string ManufactureDate
        {
            get { return (string)GetValue("ManufactureDate"); }
            set { SetValueNoTrackUndo(value, "ManufactureDate"); }
        }

        public int SerialNumber
        {
            get { return (int)GetValue("SerialNumber"); }
            set { SetValueNoTrackUndo(value, "SerialNumber"); }
        }

        public int Width_mm
        {
            get { return (int)GetValue("Width_mm"); }
            set { SetValueNoTrackUndo(value, "Width_mm"); }
        }

        public int Height_mm
        {
            get { return (int)GetValue("Height_mm"); }
            set { SetValueNoTrackUndo(value, "Height_mm"); }
        }

        public int HorizBdr_pix
        {
            get { return (int)GetValue("HorizBdr_pix"); }
            set { SetValueNoTrackUndo(value, "HorizBdr_pix"); }
        }

        public int VertBdr_pix
        {
            get { return (int)GetValue("VertBdr_pix"); }
            set { SetValueNoTrackUndo(value, "VertBdr_pix"); }
        }

        public int Extensions
        {
            get { return (int)GetValue("Extensions"); }
            set { SetValueNoTrackUndo(value, "Extensions"); }
        }

        /// <summary>
        /// The array needs at least ten bytes, or indexing throws. Every property other than
        /// Manufacturer keeps whatever the object creator sets.
        /// </summary>
        public static Edid FromByteArray(byte[] edidArray)
        {
            var edid = Providers.ObjectCreator.Create<Edid>((object)null);
            char[] letters = new char[3];
            // "Manufacturer Name (3 letters in 16 bits here)"
            int ida = (edidArray[8] >> 2) & 0x1F;
            // Bytes 8 and 9 hold three 5-bit codes. For example, 0x04 0x43 gives ida=1, idb=2 and
            // idc=3, which becomes "ABC".
            int idb = ((edidArray[8] & 0x03) << 3) | ((edidArray[9] >> 5) & 0x07);
            int idc = edidArray[9] & 0x1F;

            // Code 1 maps to 'A', and a code of 0 would give '@'.
            letters[0] = (char)('A' + ida - 1);
            letters[1] = (char)('A' + idb - 1);
            letters[2] = (char)('A' + idc - 1);

            edid.Manufacturer = new string(letters);

            return edid;
        }

        public override string ToString()
        {
            return EdidFileNameWithExtension;
        }

        public override bool Equals(object obj)
        {
            var itemToTest = obj as Edid;
            if (itemToTest == null) {
                return false;
            }
            return Equals(itemToTest);
        }

        public override int GetHashCode()
        {
            // Required to override GetHashCode when overriding Equals
            // http://stackoverflow.com/a/371348
            return FullName.GetHashCode();
        }

        public bool Equals(Edid other)
        {
            if (ReferenceEquals(other, this)) {
                return true;
            }
            if (ReferenceEquals(other, null)) {
                return false;
            }
            // Two instances with the same EdidFileName are equal even when their other properties
            // differ.
            return (FullName == other.FullName);
        }

        public static bool operator ==(Edid myItem1, Edid myItem2)
        {
            // The static object.Equals returns true when both are null and false when only one is
            // null. Otherwise it calls the overridden Equals.
            return Equals(myItem1, myItem2);
        }

        public static bool operator !=(Edid myItem1, Edid myItem2)
        {
            return !(myItem1 == myItem2);
        }
    }
}
