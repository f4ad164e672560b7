/*
 * Holds a card's health alerts and core temperature as stored model values, seeded with defaults
 * in the constructor and then refreshed by the polling items GetUpdatePollingProperties yields.
 * Its name on the unit comes from the owning slot.
 */
using System.Collections.Generic;

namespace Panther.Core.Model
{
    /// <summary>
    /// What the unit reports about a fitted card ("Slot{n}.Carddata"): its health alerts and core
    /// temperature, polled while connected.
    /// </summary>
    public class Carddata : DeviceModel
    {
        public Carddata()
        {
            // Events are off while the defaults go in and back on after, so seeding them is not
            // reported as a change.
            RaiseEvents = false;
            SetValue(ModuleHealthAlerts.OK, nameof(Alerts), Operation.DefaultValue, true, true);
            SetValue(0, nameof(CoreTemperature), Operation.DefaultValue, true, true);
            RaiseEvents = true;
        }

        public Slot Slot { get; set; }

        public override string FullName
        {
            // Slot "Slot3" gives "Slot3.Carddata"; with no slot it is just ".Carddata". The setter
            // discards its value, so the name always follows the slot.
            get => $"{Slot?.FullName}.Carddata";
            set { }
        }

        public ModuleHealthAlerts Alerts
        {
            get => (ModuleHealthAlerts)GetValue(nameof(Alerts));
            set => SetValueNoTrackUndo(value, nameof(Alerts));
        }

        /// <summary>
        /// In degrees Celsius.
        /// </summary>
        public int CoreTemperature
        {
            get => (int)GetValue(nameof(CoreTemperature));
            set => SetValueNoTrackUndo(value, nameof(CoreTemperature));
        }

        /// <summary>
        /// Alerts comes first, then CoreTemperature; subclasses can override to poll other values.
        /// </summary>
        public virtual IEnumerable<UpdatePropertyItem> GetUpdatePollingProperties()
        {
            yield return new UpdatePropertyItem(this, nameof(Alerts));
            yield return new UpdatePropertyItem(this, nameof(CoreTemperature));
        }
    }
}
