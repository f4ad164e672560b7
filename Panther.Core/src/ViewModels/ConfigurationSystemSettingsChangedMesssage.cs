/*
 * An MvvmCross messenger message that carries nothing but its sender, so subscribers react to its
 * type alone.
 */
using MvvmCross.Plugin.Messenger;

namespace Panther.Core.ViewModels
{
    public class ConfigurationSystemSettingsChangedMesssage : MvxMessage
    {
        public ConfigurationSystemSettingsChangedMesssage(object sender) : base(sender)
        {
        }
    }
}
