using System.Collections.Concurrent;
using System.Collections.Generic;
using Panther.Core.Messaging.Messages;

namespace Panther.Core.Messaging.Handlers;

/// <summary>
/// Keeps the reply lines of reads sent with the cache allowed, keyed by the text sent. Any
/// write or command clears it, since it may change what a read returns.
/// </summary>
public class CachedMessageHandler
{
    private readonly ConcurrentDictionary<string, List<string>> _responses = new();

    public bool TryFill(IMessage message)
    {
        if (!_responses.TryGetValue(message.CommandTextToSend, out var lines))
        {
            return false;
        }

        message.Response.AddRange(lines);
        message.IsFromCache = true;
        return true;
    }

    public void Store(IMessage message)
    {
        _responses[message.CommandTextToSend] = new List<string>(message.Response);
    }

    public void Clear()
    {
        _responses.Clear();
    }
}
