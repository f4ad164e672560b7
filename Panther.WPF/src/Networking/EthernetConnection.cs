/*
 * Connects to a TCP endpoint given by Host and Port and exchanges delimited UTF-8 text lines with
 * it over a NetworkStream, offering the same connect, disconnect, read-line and write-line
 * operations as the serial variant through ConnectionBase. ConnectAsync must complete before any
 * read or write, because it is the only place _stream is assigned. ConnectAsync first closes any
 * earlier socket, then turns every failure into a ConnectionException carrying a ConnectionError.
 * Reads pull one byte at a time, so nothing past the delimiter is consumed.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Net.Sockets;
using System;
using Panther.Core.Networking;
using System.Text;
using System.Transactions;

namespace Panther.WPF.Networking
{
    public class EthernetConnection : ConnectionBase, IEthernetConnection
    {
        private string _host;

        public string Host
        {
            get => _host;
            // Setting the host also sets the base Name, so the connection's display name follows
            // the host.
            set { _host = Name = value; RaisePropertyChanged(nameof(Host)); }
        }

        private int _port;
        public int Port
        {
            get => _port;
            set { _port = value; RaisePropertyChanged(nameof(Port)); }
        }

        private TcpClient _socket;
        private NetworkStream _stream;
        private readonly Encoding _encoding = Encoding.UTF8;

        public EthernetConnection() : this("192.168.1.200", 10001)
        {
        }

        /// <summary>
        /// Assigns through the properties so change notifications fire and Name is initialised from
        /// the host.
        /// </summary>
        public EthernetConnection(string host = "192.168.1.200", int port = 10001)
        {
            Host = host;
            Port = port;
        }

        /// <inheritdoc />
        public override async Task ConnectAsync()
        {
            try
            {
                State = ConnectionState.Opening;

                // The previous client is disconnected first so its socket is closed before the
                // field is replaced with a new one.
                if (_socket is not null)
                {
                    await DisconnectAsync();
                }

                _socket = new TcpClient
                {
                    ReceiveTimeout = 5000,
                    SendTimeout = 5000,
                };

                var connectTask = _socket.ConnectAsync(Host, Port);

                // Races the connect against a 3000 ms delay; if the delay finishes first, the
                // attempt is abandoned and a TimeoutException is thrown, which the catch below
                // maps to ConnectionError.Timeout.
                if (await Task.WhenAny(connectTask, Task.Delay(3000)) == connectTask)
                {
                    if (connectTask.Status == TaskStatus.Faulted)
                    {
                        State = ConnectionState.Closed;
                        // Unwraps the aggregate so a SocketException reaches the catch below and
                        // can be mapped to a specific ConnectionError instead of General.
                        throw connectTask.Exception.Flatten().InnerException;
                    }

                    _stream = _socket.GetStream();
                    State = ConnectionState.Open;
                }
                else
                {
                    if (_socket.Connected)
                    {
                        _socket.Close();
                    }

                    State = ConnectionState.Closed;
                    throw new TimeoutException("Timed out trying to connect");
                }
            }
            catch (SocketException ex)
            {
                // Socket error codes not listed below stay General; for example,
                // SocketError.TimedOut is reported as General here.
                ConnectionError error = ConnectionError.General;

                switch (ex.SocketErrorCode)
                {
                    case SocketError.HostNotFound:
                        error = ConnectionError.HostNotFound;
                        break;

                    case SocketError.AccessDenied:
                        error = ConnectionError.AccessDenined;
                        break;

                    case SocketError.NetworkUnreachable:
                        error = ConnectionError.HostUnreachable;
                        break;

                    case SocketError.ConnectionRefused:
                        error = ConnectionError.ConnectionRefused;
                        break;
                }

                throw new ConnectionException(error, ex);
            }
            catch (TimeoutException ex)
            {
                throw new ConnectionException(ConnectionError.Timeout, ex);
            }
            catch (Exception ex)
            {
                throw new ConnectionException(ConnectionError.General, ex);
            }
        }

        /// <inheritdoc />
        public override Task DisconnectAsync()
        {
            return Task.Run(() =>
            {
                if (_stream is not null)
                {
                    _stream.FlushAsync();
                }

                _socket.Close();
                State = ConnectionState.Closed;
            });
        }

        /// <inheritdoc />
        public override async Task<string> ReadLineAsync(CancellationToken ct, string delimiter = "\r\n")
        {
            // The delimiter is matched as encoded bytes, so the default "\r\n" becomes the two
            // bytes 13 and 10, which CheckForDelimiter compares against the collected bytes.
            byte[] delimiterBytes = _encoding.GetBytes(delimiter);
            List<byte> bytes = [];
            // A one-byte buffer means no byte after the delimiter is taken from the stream, so the
            // next call starts at the next line. Multi-byte UTF-8 characters are not split because
            // decoding happens only once, at the end.
            byte[] buffer = new byte[1];

            while (!CheckForDelimiter(bytes, delimiterBytes))
            {
                ct.ThrowIfCancellationRequested();

                // A read of zero bytes, or a socket that is no longer connected, ends the loop
                // with an exception instead of returning a partial line.
                if (await _stream.ReadAsync(buffer, 0, buffer.Length, ct) > 0 && _socket.Connected)
                {
                    bytes.Add(buffer[0]);
                }
                else
                {
                    //safety for if things get out of sync and we don't get our delimiter,
                    throw new InvalidOperationException("End of stream.");
                }
            }

            return _encoding.GetString([.. bytes]);
        }

        /// <inheritdoc />
        public override async Task WriteLineAsync(string line, CancellationToken ct, string delimiter = "\r\n")
        {
            // Appends the delimiter before encoding so the line and its terminator go out in a
            // single write.
            var b = _encoding.GetBytes(line + delimiter);
            await _stream.WriteAsync(b, 0, b.Length, ct);
        }


        public override async Task ClearBuffers()
        {
            await _stream.FlushAsync();
        }
    }
}
