using MvvmCross.Plugin.Messenger;

namespace Panther.Core.Devices
{
    /// <summary>
    /// Published when the configuration's changes have been accepted (sent to or taken from the unit).
    /// </summary>
    public class ConfigurationAcceptChangesMesssage : MvxMessage
    {
        public ConfigurationAcceptChangesMesssage(object sender) : base(sender)
        {
        }
    }
}
