using MvvmCross.Plugin.Messenger;
using Panther.Core.Devices;

namespace Panther.Core.Services
{
    /// <summary>
    /// Messenger message with the same shape as ConfigurationChangedMesssage; subscribers can tell
    /// the two apart only by their type.
    /// </summary>
    public class ConfigurationChangingMesssage : MvxMessage
    {
        public ConfigurationChangingMesssage(object sender, DeviceConfiguration configuration) : base(sender)
        {
            Configuration = configuration;
        }

        public DeviceConfiguration Configuration { get; private set; }
    }
}
