/*
 * MvvmCross messenger message carrying a sender and a DeviceConfiguration, fixed at construction
 * because the property's setter is private.
 */
using MvvmCross.Plugin.Messenger;
using Panther.Core.Devices;

namespace Panther.Core.Services
{
    public class ConfigurationChangedMesssage : MvxMessage
    {
        public ConfigurationChangedMesssage(object sender, DeviceConfiguration configuration) : base(sender)
        {
            Configuration = configuration;
        }

        public DeviceConfiguration Configuration { get; private set; }
    }
}
