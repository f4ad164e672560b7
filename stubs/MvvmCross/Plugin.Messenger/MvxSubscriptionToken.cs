// Stand-in for MvvmCross (not served by the package registry here): a subscription handle.
namespace MvvmCross.Plugin.Messenger
{
    /// <summary>
    /// Holds the delivery action, so a weak subscription lives exactly as long as its token.
    /// Disposing the token ends the subscription.
    /// </summary>
    public sealed class MvxSubscriptionToken : IDisposable
    {
        private readonly Action _unsubscribe;
        private readonly object _deliveryAction;

        public MvxSubscriptionToken(Guid id, Action unsubscribe, object deliveryAction)
        {
            Id = id;
            _unsubscribe = unsubscribe;
            _deliveryAction = deliveryAction;
        }

        public Guid Id { get; private set; }

        public void Dispose()
        {
            _unsubscribe();
        }
    }
}
