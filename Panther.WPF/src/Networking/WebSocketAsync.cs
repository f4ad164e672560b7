/*
 * Turns WebSocketSharp's event callbacks into tasks: ConnectAsync and CloseAsync return tasks
 * completed from OnOpen and OnClose, and ReadAsync hands out one text message per call. Reads are
 * paced by a semaphore with at most one slot. Each ReadAsync releases the slot, and OnMessage
 * waits for it before completing that read's task, so a message arriving with no pending read
 * stays parked in its handler until the next call.
 */
using System.Collections.Generic;
using System.Net.Security;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using WebSocketSharp;

namespace Panther.WPF.Networking
{
    public class WebSocketAsync
    {
        private WebSocket _ws;
        /// <summary>
        /// Starts with no slots and allows at most one, so a second ReadAsync while one is pending
        /// throws SemaphoreFullException from Release.
        /// </summary>
        private SemaphoreSlim _reading = new SemaphoreSlim(0, 1);
        private CancellationToken _readCt;
        private TaskCompletionSource<bool> _connectTcs;
        private TaskCompletionSource<bool> _closeTcs;
        private TaskCompletionSource<string> _readTcs;
        private Queue<string> _data = new Queue<string>();
        private Encoding _encoding = Encoding.UTF8;

        public WebSocketAsync(string url, bool allowSelfSignedCert = false)
        {
            _ws = new WebSocket(url);
            _ws.OnMessage += _ws_OnMessage;
            _ws.OnOpen += _ws_OnOpen;
            _ws.OnClose += _ws_OnClose;
            _ws.OnError += _ws_OnError;

            _ws.SslConfiguration.EnabledSslProtocols = SslProtocols.Tls12;
            // With allowSelfSignedCert every server certificate is accepted whatever its errors;
            // otherwise only a certificate with no policy errors passes.
            _ws.SslConfiguration.ServerCertificateValidationCallback = delegate (object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
            {
                if (allowSelfSignedCert) return true;
                return sslPolicyErrors == SslPolicyErrors.None;
            };
        }

        private void _ws_OnError(object sender, ErrorEventArgs e)
        {
        }

        void _ws_OnOpen(object sender, System.EventArgs e)
        {
            _connectTcs.SetResult(true);
            // Cleared so a later close does not try to fault a connect task that has already
            // completed.
            _connectTcs = null;
        }

        private async void _ws_OnMessage(object sender, MessageEventArgs e)
        {
            try
            {
                if (!e.IsText) return;
                // Waits until a ReadAsync releases the slot; taking it means the cancellation
                // callback can no longer cancel that read.
                await _reading.WaitAsync();
                if (e.IsText)
                {
                    // Binary messages are skipped above and never consume a read slot.
                    _readTcs.SetResult(e.Data);
                }
            }
            catch (System.OperationCanceledException)
            {
            }
        }

        void _ws_OnClose(object sender, CloseEventArgs e)
        {
            if (_closeTcs != null)
            {
                _closeTcs.SetResult(e.WasClean);
                // Unhooked after a requested close, so later events no longer reach this object's
                // tasks.
                _ws.OnClose -= _ws_OnClose;
                _ws.OnOpen -= _ws_OnOpen;
                _ws.OnMessage -= _ws_OnMessage;
                _closeTcs = null;
            }

            if (_connectTcs != null)
            {
                // A close while connecting fails ConnectAsync with the close reason and code.
                _connectTcs.SetException(new System.Exception(string.Format("{0} ({1})", e.Reason, e.Code)));
            }
        }

        /// <summary>
        /// Connect websocket
        /// </summary>
        public Task ConnectAsync()
        {
            _connectTcs = new TaskCompletionSource<bool>();
            // Connect blocks, so it runs on the thread pool; the returned task completes from
            // OnOpen or OnClose, not when Connect returns.
            Task.Run(() => _ws.Connect());
            return _connectTcs.Task;
        }

        /// <summary>
        /// Send websocket data
        /// </summary>
        public async Task SendAsync(string dataToSend, System.Action<bool> sendComplete)
        {
            // Completes when the blocking Send returns.
            await Task.Run(() => _ws.Send(dataToSend));
        }

        /// <summary>
        /// Read the next text message from the websocket. It only accepts one simultaneous read.
        /// </summary>
        public Task<string> ReadAsync(CancellationToken ct, string delimiter = "\r\n")
        {
            _readCt = ct;
            var tcs = new TaskCompletionSource<string>();
            _readTcs = tcs;
            _reading.Release();
            // Wait(0) succeeds only if no message has taken the slot yet; taking it back stops a
            // later message from completing a cancelled read.
            ct.Register(() => { if (_reading.Wait(0)) tcs.TrySetCanceled(); });
            return tcs.Task;
        }

        /// <summary>
        /// Close websocket connection
        /// </summary>
        public Task CloseAsync(CloseStatusCode closeCode)
        {
            _closeTcs = new TaskCompletionSource<bool>();
            // The task completes in OnClose with whether the close was clean.
            Task.Run(() => _ws.Close(closeCode));
            return _closeTcs.Task;
        }

        /// <summary>
        /// State of connection (Connecting, Open, Closing Closed)
        /// </summary>
        public WebSocketState ReadyState
        {
            get { return _ws.ReadyState; }
        }
    }
}
