/*
 * Stores a FanSpeed value and RPM readings for four inlet fans, a FanRPM_FPGA fan and four exhaust
 * fans as int entries in the DeviceModel property store, with FullName
 * "System.TemperatureControl". Unlike the sensor settings, the constructor seeds keys with nameof,
 * so a property rename keeps key and accessor in step. DeepCopy clones through an XmlSerializer
 * round trip without catching failures.
 */
using System.IO;
using System.Xml.Serialization;

namespace Panther.Core.Model
{
    public class VPSystemTemperatureControlSettings : DeviceModel, IVPSystemTemperatureControlSettings
    {
        public VPSystemTemperatureControlSettings() 
        {
            // FullName is assigned before any SetValue call; the override below forwards it to
            // DeviceModel unchanged.
            FullName = "System.TemperatureControl";

            // Each seeded 0 is a boxed int, which the (int) unboxing casts in the getters need.
            SetValue(0, nameof(FanSpeed));
            SetValue(0, nameof(FanRPM_Inlet0));
            SetValue(0, nameof(FanRPM_Inlet1));
            SetValue(0, nameof(FanRPM_Inlet2));
            SetValue(0, nameof(FanRPM_Inlet3));
            SetValue(0, nameof(FanRPM_FPGA));

            // The exhaust keys mirror the four inlet keys; all ten keys must exist before the
            // first read, since each getter unboxes the stored value directly.
            SetValue(0, nameof(FanRPM_Exhaust0));
            SetValue(0, nameof(FanRPM_Exhaust1));
            SetValue(0, nameof(FanRPM_Exhaust2));
            SetValue(0, nameof(FanRPM_Exhaust3));
        }

        // Create a deep copy of an object: https://stackoverflow.com/questions/129389/how-do-you-do-a-deep-copy-of-an-object-in-net

        public VPSystemTemperatureControlSettings DeepCopy()
        {
            System.Xml.Serialization.XmlSerializer xmlSerializer = new System.Xml.Serialization.XmlSerializer(typeof(VPSystemTemperatureControlSettings));
            VPSystemTemperatureControlSettings source = null;
            // Serialize the object to a memory stream to convert it to a byte array.
            using (var memoryStream = new System.IO.MemoryStream())
            {
                // Serialize writes the public read/write properties, and Deserialize builds the
                // copy with the parameterless constructor before assigning them back.
                xmlSerializer.Serialize(memoryStream, this);
                // Rewind so Deserialize reads from the start of the XML just written.
                memoryStream.Position = 0;

                source = (VPSystemTemperatureControlSettings)xmlSerializer.Deserialize(memoryStream);
            }
            return source;
        }

        /// <summary>
        /// These overrides only forward to DeviceModel; unlike UserCertificateSettings.Alias they
        /// carry no XmlIgnore of their own.
        /// </summary>
        public override string Alias { get => base.Alias; set => base.Alias = value; }

        public override string FullName { get => base.FullName; set => base.FullName = value; }

        // Observable properties

        public int FanSpeed
        {
            get => (int)GetValue(nameof(FanSpeed));
            set => SetValueNoTrackUndo(value, nameof(FanSpeed));
        }

        public int FanRPM_Inlet0
        {
            get => (int)GetValue(nameof(FanRPM_Inlet0));
            set => SetValueNoTrackUndo(value, nameof(FanRPM_Inlet0));
        }

        public int FanRPM_Inlet1
        {
            get => (int)GetValue(nameof(FanRPM_Inlet1));
            set => SetValueNoTrackUndo(value, nameof(FanRPM_Inlet1));
        }

        public int FanRPM_Inlet2
        {
            get => (int)GetValue(nameof(FanRPM_Inlet2));
            set => SetValueNoTrackUndo(value, nameof(FanRPM_Inlet2));
        }

        public int FanRPM_Inlet3
        {
            get => (int)GetValue(nameof(FanRPM_Inlet3));
            set => SetValueNoTrackUndo(value, nameof(FanRPM_Inlet3));
        }

        public int FanRPM_FPGA
        {
            get => (int)GetValue(nameof(FanRPM_FPGA));
            set => SetValueNoTrackUndo(value, nameof(FanRPM_FPGA));
        }

        public int FanRPM_Exhaust0
        {
            get => (int)GetValue(nameof(FanRPM_Exhaust0));
            set => SetValueNoTrackUndo(value, nameof(FanRPM_Exhaust0));
        }

        public int FanRPM_Exhaust1
        {
            get => (int)GetValue(nameof(FanRPM_Exhaust1));
            set => SetValueNoTrackUndo(value, nameof(FanRPM_Exhaust1));
        }

        public int FanRPM_Exhaust2
        {
            get => (int)GetValue(nameof(FanRPM_Exhaust2));
            set => SetValueNoTrackUndo(value, nameof(FanRPM_Exhaust2));
        }

        public int FanRPM_Exhaust3
        {
            get => (int)GetValue(nameof(FanRPM_Exhaust3));
            set => SetValueNoTrackUndo(value, nameof(FanRPM_Exhaust3));
        }

    }
}
