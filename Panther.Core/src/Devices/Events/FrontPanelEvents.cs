/*
 * Maps front-panel LOCKED and UNLOCKED events onto the configured front panel's Lock property.
 */
using System.Collections.Generic;
using Panther.Core.Model.FrontPanels;

namespace Panther.Core.Devices.Events
{
    public class FrontPanelEvents : EventBase
    {
        public const string CategoryID = "FRONTPANEL";

        public FrontPanelEvents() : base(CategoryID)
        {

        }

        // NOTE: Events for data update handled by the Factory
        public bool LOCKED(IList<string> data)
        {
            // The event data is ignored. Any null link in the chain skips the update, and the
            // handler still returns true.
            Device?.Configuration?.FrontPanel?.SetPropertyFromString("Lock", Model.FrontPanels.Lock.On.ToString(), true);

            return true;
        }

        public bool UNLOCKED(IList<string> data)
        {
            Device?.Configuration?.FrontPanel?.SetPropertyFromString("Lock", Model.FrontPanels.Lock.Off.ToString(), true);

            return true;
        }
    }
}
