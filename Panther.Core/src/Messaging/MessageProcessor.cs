/*
 * Runs a request/reply exchange with a unit over Connection, one command at a time. StartAsync
 * starts a background loop that feeds each received line to ProcessLine. ProcessLine gives the
 * line to the first registered handler that claims it, or else to the single message in flight
 * (_current). SendAsync holds _sendLock, sets _current, writes the command and waits for the
 * message's completion, resending after a timeout. The lock and _current are freed in SendAsync's
 * finally block, or later by ReleaseWhenAnsweredAsync when the call returns before the reply ends.
 * If the read loop fails, the error is kept and later sends throw a ConnectionException. Until
 * StartAsync runs, no reply is read, so blocking sends time out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross.IoC;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Messaging.Errors;
using Panther.Core.Messaging.Handlers;
using Panther.Core.Messaging.Messages;
using Panther.Core.Networking;

namespace Panther.Core.Messaging
{
    /// <summary>
    /// Sends one command at a time over the connection and hands the lines read back to the
    /// command waiting for its reply, or to the handlers of lines the unit sends on its own
    /// (events, "!Info" notices). The framing is written down in stubs/Device/README.md.
    /// </summary>
    public class MessageProcessor : IMessageProcessor
    {
        [MvxInject]
        public IMvxMessenger Messenger { get; set; }

        public string Name => Connection?.Name;

        /// <summary>
        /// With the default of 2, a command is written at most three times.
        /// </summary>
        public int NumberOfSendRetries { get; set; } = 2;

        public IConnection Connection { get; set; }

        public CachedMessageHandler CachedMessageHandler { get; set; } = new();

        private readonly List<IMessageHandler> _messageHandlers = new();
        private readonly SemaphoreSlim _sendLock = new(1, 1);
        /// <summary>
        /// Written by the sending thread and read by the read loop, which runs on the thread pool.
        /// </summary>
        private volatile IMessage _current;
        /// <summary>
        /// Set by the read loop when a line answers a different command, and thrown by SendAsync
        /// once the wait ends.
        /// </summary>
        private Exception _unexpected;
        private Exception _readFailure;
        private CancellationTokenSource _readCts;
        private Task _readTask;
        /// <summary>
        /// Incremented once per send, so the first command is 1. Number 0 is left for notes.
        /// </summary>
        private uint _messageNumber;

        #region Reading

        public Task StartAsync()
        {
            // Clearing the stored failure lets sending resume after a restart that follows a lost
            // link.
            _readFailure = null;
            _readCts = new CancellationTokenSource();
            var ct = _readCts.Token;
            _readTask = Task.Run(() => ReadLoopAsync(ct));
            return Task.CompletedTask;
        }

        public async Task StopAsync()
        {
            // Cancelling makes the loop end through its second catch, so awaiting it does not
            // throw.
            _readCts?.Cancel();
            if (_readTask != null)
            {
                await _readTask;
                _readTask = null;
            }
        }

        private async Task ReadLoopAsync(CancellationToken ct)
        {
            try
            {
                await foreach (var line in Connection.ReadLinesAsync(ct))
                {
                    if (line != null)
                    {
                        ProcessLine(line.TrimEnd('\r', '\n'));
                    }
                }
            }
            catch (Exception ex) when (!ct.IsCancellationRequested)
            {
                // The link is gone: the command waiting for a reply will not get one.
                _readFailure = ex;
                Log($"== {Name} connection lost: {ex.Message}");
                // Completing with NoResponse wakes the waiting SendAsync, which then throws a
                // ConnectionException from ThrowIfConnectionLost.
                _current?.Completed(ResponseCode.NoResponse);
            }
            catch (Exception)
            {
                // Stopped.
            }
        }

        public void RegisterMessageHandler(IMessageHandler messageHandler)
        {
            lock (_messageHandlers)
            {
                _messageHandlers.Add(messageHandler);
            }
        }

        public void ProcessLine(string line)
        {
            if (string.IsNullOrEmpty(line))
            {
                return;
            }

            IMessageHandler handler;
            lock (_messageHandlers)
            {
                // Handlers are checked before the current message, so a line a handler claims
                // never reaches a reply.
                handler = _messageHandlers.FirstOrDefault(h => h.CanHandle(line));
            }

            if (handler != null)
            {
                Log($"{Name} <+ {line}");
                handler.Handler?.Invoke(line);
                return;
            }

            var message = _current;
            // A reply line is any line not starting with '!', an end line, or an error line. Other
            // '!' lines with no handler, such as "!Info : Rebooting", are only logged.
            var isReplyLine = !line.StartsWith('!') || MessageBase.IsEndLine(line, out _) || line.StartsWith(MessageBase.ErrorPrefix);
            if (message == null || !isReplyLine)
            {
                Log($"{Name} << {line} (not handled)");
                return;
            }

            Log($"{Name} << {line}", _messageNumber);

            // This returns false only for an end line naming another command. For example, "!Done
            // Slot1" arriving while "System.Time" is in flight faults the message, and SendAsync
            // throws.
            if (!message.ProcessLine(line))
            {
                _unexpected = new UnexpectedResponseException($"'{line}' does not answer '{message.CommandTextToSend}'.");
                message.Completed(ResponseCode.Faulted);
            }
            else if (message.HasResponseFinished(line))
            {
                // "!Failed cmd" gives Faulted and "!Done cmd" gives Success.
                message.Completed(line.StartsWith(MessageBase.FailedPrefix) ? ResponseCode.Faulted : ResponseCode.Success);
            }
        }

        #endregion

        #region Sending

        Task<IMessage> IMessageProcessor.SendAsync(IMessage message, bool waitForResponse)
        {
            return SendAsync(message, CancellationToken.None, waitForResponse);
        }

        Task<IMessage> IMessageProcessor.SendAsync(IMessage message, CancellationToken ct, bool waitForResponse)
        {
            return SendAsync(message, ct, waitForResponse);
        }

        /// <summary>
        /// With useCache a read is answered from the cache when it was read before.
        /// </summary>
        public Task<IMessage> SendAsync(IMessage message, bool blocking = true, bool useCache = false)
        {
            return SendAsync(message, CancellationToken.None, blocking, useCache);
        }

        /// <summary>
        /// Sends the message and, when blocking, waits for its reply: a reply that does not come
        /// within the message's ResponseTimeout is asked for again NumberOfSendRetries times, then
        /// gives a TimeoutException. Error -152 gives an OperationNotPossibleInStandbyException.
        /// </summary>
        public async Task<IMessage> SendAsync(IMessage message, CancellationToken ct, bool blocking = true, bool useCache = false)
        {
            // The command is built once, and PrepareMessage resets the reply before each attempt.
            message.BuildMessage();

            if (useCache)
            {
                // The message is prepared first, so cached lines are not appended to an earlier
                // reply.
                message.PrepareMessage();
                if (CachedMessageHandler.TryFill(message))
                {
                    Log($"{Name} <c {message.CommandTextToSend}");
                    message.Completed(ResponseCode.Success);
                    return message;
                }
            }
            else if (message is not ReadMessage)
            {
                // Only messages that are not reads and are sent without the cache clear it.
                // Uncached reads keep it.
                CachedMessageHandler.Clear();
            }

            // If cancelled here, nothing is sent and the lock is not taken, because the try block
            // has not been entered yet.
            await _sendLock.WaitAsync(ct);
            var releaseLock = true;
            try
            {
                var number = ++_messageNumber;
                for (var attempt = 0; ; attempt++)
                {
                    ThrowIfConnectionLost();

                    message.PrepareMessage();
                    _unexpected = null;
                    // _current is set before the write, so a reply that arrives quickly still
                    // finds its message.
                    _current = message;

                    Log($"{Name} {(useCache ? ">c" : ">>")} {message.CommandTextToSend}", number);
                    await Connection.WriteLineAsync(message.CommandTextToSend, ct);

                    if (!blocking)
                    {
                        releaseLock = false;
                        // The lock stays held until the reply ends or times out, so the next
                        // command cannot take the reply lines.
                        ReleaseWhenAnsweredAsync(message);
                        return message;
                    }

                    var reply = message.WaitAsync();
                    // When ct fires, the delay task finishes first, so control reaches the
                    // cancellation check below. With the 5000 ms default and 2 retries, a silent
                    // unit gives a TimeoutException after about 15 s.
                    if (await Task.WhenAny(reply, Task.Delay(message.ResponseTimeout, ct)) == reply)
                    {
                        break;
                    }

                    if (ct.IsCancellationRequested)
                    {
                        // The unit still answers: the next command waits for this one's end line.
                        releaseLock = false;
                        ReleaseWhenAnsweredAsync(message);
                        ct.ThrowIfCancellationRequested();
                    }

                    if (attempt >= NumberOfSendRetries)
                    {
                        message.Completed(ResponseCode.NoResponse);
                        throw new TimeoutException($"{Name} did not answer '{message.CommandTextToSend}'.");
                    }

                    Log($"== {Name} no reply to '{message.CommandTextToSend}', sending it again", number);
                }
            }
            finally
            {
                // This runs on break, on timeout, and when the write throws, unless
                // ReleaseWhenAnsweredAsync has taken over the release.
                if (releaseLock)
                {
                    _current = null;
                    _sendLock.Release();
                }
            }

            // This catches a reply that was completed with NoResponse because the link dropped.
            ThrowIfConnectionLost();
            if (_unexpected is { } unexpected)
            {
                throw unexpected;
            }

            // A standby error is found among the message's errors whichever end line closed the
            // reply.
            if (message.Errors.FirstOrDefault(e => e.Code == ErrorOperationNotPossibleInStandby.CodeID) is { } standby)
            {
                throw new OperationNotPossibleInStandbyException(standby.Description);
            }

            // Only successful, error-free replies are cached, keyed by the text sent.
            if (useCache && message.ResponseCode == ResponseCode.Success && !message.HasErrors)
            {
                CachedMessageHandler.Store(message);
            }

            return message;
        }

        /// <summary>
        /// Runs detached and frees the lock after the reply, or after ResponseTimeout times
        /// (retries + 1) ms, for example 5000 × 3 = 15000. Task.WhenAny does not throw, so the
        /// release always happens.
        /// </summary>
        private async void ReleaseWhenAnsweredAsync(IMessage message)
        {
            try
            {
                await Task.WhenAny(message.WaitAsync(), Task.Delay(message.ResponseTimeout * (NumberOfSendRetries + 1)));
            }
            finally
            {
                _current = null;
                _sendLock.Release();
            }
        }

        private void ThrowIfConnectionLost()
        {
            if (_readFailure is { } failure)
            {
                throw new ConnectionException(ConnectionError.General, failure);
            }
        }

        #endregion

        #region Console log

        public void LogSnapshotUploadMessage(string message)
        {
            // The ">+" marker sets these lines apart from the ">>" and ">c" lines of commands sent
            // by SendAsync.
            Log($"{Name} >+ {message}");
        }

        private void Log(string text, uint messageNumber = 0)
        {
            // With no Messenger injected, nothing is logged.
            Messenger?.Publish(new MessageProcessorConsoleMessage(this, text, messageNumber));
        }

        #endregion
    }
}
