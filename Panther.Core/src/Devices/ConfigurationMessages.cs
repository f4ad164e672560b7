using MvvmCross.Plugin.Messenger;

namespace Panther.Core.Devices
{
    /// <summary>
    /// Base of the messages about one configuration's life; receivers compare Configuration with
    /// their own, as every configuration's messages reach every subscriber.
    /// </summary>
    public abstract class ConfigurationMessageBase : MvxMessage
    {
        protected ConfigurationMessageBase(object sender, DeviceConfiguration configuration) : base(sender)
        {
            Configuration = configuration;
        }

        public DeviceConfiguration Configuration { get; }
    }

    /// <summary>
    /// Published once a configuration is fully loaded (from a file or from the unit).
    /// </summary>
    public class ConfigurationLoadCompletedMessage : ConfigurationMessageBase
    {
        public ConfigurationLoadCompletedMessage(object sender, DeviceConfiguration configuration) : base(sender, configuration)
        {
        }
    }

    /// <summary>
    /// Published when a configuration starts closing, before its items are closed.
    /// </summary>
    public class ConfigurationClosingMessage : ConfigurationMessageBase
    {
        public ConfigurationClosingMessage(object sender, DeviceConfiguration configuration) : base(sender, configuration)
        {
        }
    }

    /// <summary>
    /// Published when a configuration has closed.
    /// </summary>
    public class ConfigurationClosedMessage : ConfigurationMessageBase
    {
        public ConfigurationClosedMessage(object sender, DeviceConfiguration configuration) : base(sender, configuration)
        {
        }
    }
}
