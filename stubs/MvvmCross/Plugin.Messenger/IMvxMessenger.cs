// Stand-in for MvvmCross (not served by the package registry here): the messenger plugin's hub interface.
namespace MvvmCross.Plugin.Messenger
{
    /// <summary>
    /// Unlike the plugin's hub interface, this stub lacks SubscribeOnThreadPoolThread and
    /// PublishAsync.
    /// </summary>
    public interface IMvxMessenger
    {
        MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null)
            where TMessage : MvxMessage;

        MvxSubscriptionToken SubscribeOnMainThread<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null)
            where TMessage : MvxMessage;

        void Unsubscribe<TMessage>(MvxSubscriptionToken subscriptionId) where TMessage : MvxMessage;

        bool HasSubscriptionsForTag<TMessage>(string tag) where TMessage : MvxMessage;

        void Publish<TMessage>(TMessage message) where TMessage : MvxMessage;
    }
}
