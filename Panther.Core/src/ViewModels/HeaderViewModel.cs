/*
 * View model for the header that re-raises change notification for all its properties each time a
 * configuration-changed message arrives on the main thread.
 */
using MvvmCross.ViewModels;
using Panther.Core.Services;

namespace Panther.Core.ViewModels
{
    public class HeaderViewModel : BaseViewModel
    {
        public HeaderViewModel()
        {
        }
        /// <summary>
        /// Holds the subscription token, because an MvvmCross messenger subscription lasts only
        /// while its token is referenced.
        /// </summary>
        private MvvmCross.Plugin.Messenger.MvxSubscriptionToken _configurationChangedMessageToken;
        public override void Start()
        {
            _configurationChangedMessageToken = Messenger.SubscribeOnMainThread<ConfigurationChangedMesssage>(DoConfigurationChanged);

        }

        private void DoConfigurationChanged(ConfigurationChangedMesssage message)
        {
            RaiseAllPropertiesChanged();
        }
    }
}
