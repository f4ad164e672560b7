/*
 * Collects console messages published on the messenger into an unbounded channel, and a
 * long-running background task drains them into ActualMessages, which it keeps trimmed to the
 * configured maximum. Each pass handles only the messages present when it starts. In batching mode
 * the pass enqueues off the UI thread without per-item notifications, then refreshes the queue
 * once on the dispatcher and pauses a second. Otherwise it enqueues on the dispatcher with
 * per-item notifications and pauses 50 ms. Messages switches between the live queue and an empty
 * one, and the live queue can be saved to a file.
 */
using System.IO;
using System.Threading.Channels;
using MvvmCross.Plugin.Messenger;
using Panther.Core;
using Panther.Core.MVVM;
using Panther.Core.Messaging;
using Panther.Core.Services;
using Panther.Core.Stores.IO;
using Panther.Core.ViewModels;

namespace Panther.WPF.Services;

public class ConsoleMessageService : ObservableObject, IConsoleMessageService
{
    public ObservableConcurrentQueue<string> BatchedMessages { get; set; } = new ObservableConcurrentQueue<string>();
    public ObservableConcurrentQueue<string> ActualMessages { get; } = new ObservableConcurrentQueue<string>();
    private readonly ObservableConcurrentQueue<string> _emptyMessages = new();

    private readonly MvxSubscriptionToken _messageProcessorConsoleMessageToken;
    /// <summary>
    /// Unbounded, so publishers never block. Nothing here completes the writer, so the reading loop
    /// ends only on an exception.
    /// </summary>
    private readonly Channel<string> _batchChannel = Channel.CreateUnbounded<string>();
    private ObservableConcurrentQueue<string> _messages;

    public ConsoleMessageService(IApplicationService applicationService, IMvxMessenger messenger, IFileStore fileStore)
    {
        ApplicationService = applicationService;
        Messenger = messenger;
        FileStore = fileStore;
        Task.Factory.StartNew(StartProcessingConsoleMessagesAsync, TaskCreationOptions.LongRunning);
        // Listen for any console messages coming from the app core
        _messageProcessorConsoleMessageToken = Messenger.Subscribe<MessageProcessorConsoleMessage>(OnMessageProcessorConsoleMessage);
    }


    public IApplicationService ApplicationService { get; private set; }

    public IMvxMessenger Messenger { get; private set; }
    public IFileStore FileStore { get; private set; }

    private void OnMessageProcessorConsoleMessage(MessageProcessorConsoleMessage obj)
    {
        // TryWrite on an unbounded channel only fails once the writer is completed; a message
        // arriving before the background task starts waits in the channel.
        _batchChannel.Writer.TryWrite(obj.ConsoleMessage);
    }

    private async Task StartProcessingConsoleMessagesAsync()
    {
        void ProcessCount(int count, bool isBatching)
        {
            while (count-- > 0 && _batchChannel.Reader.TryRead(out var message))
            {
                LogMessage(message, isBatching);
            }
        }

        try
        {
            while (await _batchChannel.Reader.WaitToReadAsync())
            {
                // The count is taken once, so a pass reads a fixed number of messages. If 500 are
                // waiting, this pass reads 500, and anything that arrives meanwhile waits for the
                // next pass.
                var count = _batchChannel.Reader.Count;

                // Read once, so toggling the mode mid-pass cannot mix notified and unnotified
                // enqueues in one pass.
                var isBatching = IsBatching;
                if (isBatching)
                {
                    ProcessCount(count,isBatching);
                    // Batched enqueues raised no per-item notifications, so one Refresh on the UI
                    // thread brings bound views up to date.
                    await System.Windows.Application.Current.Dispatcher.InvokeAsync(ActualMessages.Refresh);
                    await Task.Delay(1000); // If its batching that means its probably a LARGE amount of messages so we don't want to UI to hang
                }
                else
                {
                    // Per-item notifications are raised here, so the whole pass runs on the
                    // dispatcher, where WPF bindings expect collection changes.
                    await System.Windows.Application.Current.Dispatcher.InvokeAsync(() => ProcessCount(count,isBatching));
                    await Task.Delay(50);
                }
            }
        }
        catch (Exception ex)
        {
            // Any exception ends the loop, and no further messages are drained after it.
            ConsoleDebugLogger.LogConsole(this, $"ex is {ex}");
        }
    }



    private void LogMessage(string message, bool isBatching)
    {
        try
        {
            ActualMessages.Enqueue(message);
            if (!isBatching)
            {
                ActualMessages.NotifyEnqueue(message);
            }

            // At most one message is removed per message added. With a maximum of 1000, the 1001st
            // enqueue dequeues the oldest and the count goes back to 1000.
            if (ActualMessages.Count > ApplicationService.ApplicationSettings.MaxLogMessages)
            {
                if (ActualMessages.TryDequeue(out var aMessage))
                {
                    if (!isBatching)
                    {
                        ActualMessages.NotifyDequeue(aMessage);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            ConsoleDebugLogger.LogConsole(this, $"ex is {ex}");
        }
    }

    public void StartIntensiveUpdates()
    {
        IsBatching = true;
    }

    public void EndIntensiveUpdates()
    {
        IsBatching = false;
    }

    public void RegisterListener()
    {
        Messages = ActualMessages;
    }

    public void UnregisterListener()
    {
        // The view binds to an empty queue while ActualMessages keeps filling, so re-registering
        // shows everything retained.
        Messages = _emptyMessages;
    }

    public bool IsBatching { get; set; }


    // ReSharper disable once ConvertToAutoProperty
    public ObservableConcurrentQueue<string> Messages
    {
        // ReSharper disable once InconsistentlySynchronizedField
        get => _messages;
        set
        {
            // ReSharper disable once InconsistentlySynchronizedField
            _messages = value;
            // Raising the change tells the bound view to switch to the new queue.
            RaisePropertyChanged(nameof(Messages));
        }
    }

    public async Task SaveConsoleLogAsync(string filename)
    {
        using var s = FileStore.OpenFileWrite(filename, true);
        using var sw = new StreamWriter(s);
        // The messages are materialised before the awaited writes, so enumeration of the live
        // queue is not held open across awaits.
        var messages = ActualMessages.ToList();
        foreach (var message in messages)
        {
            await sw.WriteLineAsync(message);
        }
    }
}
