/*
 * Each public pull or push phase method forwards to a matching protected virtual hook, so
 * subclasses change behavior by overriding the hooks while the public entry points stay fixed.
 * Unoverridden hooks return an already-completed task, so such a phase finishes at once with no
 * work.
 */
using System.Threading.Tasks;

namespace Panther.Core.Devices.Controllers
{
    /// <summary>
    /// Convenience abstract base class for controllers that implement both
    /// <see cref="IPullable"/> and <see cref="IPushable"/> with default no-op implementations.
    /// Override only the phases your controller actually uses.
    /// </summary>
    public abstract class PushPullController : ControllerBase, IPullable, IPushable
    {
        #region Pullable implementations

        /// <summary>
        /// Defaults to the largest int value, which sorts after any controller reporting a smaller
        /// order in an ascending sort.
        /// </summary>
        public virtual int PullOrder => int.MaxValue;

        /// <summary>
        /// Non-virtual, so a subclass cannot replace the entry point itself, only the hook it
        /// calls.
        /// </summary>
        public Task BeforePullAsync()
        {
            return OnBeforePullAsync();
        }
        protected virtual Task OnBeforePullAsync()
        {
            // Returns a completed Task<bool> as a plain Task, so the true value is never observed
            // by callers.
            return Task.FromResult(true);
        }

        

        public Task PullAsync()
        {
            return OnPullAsync();
        }
        protected virtual Task OnPullAsync()
        {
            return Task.FromResult(true);
        }

        public Task AfterPullAsync()
        {
            return OnAfterPullAsync();
        }
        protected virtual Task OnAfterPullAsync()
        {
            return Task.FromResult(true);
        }

         

        public Task AfterPullAcceptAsync()
        {
            return OnAfterPullAcceptAsync();
        }
        protected virtual Task OnAfterPullAcceptAsync()
        {
            return Task.FromResult(true);
        }

        #endregion

        #region Pushable implementations

        /// <summary>
        /// Same default as PullOrder, which keeps push ordering independent unless overridden.
        /// </summary>
        public virtual int PushOrder => int.MaxValue;

        public Task BeforePushAsync()
        {
            return OnBeforePushAsync();
        }

        protected virtual Task OnBeforePushAsync()
        {
            return Task.FromResult(true);
        }

        public Task PushAsync()
        {
            return OnPushAsync();
        }
        protected virtual Task OnPushAsync()
        {
            return Task.FromResult(true);
        }

        public Task AfterPushAsync()
        {
            return OnAfterPushAsync();
        }
        protected virtual Task OnAfterPushAsync()
        {
            return Task.FromResult(true);
        }

        /// <summary>
        /// Forwards to OnAfterPushAccept, like the other phase methods.
        /// </summary>
        public Task AfterPushAccept()
        {
            return OnAfterPushAccept();
        }
        protected virtual Task OnAfterPushAccept()
        {
            return Task.FromResult(true);
        }
        #endregion
    }
}
