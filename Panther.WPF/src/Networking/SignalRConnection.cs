/*
 * Connects to a device through a SignalR hub on the device's host, using WebSockets only, and
 * presents it as a line-based text connection with extra snapshot and metadata calls. ConnectAsync
 * builds the hub connection and routes incoming "Receive" messages into an input channel. It also
 * opens a client-to-server stream fed by an output channel, then sends a test command and waits
 * for the device's reply before marking the connection open. Reads drain the input channel and
 * writes feed the output channel, so ConnectAsync must succeed before either is used. Every
 * teardown, whether requested or raised by the Closed event, goes through DisconnectAsync.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http.Connections;
using Microsoft.AspNetCore.Http.Connections.Client;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.Logging;
using MvvmCross;
using MvvmCross.Plugin.Messenger;
using Panther.Core;
using Panther.Core.Messaging;
using Panther.Core.Networking;

namespace Panther.WPF.Networking;

public class SignalRConnection : ConnectionBase, ISignalRConnection
{
	private string _host;
	private bool _isSecureConnection;
	private HubConnection _connection;
	/// <summary>
	/// Reader side of the channel that the "Receive" handler fills; it is replaced on each connect
	/// attempt.
	/// </summary>
	private ChannelReader<string> _inputChannel;
	/// <summary>
	/// Writer whose contents are streamed to the hub's "Send" method; it is set to null on
	/// disconnect.
	/// </summary>
	private ChannelWriter<string> _outputChannel;

	/// <summary>
	/// Creates a new instance of <see cref="SignalRConnection"/>
	/// </summary>
	public SignalRConnection() : this("192.168.0.10", false)
	{
	}

	/// <summary>
	/// The server timeout that is sent to the server
	/// </summary>
	public TimeSpan DefaultServerTimeout = TimeSpan.FromSeconds(60);

	/// <summary>
	/// The default keep alive interval for SignalR
	/// </summary>
	public TimeSpan DefaultKeepAliveInterval = TimeSpan.FromSeconds(30);

	/// <summary>
	/// The maximum size of the channel buffer for incoming snapshots
	/// </summary>
	public int CapacityOfSnapshotChannel { get; } = 3;

	/// <summary>
	/// Creates a new instance of <see cref="SignalRConnection"/>
	/// </summary>
	/// <param name="host">The host or IP address of the setpoint to connect to</param>
	/// <param name="isSecureConnection">If a connection will use a secure connection or not</param>
	public SignalRConnection(string host = "192.168.0.10", bool isSecureConnection = false)
	{
		Host             = host;
		IsSecureConnection = isSecureConnection;
	}

	/// <summary>
	/// The host or IP address of the device. This should be the ip or hostname of the device and not the SignalR URL
	/// </summary>
	public string Host
	{
		get => _host;
		set
		{
			// The base class Name is kept equal to the host.
			_host = Name = value;
			RaisePropertyChanged();
		}
	}

	/// <summary>
	/// If the connection is using HTTPS or not
	/// </summary>
	public bool IsSecureConnection
	{
		get => _isSecureConnection;
		set
		{
			_isSecureConnection = value;
			RaisePropertyChanged();
		}
	}

	/// <inheritdoc />
	public override async Task ConnectAsync()
	{
		// Only Closed or ConnectionError starts a new attempt; Open, Opening and any other state
		// return without doing anything.
		switch (State)
		{
			case ConnectionState.Open:
			case ConnectionState.Opening:
			default:
				return;
			case ConnectionState.Closed
				or ConnectionState.ConnectionError:
			{
				State = ConnectionState.Opening;

				try
				{
					// Completed by the "TestOk" handler or faulted by the "ErrorMessage" handler;
					// the connect waits on it below.
					var tcs = new TaskCompletionSource();

					// Because both channels are unbounded, neither the receive handler nor
					// WriteLineAsync ever waits for space.
					var inputChannel  = Channel.CreateUnbounded<string>();
					var outputChannel = Channel.CreateUnbounded<string>();
					_inputChannel  = inputChannel.Reader;
					_outputChannel = outputChannel.Writer;

					_connection = new HubConnectionBuilder()
						.WithUrl($"http{(IsSecureConnection ? "s" : "")}://{Host}/chat", conf =>
						{
							conf.SkipNegotiation = true;
							conf.Transports      = HttpTransportType.WebSockets;
							conf.Headers.Add("AGENTNAME", Environment.UserName);

							_configureHttpConnectionOptions(conf);
						})
						.Build();
					
					_connection.HandshakeTimeout = TimeSpan.FromSeconds(5);
					_connection.ServerTimeout = DefaultServerTimeout;

					_connection.On<string>("Receive", async line 
						=> await inputChannel.Writer.WriteAsync(line, CancellationToken.None));

					// The integer code from the device is cast to ConnectionError and is rethrown
					// by the wait below.
					_connection.On<int, string>("ErrorMessage", async (code, message) =>
					{
						tcs.SetException(new SignalRException((ConnectionError)code, message));
					});

					_connection.On("TestOk", async () =>
					{
						tcs.SetResult();
					});

					// Any later closure of the hub runs OnError, which tears the connection down.
					_connection.Closed += OnError;

					Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new MessageProcessorConsoleMessage(this,
						$"-- Connecting to device on SignalR... {Host}...",
						0), false);

					await _connection.StartAsync();

					// Starts the client-to-server stream. It must come after StartAsync and before
					// the first write, because WriteLineAsync only queues into the channel this
					// stream drains.
					await _connection.SendAsync("Send", outputChannel.Reader);
					
					// send the test AT command
					await WriteLineAsync("AT+S.TEST", CancellationToken.None);

					// wait until device responds ok
					await tcs.Task.WaitAsync(DefaultServerTimeout);

					// Reached only if the device replied within DefaultServerTimeout; a timeout or
					// device error throws into the catch.
					State = ConnectionState.Open;
				}
				catch (Exception ex)
				{
					MvxOldLog.TaggedError("SR", ex.ToString());
					Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new MessageProcessorConsoleMessage(this, "Could not connect: " + ex.Message, 0), false);

					State = ConnectionState.ConnectionError;
				}

				break;
			}
		}
	}

	/// <inheritdoc />
	public override async Task DisconnectAsync()
	{
		try
		{
			// Errors while stopping are ignored so that the cleanup in finally still runs.
			try
			{
				if (_connection is not null)
				{
					if (_connection.State != HubConnectionState.Disconnected)
						await _connection.StopAsync();
				}
			}
			catch
			{
			}
		}
		finally
		{
			if (_connection is not null)
			{
				// Completing the writer ends the "Send" stream.
				_outputChannel?.Complete();
				_outputChannel = null;

				await _connection.DisposeAsync();
				_connection = null;
			}
			
			// Set to Closed even when no connection existed.
			State          = ConnectionState.Closed;
		}
	}

	/// <inheritdoc />
	public override async IAsyncEnumerable<string> ReadLinesAsync([EnumeratorCancellation] CancellationToken ct)
	{
		// Holds the text after a chunk's last CRLF until a later chunk completes that line.
		var sb    = new StringBuilder(8192);

		await foreach (var line in _inputChannel.ReadAllAsync(ct))
		{
			var diff = 0;
			int index;
			// Example: the chunks "AB\r\nC" then "D\r\n" yield "AB" directly, buffer "C", then
			// yield "CD" and leave the buffer empty. Trailing text with no CRLF is never yielded.
			while ((index = line.IndexOf("\r\n", diff)) != -1)
			{
				if (sb.Length > 0)
				{
					sb.Append(line, diff, index - diff);
					yield return sb.ToString();
					sb.Clear();
				}
				else
				{
					yield return line.Substring(diff, index - diff);
				}
				diff = index + 2;
			}

			sb.Append(line, diff, line.Length - diff);
		}
	}

	/// <inheritdoc />
	public override async Task<string> ReadLineAsync(CancellationToken ct, string delimiter = "\r\n")
	{
		var sb = new StringBuilder();
		var str = "";
		// Only the most recently read chunk is checked, so the line ends when a chunk itself ends
		// with the delimiter; all chunks read are joined as received.
		while (!str.EndsWith(delimiter))
		{
			await _inputChannel.WaitToReadAsync();
			str = await _inputChannel.ReadAsync();
			sb.Append(str);
		}

		return sb.ToString();
	}

	/// <inheritdoc />
	public override async Task WriteLineAsync(string line, CancellationToken ct, string delimiter = "\r\n")
	{
		// Only queues the text; it reaches the device through the stream opened in ConnectAsync.
		await _outputChannel.WriteAsync(line + delimiter);
	}

	/// <inheritdoc />
	public override Task ClearBuffers()
	{
		return Task.CompletedTask;
	}

	/// <inheritdoc />
	public async Task<string> GetMetadataAsync(string filename)
	{
		var metadata = await _connection.InvokeAsync<string>("GetAsync", filename);
		return metadata;
	}

	/// <inheritdoc />
	public async Task SetMetadataAsync(string filename, string payload)
	{
		var metadata = await _connection.InvokeAsync<string>("SetAsync", filename, payload);
	}

	/// <inheritdoc />
	public override async Task<int[]> SnapshotGetVersions()
	{
		var versions = await _connection.InvokeAsync<int[]>("GetVersions");
		MvxOldLog.TaggedInfo("Store", "Got Versions: " + ((versions is null || versions.Length == 0) ? "null" : String.Join(';', versions)));

		return versions;
	}

	/// <inheritdoc />
	public override async Task<ChannelReader<byte[]>> SnapshotDownload()
	{
		var file = await _connection.StreamAsChannelAsync<byte[]>("GetData");
		return file;
	}

	/// <inheritdoc />
	public override async Task SnapshotUpload(string text)
	{
		var channel = Channel.CreateUnbounded<byte[]>();
		var file = channel.Writer;
		// The "SetData" stream is opened before any bytes are written, and completing the writer
		// at the end closes it.
		await _connection.SendAsync("SetData", channel.Reader);

		var bytes = Encoding.UTF8.GetBytes(text);
		// Example: 2500 bytes are sent as chunks of 1024, 1024 and 452.
		for (var i = 0; i < bytes.Length; i += 1024)
		{
			var line = new byte[Math.Min(1024, bytes.Length - i)];
			Array.Copy(bytes, i, line, 0, line.Length);
			await file.WriteAsync(line);
		}

		file.Complete();
	}

	/// <inheritdoc />
	public override Task SnapshotUploadFinished()
	{
		return Task.CompletedTask;
	}

	/// <summary>
	/// Adds the keep-alive interval and the certificate callbacks to the options built in
	/// ConnectAsync; both the WebSocket and the HTTP handler callbacks accept every certificate.
	/// </summary>
	private void _configureHttpConnectionOptions(HttpConnectionOptions options)
	{
		options.WebSocketConfiguration = conf =>
		{
			        conf.KeepAliveInterval = DefaultKeepAliveInterval;
			
			        // setup processing of certificate
			        conf.RemoteCertificateValidationCallback += (sender, cert, chain, errors) => true;
		        };

		options.HttpMessageHandlerFactory = static factory =>
		{
			return new HttpClientHandler
			{
				ServerCertificateCustomValidationCallback = static (message, cert, chain, errors) => true
			};
		};
	}

	/// <summary>
	/// Handler for the hub's Closed event. The error is null when the close was not caused by an
	/// exception, which is why the null-conditional access is used.
	/// </summary>
	private async Task OnError(Exception error)
	{
		Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new MessageProcessorConsoleMessage(this,
			"== // Disconnected from device : " + error?.Message, 0), false);
		MvxOldLog.TaggedError("SR", error?.ToString());
		await DisconnectAsync();
	}
}

/// <summary>
/// Thrown through the connect wait when the device sends "ErrorMessage"; it carries the device's
/// code as a ConnectionError.
/// </summary>
public class SignalRException : Exception
{
	public ConnectionError ConnectionError { get; }

	public SignalRException(ConnectionError connectionError, string message)
		: base(message)
	{
		ConnectionError = connectionError;       
	}
}
