// Stand-in for MvvmCross (not served by the package registry here): synchronous message delivery to the
// live subscribers of a message's type.
using MvvmCross.Base;

namespace MvvmCross.Plugin.Messenger
{
    public class MvxMessengerHub : IMvxMessenger
    {
        private sealed class Subscription
        {
            public Guid Id;
            public string Tag;
            public bool OnMainThread;
            public Action<Delegate, MvxMessage> Deliver;
            public Delegate StrongAction;
            public WeakReference<Delegate> WeakAction;

            public Delegate Action
            {
                get
                {
                    if (StrongAction != null)
                        return StrongAction;
                    return WeakAction.TryGetTarget(out var action) ? action : null;
                }
            }
        }

        // Keyed by id, so that one of many thousand subscriptions (a configuration's models) is removed at once.
        private readonly Dictionary<Type, Dictionary<Guid, Subscription>> _subscriptions = new Dictionary<Type, Dictionary<Guid, Subscription>>();
        private readonly object _lock = new object();

        public MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null)
            where TMessage : MvxMessage
        {
            return Add(deliveryAction, reference, tag, false);
        }

        public MvxSubscriptionToken SubscribeOnMainThread<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null)
            where TMessage : MvxMessage
        {
            return Add(deliveryAction, reference, tag, true);
        }

        public void Unsubscribe<TMessage>(MvxSubscriptionToken subscriptionId) where TMessage : MvxMessage
        {
            if (subscriptionId != null)
                Remove(typeof(TMessage), subscriptionId.Id);
        }

        public bool HasSubscriptionsForTag<TMessage>(string tag) where TMessage : MvxMessage
        {
            return Live(typeof(TMessage)).Any(s => s.Tag == tag);
        }

        public void Publish<TMessage>(TMessage message) where TMessage : MvxMessage
        {
            if (message == null)
                throw new ArgumentNullException(nameof(message));

            foreach (var subscription in Live(message.GetType()))
            {
                var action = subscription.Action;
                if (action == null)
                    continue;

                if (subscription.OnMainThread)
                    MvxMainThread.Execute(() => subscription.Deliver(action, message));
                else
                    subscription.Deliver(action, message);
            }
        }

        /// <summary>
        /// Neither adding here nor removing below publishes a subscriber-change message, whereas
        /// MvvmCross's hub publishes one after each change.
        /// </summary>
        private MvxSubscriptionToken Add<TMessage>(Action<TMessage> deliveryAction, MvxReference reference, string tag, bool onMainThread)
            where TMessage : MvxMessage
        {
            if (deliveryAction == null)
                throw new ArgumentNullException(nameof(deliveryAction));

            var subscription = new Subscription
            {
                Id = Guid.NewGuid(),
                Tag = tag,
                OnMainThread = onMainThread,
                Deliver = (action, message) => ((Action<TMessage>)action)((TMessage)message)
            };
            if (reference == MvxReference.Strong)
                subscription.StrongAction = deliveryAction;
            else
                subscription.WeakAction = new WeakReference<Delegate>(deliveryAction);

            lock (_lock)
            {
                if (!_subscriptions.TryGetValue(typeof(TMessage), out var byId))
                    _subscriptions[typeof(TMessage)] = byId = new Dictionary<Guid, Subscription>();
                byId.Add(subscription.Id, subscription);
            }

            return new MvxSubscriptionToken(subscription.Id, () => Remove(typeof(TMessage), subscription.Id), deliveryAction);
        }

        private void Remove(Type messageType, Guid id)
        {
            lock (_lock)
            {
                if (_subscriptions.TryGetValue(messageType, out var byId))
                    byId.Remove(id);
            }
        }

        // A snapshot of the live subscriptions; dead weak ones are dropped on the way.
        private List<Subscription> Live(Type messageType)
        {
            lock (_lock)
            {
                if (!_subscriptions.TryGetValue(messageType, out var byId))
                    return new List<Subscription>();

                foreach (var dead in byId.Values.Where(s => s.Action == null).ToList())
                    byId.Remove(dead.Id);
                return byId.Values.ToList();
            }
        }
    }
}
