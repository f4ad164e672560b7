/*
 * Provides an awaitable mutual-exclusion lock built on an AsyncSemaphore with a count of one.
 * Callers await LockAsync and dispose the returned Releaser, which releases the semaphore so the
 * next waiter can enter.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Panther.Core.Helpers
{
	public class AsyncLock
	{
		private readonly AsyncSemaphore _semaphore;
		private readonly Task<Releaser> _releaser;

		public AsyncLock()
		{
			this._semaphore = new AsyncSemaphore(1);
			this._releaser = Task.FromResult(new Releaser(this));
		}

		public Task<Releaser> LockAsync()
		{
			Task wait = this._semaphore.WaitAsync();
			// When the semaphore is acquired at once, the cached completed releaser task is
			// returned, so no continuation is created.
			return wait.IsCompleted ?
					this._releaser :
					wait.ContinueWith((_, state) => new Releaser((AsyncLock)state),
									this, CancellationToken.None,
									TaskContinuationOptions.ExecuteSynchronously, TaskScheduler.Default);
		}

		public struct Releaser : System.IDisposable
		{
			private readonly AsyncLock _toRelease;

			internal Releaser(AsyncLock toRelease) { _toRelease = toRelease; }

			public void Dispose()
			{
				this._toRelease?._semaphore.Release();
			}
		}
	}
}
