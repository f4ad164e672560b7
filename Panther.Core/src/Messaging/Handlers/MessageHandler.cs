using System;

namespace Panther.Core.Messaging.Handlers;

/// <summary>
/// Base for handlers of lines the unit sends on its own (not part of a reply), such as
/// "!Info : Rebooting". A subclass says which lines it takes; the handler function gets them.
/// </summary>
public abstract class MessageHandler : IMessageHandler
{
    protected MessageHandler(Func<string, bool> handler)
    {
        Handler = handler;
    }

    public Func<string, bool> Handler { get; set; }

    public abstract bool CanHandle(string line);
}
