using MvvmCross.Plugin.Messenger;

namespace Panther.Core.Devices
{
    /// <summary>
    /// Published when the configuration's operation changes, so editor items refresh their geometry.
    /// </summary>
    public class ConfigurationOperationChangedMesssage : MvxMessage
    {
        public ConfigurationOperationChangedMesssage(object sender) : base(sender)
        {
        }
    }
}
