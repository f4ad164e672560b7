/*
 * Keeps integer readings, the _mV, _mA, _degC and _RPM values, as entries in the DeviceModel
 * property store, each exposed by a property that reads and writes the entry keyed by its own
 * name. The constructor seeds all 22 keys with 0 so every getter has a value to unbox. DeepCopy
 * clones the whole object through an XML round trip. All setters go through SetValueNoTrackUndo
 * rather than SetValue.
 */
using System.Xml.Serialization;
using System.IO;

namespace Panther.Core.Model
{
    public class VPSystemSensorsSettings : DeviceModel, IVPSystemSensorsSettings
    {
        public VPSystemSensorsSettings() 
        {
            FullName = "System.Sensors";

            // Keys are string literals that must equal the property names exactly; renaming a
            // property without its literal leaves its getter reading a key this constructor never
            // seeds.
            SetValue(0, "BP0v9_degC");
            SetValue(0, "BPTemperature_degC");
            SetValue(0, "BPFPGACore_degC");
            SetValue(0, "BPCenterLow_degC");
            SetValue(0, "PSU1_degC");
            SetValue(0, "PSU1Fan_RPM");
            SetValue(0, "PSU2_degC");
            SetValue(0, "PSU2Fan_RPM");

            // The literal 0 boxes an int, which the (int) casts in the getters require; seeding 0L
            // or 0.0 instead would make them throw InvalidCastException.
            SetValue(0, "BP0v9_mA");
            SetValue(0, "BP0v9_mV");
            SetValue(0, "BP1v03_mV");
            SetValue(0, "BP1v2_mV");
            SetValue(0, "BP1v5_mV");
            SetValue(0, "BP1v8_mV");
            SetValue(0, "BP2v5_mV");

            SetValue(0, "BP3v0_mV");
            SetValue(0, "BP3v3_mV");
            SetValue(0, "BP5v0_mV");
            SetValue(0, "PSU1_mA");
            SetValue(0, "PSU1_mV");
            SetValue(0, "PSU2_mA");
            SetValue(0, "PSU2_mV");

        }

        // Create a deep copy of an object: https://stackoverflow.com/questions/129389/how-do-you-do-a-deep-copy-of-an-object-in-net

        public VPSystemSensorsSettings DeepCopy()
        {
            // XmlSerializer runs the parameterless constructor during Deserialize and then assigns
            // each serialized public property, so seeded keys are overwritten only by values
            // present in the XML.
            System.Xml.Serialization.XmlSerializer xmlSerializer = new System.Xml.Serialization.XmlSerializer(typeof(VPSystemSensorsSettings));
            VPSystemSensorsSettings source = null;
            // Serialize the object to a memory stream to convert it to a byte array.
            using (var memoryStream = new System.IO.MemoryStream())
            {
                // Unlike UserCertificateSettings.DeepCopy, failures here are not caught and
                // propagate to the caller.
                xmlSerializer.Serialize(memoryStream, this);
                // Rewinding is required because Serialize leaves the position at the end of the
                // written XML.
                memoryStream.Position = 0;

                source = (VPSystemSensorsSettings)xmlSerializer.Deserialize(memoryStream);
            }
            return source;
        }

        // Observable properties
        public int BP0v9_mA
        {
            // The unboxing cast needs the stored value to be a boxed int, as both the constructor
            // and the int setter supply.
            get => (int)GetValue(nameof(BP0v9_mA));
            set => SetValueNoTrackUndo(value, nameof(BP0v9_mA));
        }

        public int BP0v9_mV
        {
            get => (int)GetValue(nameof(BP0v9_mV));
            set => SetValueNoTrackUndo(value, nameof(BP0v9_mV));
        }

        public int BP1v03_mV
        {
            get => (int)GetValue(nameof(BP1v03_mV));
            set => SetValueNoTrackUndo(value, nameof(BP1v03_mV));
        }

        public int BP1v2_mV
        {
            get => (int)GetValue(nameof(BP1v2_mV));
            set => SetValueNoTrackUndo(value, nameof(BP1v2_mV));
        }

        public int BP1v5_mV
        {
            get => (int)GetValue(nameof(BP1v5_mV));
            set => SetValueNoTrackUndo(value, nameof(BP1v5_mV));
        }

        public int BP1v8_mV
        {
            get => (int)GetValue(nameof(BP1v8_mV));
            set => SetValueNoTrackUndo(value, nameof(BP1v8_mV));
        }

        public int BP2v5_mV
        {
            get => (int)GetValue(nameof(BP2v5_mV));
            set => SetValueNoTrackUndo(value, nameof(BP2v5_mV));
        }

        public int BP3v0_mV
        {
            get => (int)GetValue(nameof(BP3v0_mV));
            set => SetValueNoTrackUndo(value, nameof(BP3v0_mV));
        }

        public int BP3v3_mV
        {
            get => (int)GetValue(nameof(BP3v3_mV));
            set => SetValueNoTrackUndo(value, nameof(BP3v3_mV));
        }

        public int BP5v0_mV
        {
            get => (int)GetValue(nameof(BP5v0_mV));
            set => SetValueNoTrackUndo(value, nameof(BP5v0_mV));
        }

        /// <summary>
        /// PSU1 and PSU2 each have their own _mA and _mV keys; a wrong nameof argument in one of
        /// these near-identical blocks would make two properties share a key.
        /// </summary>
        public int PSU1_mA
        {
            get => (int)GetValue(nameof(PSU1_mA));
            set => SetValueNoTrackUndo(value, nameof(PSU1_mA));
        }

        public int PSU1_mV
        {
            get => (int)GetValue(nameof(PSU1_mV));
            set => SetValueNoTrackUndo(value, nameof(PSU1_mV));
        }

        public int PSU2_mA
        {
            get => (int)GetValue(nameof(PSU2_mA));
            set => SetValueNoTrackUndo(value, nameof(PSU2_mA));
        }

        public int PSU2_mV
        {
            get => (int)GetValue(nameof(PSU2_mV));
            set => SetValueNoTrackUndo(value, nameof(PSU2_mV));
        }



        public int BP0v9_degC
        {
            get => (int)GetValue(nameof(BP0v9_degC));
            set => SetValueNoTrackUndo(value, nameof(BP0v9_degC));
        }

        public int BPTemperature_degC
        {
            get => (int)GetValue(nameof(BPTemperature_degC));
            set => SetValueNoTrackUndo(value, nameof(BPTemperature_degC));
        }

        public int BPFPGACore_degC
        { 
            get => (int)GetValue(nameof(BPFPGACore_degC));
            set => SetValueNoTrackUndo(value, nameof(BPFPGACore_degC));
        }

        public int BPCenterLow_degC
        {
            get => (int)GetValue(nameof(BPCenterLow_degC));
            set => SetValueNoTrackUndo(value, nameof(BPCenterLow_degC));
        }

        public int PSU1_degC
        {
            get => (int)GetValue(nameof(PSU1_degC));
            set => SetValueNoTrackUndo(value, nameof(PSU1_degC));
        }

        public int PSU2_degC
        {
            get => (int)GetValue(nameof(PSU2_degC));
            set => SetValueNoTrackUndo(value, nameof(PSU2_degC));
        }





        /// <summary>
        /// Fan speeds are seeded in the constructor next to the PSU temperatures, so the order
        /// there differs from the property order here; only the key names matter.
        /// </summary>
        public int PSU1Fan_RPM
        {
            get => (int)GetValue(nameof(PSU1Fan_RPM));
            set => SetValueNoTrackUndo(value, nameof(PSU1Fan_RPM));
        }

        public int PSU2Fan_RPM
        {
            get => (int)GetValue(nameof(PSU2Fan_RPM));
            set => SetValueNoTrackUndo(value, nameof(PSU2Fan_RPM));
        }

    }
}
