/*
 * Holds the types for system sensor readings and fan control, plus a small two-coordinate value
 * type. Each settings class fixes its FullName in the constructor and seeds every integer reading
 * to 0 as a default value. Each also exposes its readings as properties backed by the base value
 * store and written through SetValueNoTrackUndo. DeepCopy on either class round-trips the object
 * through XmlSerializer in memory to produce a separate instance. PortableVector stands apart,
 * pairing two doubles and printing them as x,y.
 */
using System.IO;
using System.Xml.Serialization;

namespace Panther.Core.Model
{
    /// <summary>
    /// Mutable pair of doubles; its only constructor takes both coordinates.
    /// </summary>
    public class PortableVector
    {
        public PortableVector(double x, double y)
        {
            this.X = x;
            this.Y = y;
        }
        public double X { get; set; }

        public double Y { get; set; }

        /// <summary>
        /// X and Y are joined by a comma with no space using current-culture formatting, so (1.5,
        /// 2) gives 1.5,2 under a dot-decimal culture.
        /// </summary>
        public override string ToString()
        {
            return $"{X},{Y}";
        }
    }

    /// <summary>
    /// Sensor readings grouped under the fixed name System.Sensors, with one integer property per
    /// temperature, voltage, current or fan reading.
    /// </summary>
    public class VWP2SystemSensorsSettings : DeviceModel
    {
        public VWP2SystemSensorsSettings()
        {
            // FullName is fixed here, and DeepCopy's deserialization runs this constructor again,
            // so copies get the same name.
            FullName = "System.Sensors";

            //Temperatures
            SetValue(0, nameof(BP_0v9_degC), Operation.DefaultValue, false);
            // Every reading is seeded to 0 as a default value so the getters' int casts have a
            // value before any real reading is stored.
            SetValue(0, nameof(BP_FPGACore_degC), Operation.DefaultValue, false);
            SetValue(0, nameof(BP_AboveFPGA_degC), Operation.DefaultValue, false);
            SetValue(0, nameof(BP_InletMid_degC), Operation.DefaultValue, false);
            SetValue(0, nameof(BP_ExhaustHigh_degC), Operation.DefaultValue, false);
            SetValue(0, nameof(BP_ExhaustMid_degC), Operation.DefaultValue, false);
            SetValue(0, nameof(BP_CenterLow_degC), Operation.DefaultValue, false);
            SetValue(0, nameof(BP_ExhaustLow_degC), Operation.DefaultValue, false);
            SetValue(0, nameof(PSU1_degC), Operation.DefaultValue, false);
            SetValue(0, nameof(PSU1_Fan_RPM), Operation.DefaultValue, false);
            SetValue(0, nameof(PSU2_degC), Operation.DefaultValue, false);
            SetValue(0, nameof(PSU2_Fan_RPM), Operation.DefaultValue, false);

            //Voltages and Current
            SetValue(0, nameof(BP_0v9_mA), Operation.DefaultValue, false);
            // The voltage and current readings are seeded to 0 the same way as the temperatures.
            SetValue(0, nameof(BP_0v9_mV), Operation.DefaultValue, false);
            SetValue(0, nameof(BP_1v03_mV), Operation.DefaultValue, false);
            SetValue(0, nameof(BP_1v8_mV), Operation.DefaultValue, false);
            SetValue(0, nameof(BP_3v0_mV), Operation.DefaultValue, false);
            SetValue(0, nameof(BP_3v3_mV), Operation.DefaultValue, false);
            SetValue(0, nameof(BP_5v0_mV), Operation.DefaultValue, false);
            SetValue(0, nameof(PSU1_mA), Operation.DefaultValue, false);
            SetValue(0, nameof(PSU1_mV), Operation.DefaultValue, false);
            SetValue(0, nameof(PSU2_mA), Operation.DefaultValue, false);
            SetValue(0, nameof(PSU2_mV), Operation.DefaultValue, false);
        }

        /// <summary>
        /// Builds the copy by serializing to XML and reading it back. XmlSerializer calls the
        /// parameterless constructor first, so FullName and the zero defaults are set before
        /// serialized property values overwrite them.
        /// </summary>
        public VWP2SystemSensorsSettings DeepCopy()
        {
            XmlSerializer xmlizer = new XmlSerializer(typeof(VWP2SystemSensorsSettings));
            VWP2SystemSensorsSettings newOne = null;
            using (var stream = new MemoryStream())
            {
                xmlizer.Serialize(stream, this);
                // Rewinds to the start so Deserialize reads what Serialize just wrote; left at the
                // end, deserialization would find no XML and fail.
                stream.Position = 0;
                newOne = (VWP2SystemSensorsSettings)xmlizer.Deserialize(stream);
            }
            return newOne;
        }

        /// <summary>
        /// Readings are stored through SetValueNoTrackUndo, so updating them bypasses the undo
        /// tracking that SetValue uses.
        /// </summary>
        public int BP_0v9_mA { get { return (int)GetValue(); } set { SetValueNoTrackUndo(value); ; } }
        public int BP_0v9_mV { get { return (int)GetValue(); } set { SetValueNoTrackUndo(value); ; } }
        public int BP_1v03_mV { get { return (int)GetValue(); } set { SetValueNoTrackUndo(value); ; } }
        public int BP_1v8_mV { get { return (int)GetValue(); } set { SetValueNoTrackUndo(value); ; } }
        public int BP_3v0_mV { get { return (int)GetValue(); } set { SetValueNoTrackUndo(value); ; } }
        public int BP_3v3_mV { get { return (int)GetValue(); } set { SetValueNoTrackUndo(value); ; } }
        public int BP_5v0_mV { get { return (int)GetValue(); } set { SetValueNoTrackUndo(value); ; } }
        public int PSU1_mA { get { return (int)GetValue(); } set { SetValueNoTrackUndo(value); ; } }
        public int PSU1_mV { get { return (int)GetValue(); } set { SetValueNoTrackUndo(value); ; } }
        public int PSU2_mA { get { return (int)GetValue(); } set { SetValueNoTrackUndo(value); ; } }
        public int PSU2_mV { get { return (int)GetValue(); } set { SetValueNoTrackUndo(value); ; } }


        /// <summary>
        /// Temperature readings use the same int store; each getter casts the stored value.
        /// </summary>
        public int BP_0v9_degC { get { return (int)GetValue(); } set { SetValueNoTrackUndo(value); ; } }
        public int BP_FPGACore_degC { get { return (int)GetValue(); } set { SetValueNoTrackUndo(value); ; } }
        public int BP_AboveFPGA_degC { get { return (int)GetValue(); } set { SetValueNoTrackUndo(value); ; } }
        public int BP_InletMid_degC { get { return (int)GetValue(); } set { SetValueNoTrackUndo(value); ; } }
        public int BP_ExhaustHigh_degC { get { return (int)GetValue(); } set { SetValueNoTrackUndo(value); ; } }
        public int BP_ExhaustMid_degC { get { return (int)GetValue(); } set { SetValueNoTrackUndo(value); ; } }
        public int BP_CenterLow_degC { get { return (int)GetValue(); } set { SetValueNoTrackUndo(value); ; } }
        public int BP_ExhaustLow_degC { get { return (int)GetValue(); } set { SetValueNoTrackUndo(value); ; } }
        public int PSU1_degC { get { return (int)GetValue(); } set { SetValueNoTrackUndo(value); ; } }
        public int PSU2_degC { get { return (int)GetValue(); } set { SetValueNoTrackUndo(value); ; } }

        /// <summary>
        /// Fan speeds for the two power supplies, seeded to 0 like the rest.
        /// </summary>
        public int PSU1_Fan_RPM { get { return (int)GetValue(); } set { SetValueNoTrackUndo(value); ; } }
        public int PSU2_Fan_RPM { get { return (int)GetValue(); } set { SetValueNoTrackUndo(value); ; } }
    }

    /// <summary>
    /// Fan control values grouped under the fixed name System.Temperature_Control: an overall fan
    /// speed plus per-fan RPM readings for four inlet fans, one FPGA fan and four exhaust fans.
    /// </summary>
    public class VWP2SystemTemperatureControlSettings : DeviceModel
    {
        public VWP2SystemTemperatureControlSettings()
        {
            FullName = "System.Temperature_Control";

            // All ten values start at 0 as defaults so each int-casting getter can be read
            // straight after construction.
            SetValue(0, nameof(FanSpeed), Operation.DefaultValue, false);
            SetValue(0, nameof(FanRPM_Inlet0), Operation.DefaultValue, false);
            SetValue(0, nameof(FanRPM_Inlet1), Operation.DefaultValue, false);
            SetValue(0, nameof(FanRPM_Inlet2), Operation.DefaultValue, false);
            SetValue(0, nameof(FanRPM_Inlet3), Operation.DefaultValue, false);
            SetValue(0, nameof(FanRPM_FPGA), Operation.DefaultValue, false);
            SetValue(0, nameof(FanRPM_Exhaust0), Operation.DefaultValue, false);
            SetValue(0, nameof(FanRPM_Exhaust1), Operation.DefaultValue, false);
            SetValue(0, nameof(FanRPM_Exhaust2), Operation.DefaultValue, false);
            SetValue(0, nameof(FanRPM_Exhaust3), Operation.DefaultValue, false);
        }

        /// <summary>
        /// Copies by the same XmlSerializer round trip as the sensor class. The constructor reruns
        /// on the copy before serialized values are applied.
        /// </summary>
        public VWP2SystemTemperatureControlSettings DeepCopy()
        {
            XmlSerializer xmlizer = new XmlSerializer(typeof(VWP2SystemTemperatureControlSettings));
            VWP2SystemTemperatureControlSettings newOne = null;
            using (var stream = new MemoryStream())
            {
                xmlizer.Serialize(stream, this);
                // Rewinds so Deserialize starts at the beginning of the XML just written.
                stream.Position = 0;
                newOne = (VWP2SystemTemperatureControlSettings)xmlizer.Deserialize(stream);
            }
            return newOne;
        }

        /// <summary>
        /// Alias and FullName only delegate to the base, reading and storing through the base
        /// implementation unchanged.
        /// </summary>
        public override string Alias { get { return base.Alias; } set { base.Alias = value; } }

        public override string FullName { get { return base.FullName; } set { base.FullName = value; } }

        /// <summary>
        /// Every value here is written through SetValueNoTrackUndo, so updating it bypasses the
        /// undo tracking that SetValue uses.
        /// </summary>
        public int FanSpeed { get { return (int)GetValue(); } set { SetValueNoTrackUndo(value); ; } }
        public int FanRPM_Inlet0 { get { return (int)GetValue(); } set { SetValueNoTrackUndo(value); ; } }
        public int FanRPM_Inlet1 { get { return (int)GetValue(); } set { SetValueNoTrackUndo(value); ; } }
        public int FanRPM_Inlet2 { get { return (int)GetValue(); } set { SetValueNoTrackUndo(value); ; } }
        public int FanRPM_Inlet3 { get { return (int)GetValue(); } set { SetValueNoTrackUndo(value); ; } }
        public int FanRPM_FPGA { get { return (int)GetValue(); } set { SetValueNoTrackUndo(value); ; } }
        public int FanRPM_Exhaust0 { get { return (int)GetValue(); } set { SetValueNoTrackUndo(value); ; } }
        public int FanRPM_Exhaust1 { get { return (int)GetValue(); } set { SetValueNoTrackUndo(value); ; } }
        public int FanRPM_Exhaust2 { get { return (int)GetValue(); } set { SetValueNoTrackUndo(value); ; } }
        public int FanRPM_Exhaust3 { get { return (int)GetValue(); } set { SetValueNoTrackUndo(value); ; } }
    }
}
