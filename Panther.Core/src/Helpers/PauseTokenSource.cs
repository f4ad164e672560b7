using System.Threading;
using System.Threading.Tasks;

namespace Panther.Core.Helpers
{
    /// <summary>
    /// Pauses work that waits on its tokens: while paused, WaitWhilePausedAsync does not complete.
    /// </summary>
    public class PauseTokenSource
    {
        private TaskCompletionSource<bool> _paused;

        public bool IsPaused
        {
            get => Volatile.Read(ref _paused) != null;
            set
            {
                if (value)
                {
                    Interlocked.CompareExchange(ref _paused, new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously), null);
                }
                else
                {
                    Interlocked.Exchange(ref _paused, null)?.TrySetResult(true);
                }
            }
        }

        public PauseToken Token => new PauseToken(this);

        internal Task WaitWhilePausedAsync()
        {
            return Volatile.Read(ref _paused)?.Task ?? Task.CompletedTask;
        }
    }

    /// <summary>
    /// The waiting side of a PauseTokenSource; a default token never pauses.
    /// </summary>
    public readonly struct PauseToken
    {
        private readonly PauseTokenSource _source;

        public PauseToken(PauseTokenSource source)
        {
            _source = source;
        }

        public Task WaitWhilePausedAsync()
        {
            return _source?.WaitWhilePausedAsync() ?? Task.CompletedTask;
        }
    }
}
