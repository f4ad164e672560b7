using System.Collections.Generic;
using System.Linq;
using Panther.Core.Devices.Scoping;
using Panther.Core.Model;

namespace Panther.Core.Devices.Events
{
    // window change
    public class WindowEvents : EventBase
    {
        public const string CategoryID = "WINDOW";

        public WindowEvents() : base(CategoryID)
        {

        }

        /// <summary>
        /// data[0] window FullName, data[1] property, data[2] value. A new input is announced, so
        /// editors that keep the window's state can follow it.
        /// </summary>
        public bool PROPERTY_CHANGED(IList<string> data)
        {
            if (Device.SyncStatusWithDevice != SyncStatus.Unsynced)
            {
                var window = Device.Configuration.Windows.FirstOrDefault(w => w.FullName == data[0]);
                if (window == null)
                {
                    return true;
                }

                using (new SuspendImmediateMode(Device))
                {
                    window.SetPropertyFromString(data[1], data[2], true);
                }

                if (data[1] == nameof(Window.Input))
                {
                    Messenger.Publish(new WindowInputChangedMessage(this, window, window.Input));
                }
            }

            return true;
        }
    }
}
