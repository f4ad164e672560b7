using System;
using System.Threading.Tasks;
using MvvmCross.Plugin.Messenger;

namespace Panther.Core.Devices.Events
{
    /// <summary>
    /// Waits for the first message of type T that passes the filter. Create it before starting
    /// what leads to the message, so a quick message is not missed; dispose it to stop listening.
    /// </summary>
    public sealed class WaitForEvent<T> : IDisposable where T : MvxMessage
    {
        private readonly IMvxMessenger _messenger;
        private readonly Func<T, bool> _filter;
        private readonly TaskCompletionSource<T> _received = new(TaskCreationOptions.RunContinuationsAsynchronously);
        private MvxSubscriptionToken _token;

        public WaitForEvent(IMvxMessenger messenger, Func<T, bool> filter)
        {
            _messenger = messenger;
            _filter = filter;
            _token = _messenger.Subscribe<T>(OnMessage, MvxReference.Strong);
        }

        public Task<T> WaitAsync()
        {
            return _received.Task;
        }

        private void OnMessage(T message)
        {
            if (_filter(message))
            {
                _received.TrySetResult(message);
            }
        }

        public void Dispose()
        {
            if (_token != null)
            {
                _messenger.Unsubscribe<T>(_token);
                _token = null;
            }
        }
    }
}
