using MvvmCross.Plugin.Messenger;

namespace Panther.Core
{
    public static class MessengerExtensions
    {
        /// <summary>
        /// Ends the subscription if there is one and clears the field, so a second call does
        /// nothing.
        /// </summary>
        public static void UnsubscribeGuarded(this IMvxMessenger messenger, ref MvxSubscriptionToken token)
        {
            token?.Dispose();
            token = null;
        }

        /// <summary>
        /// Unsubscribes the token from TMessage if there is one and clears the field.
        /// </summary>
        public static void UnsubscribeGuarded<TMessage>(this IMvxMessenger messenger, ref MvxSubscriptionToken token)
            where TMessage : MvxMessage
        {
            if (token == null)
                return;

            messenger.Unsubscribe<TMessage>(token);
            token = null;
        }

        /// <summary>
        /// Publishes on the calling thread, or from the thread pool when runAsync is true.
        /// </summary>
        public static void Publish<TMessage>(this IMvxMessenger messenger, TMessage message, bool runAsync)
            where TMessage : MvxMessage
        {
            if (runAsync)
                Task.Run(() => messenger.Publish(message));
            else
                messenger.Publish(message);
        }
    }
}
