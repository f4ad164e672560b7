/*
 * Messenger message carrying a PowerModes value, set once through the constructor because its
 * setter is private.
 */
using MvvmCross.Plugin.Messenger;

namespace Panther.Core.Services
{
    public class PowerModeChangedMesssage : MvxMessage
    {
        public PowerModeChangedMesssage(object sender, PowerModes powerModes) : base(sender)
        {
            PowerMode = powerModes;
        }

        public PowerModes PowerMode { get; private set; }
    }
}
