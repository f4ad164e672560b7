/*
 * Completes a task once no Poke has arrived within the timeout, given in milliseconds. Each Poke
 * cancels the pending delay and starts a new one, so only a delay that runs to the end completes
 * the waiter. WaitAsync itself counts as a poke.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Panther.Core.Helpers
{
	public class AsyncKeepAlive
	{
		private int _timeout;
		private TaskCompletionSource<bool> _waiter = new TaskCompletionSource<bool>();
		private CancellationTokenSource? _ctsResetDelay;

		public AsyncKeepAlive(int timeout)
		{
			_timeout = timeout;
		}

		public Task WaitAsync()
		{
			Poke();
			return _waiter.Task;
		}

		public void Poke()
		{
			_ctsResetDelay?.Cancel();
			_ctsResetDelay = new CancellationTokenSource();
			Task.Delay(_timeout, _ctsResetDelay.Token).ContinueWith(t =>
			{
				if (!_waiter.Task.IsCompleted)
				{
					_waiter.SetResult(false);
				}
			}, CancellationToken.None, TaskContinuationOptions.NotOnFaulted | TaskContinuationOptions.NotOnCanceled | TaskContinuationOptions.ExecuteSynchronously, TaskScheduler.Default);
		}
	}
}
