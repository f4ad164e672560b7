using System;

namespace Panther.Core.Helpers
{
    /// <summary>
    /// Pauses the source's work for the lifetime of this object (a using block), so a long operation
    /// does not run alongside it.
    /// </summary>
    public sealed class PauseAsyncTask : IDisposable
    {
        private readonly PauseTokenSource _source;

        public PauseAsyncTask(PauseTokenSource source)
        {
            _source = source;
            _source.IsPaused = true;
        }

        public void Dispose()
        {
            _source.IsPaused = false;
        }
    }
}
