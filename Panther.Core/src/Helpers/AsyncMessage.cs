using System.Threading.Tasks;
using MvvmCross.Plugin.Messenger;

namespace Panther.Core.Helpers
{
    /// <summary>
    /// A message whose receiver may take over the work: it sets IsHandled while the message is being
    /// published and calls Release when done, and the publisher awaits WaitAsync before going on.
    /// </summary>
    public abstract class AsyncMessage : MvxMessage
    {
        private readonly TaskCompletionSource _released = new(TaskCreationOptions.RunContinuationsAsynchronously);

        protected AsyncMessage(object sender) : base(sender)
        {
        }

        public bool IsHandled { get; set; }

        public Task WaitAsync() => _released.Task;

        public void Release() => _released.TrySetResult();
    }
}
