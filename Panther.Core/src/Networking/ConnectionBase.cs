/*
 * Abstract base for line-oriented connections. It exposes a Name and a connection State that raise
 * change notifications, and leaves connecting, reading, writing and buffer clearing to subclasses.
 * ReadLinesAsync turns ReadLineAsync into an async stream, and CheckForDelimiter lets a reader
 * test whether its collected bytes end with the delimiter. The snapshot operations do nothing by
 * default.
 */
using System.Runtime.CompilerServices;

using Panther.Core.MVVM;

using System.Threading.Channels;

namespace Panther.Core.Networking
{
    public abstract class ConnectionBase : ObservableObject, IConnection
    {
        private string _name;
        public string Name
        {
            get => this._name;
            set
            {
                this._name = value;
                RaisePropertyChanged(nameof(Name));
            }
        }

        private ConnectionState _state;
        public ConnectionState State
        {
            get => this._state;
            set
            {
                this._state = value;
                RaisePropertyChanged(nameof(State));
            }
        }

        public abstract Task ConnectAsync();
        public abstract Task DisconnectAsync();

        /// <summary>
        /// Calls ReadLineAsync until the token is cancelled and yields each result as it is,
        /// including null. The token is only checked between reads.
        /// </summary>
        public virtual async IAsyncEnumerable<string?> ReadLinesAsync([EnumeratorCancellation] CancellationToken ct)
        {
            while (!ct.IsCancellationRequested)
            {
                var line = await ReadLineAsync(ct);

                yield return line;
            }
        }

        public abstract Task<string?> ReadLineAsync(CancellationToken ct, string delimiter = "\r\n");
        public abstract Task WriteLineAsync(string line, CancellationToken ct, string delimiter = "\r\n");
        public abstract Task ClearBuffers();

        /// <summary>
        /// Compares the tail of the buffer with the delimiter from the last byte backwards, so a
        /// buffer ending in 0x0D 0x0A matches "\r\n" after two comparisons. A buffer shorter than
        /// the delimiter returns false, and an empty delimiter returns true.
        /// </summary>
        public bool CheckForDelimiter(List<byte> bytes, byte[] delimiter)
        {
            if (bytes.Count < delimiter.Length)
            {
                return false;
            }

            int index = bytes.Count - 1;

            for (var i = delimiter.Length - 1; i >= 0; i--)
            {
                if (bytes[index] != delimiter[i])
                {
                    return false;
                }

                index--;
            }

            return true;
        }

        #region Snapshots

        public virtual async Task<int[]> SnapshotGetVersions() => [];

        public virtual async Task<ChannelReader<byte[]>?> SnapshotDownload() => null;

        public virtual Task SnapshotUpload(string text) => Task.CompletedTask;

        public virtual Task SnapshotUploadFinished() => Task.CompletedTask;

        #endregion
    }
}
