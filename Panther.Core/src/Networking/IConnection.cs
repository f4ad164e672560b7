/*
 * Contract for a line-based device connection: connect and disconnect, read one line or an async
 * stream of lines, write a line, and clear buffers. Snapshot calls fetch versions as an int array,
 * download through a channel of byte chunks, upload text, and then signal that the upload has
 * finished.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;

namespace Panther.Core.Networking
{
    public interface IConnection
    {
        string Name { get; set; }
        ConnectionState State { get; set; }
        Task ConnectAsync();
        Task DisconnectAsync();
        /// <summary>
        /// The delimiter defaults to CR LF for reading and writing; a device that ends lines
        /// differently needs the delimiter passed explicitly.
        /// </summary>
        Task<string> ReadLineAsync(CancellationToken ct, string delimiter = "\r\n");
        IAsyncEnumerable<string> ReadLinesAsync(CancellationToken ct);
        Task WriteLineAsync(string line, CancellationToken ct, string delimiter = "\r\n");
        Task ClearBuffers();
        Task<int[]> SnapshotGetVersions();
        Task<ChannelReader<byte[]>> SnapshotDownload();
        Task SnapshotUpload(string text);
        Task SnapshotUploadFinished();
    }
}
